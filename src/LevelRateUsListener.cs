/*
 * Handles the rate-us panel. Never and Cancel close it. Yes or a star button marks the prompt
 * answered, shows the stars, then after half a second of real time saves the rating flag, opens
 * the store page and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelRateUsListener : MonoBehaviour 
{
	GameObject starsPanel;
	
	// Use this for initialization
	void Start () 
	{
		starsPanel = GameObject.FindWithTag("StarsPanel");
		if(gameObject.name.Equals("btn_Never"))
		{
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
	}
	
	public void BtnOnClick()
	{
		if(name.Equals("btn_Never"))
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Never");
			Destroy(GameObject.FindWithTag("RateUs"));
			Variables.neverRateUs = true;
			UserPrefs.isRatesUS = true;
		}
		else if(name.Equals("btn_Cancel"))
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Cancel");
			Destroy(GameObject.FindWithTag("RateUs"));
		}
		else if(name.Equals("btn_Yes"))
		{
			// The half-second wait shows the chosen stars first.
			StartCoroutine(RateUsAfterStars());
			Variables.neverRateUs = true;
		}
		else
		{
			// Star buttons end in a digit, so a name ending in 3 turns on Image1 to Image3. A
			// non-digit gives -1, so no star turns on.
			for(int i=1;i<=(int)(char.GetNumericValue(name[name.Length-1]));i++)
			{
				string starName = "Image"+i.ToString();
				starsPanel.transform.FindChild(starName).gameObject.GetComponent<Toggle>().isOn=true;
			}
			StartCoroutine(RateUsAfterStars());
			Variables.neverRateUs = true;
		}
	}

	// Waits on real time: the level-complete panel behind this one has game time stopped.
	IEnumerator RateUsAfterStars()
	{
		// Subtracting unscaledDeltaTime each frame ends the wait after about 0.5 s, whatever
		// Time.timeScale is.
		for (float wait = 0.5f; wait > 0; wait -= Time.unscaledDeltaTime)
			yield return null;
		RateUs();
	}
	
	void RateUs()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("RateUS:Rate");
		UserPrefs.isRatesUS = true;
		UserPrefs.Save();
		// The build flag picks which store link opens; the flag is saved before the app hands off
		// to the store.
		if(UserPrefs.isAmazonBuild)
		{
			Application.OpenURL("amzn://apps/android?p=com.brilaro.whale.beachattack3d");
		}
		else
		{
			Application.OpenURL("market://details?id=com.brilaro.whale.beachattack3d");
		}
		Destroy(GameObject.FindWithTag("RateUs"));
		Resources.UnloadUnusedAssets();
	}
	
	void sendRateUsCall()
	{
		Debug.Log("sendRateUsCall");
		Application.OpenURL("market://details?id=com.brilaro.whale.beachattack3d");
	}
	
}
