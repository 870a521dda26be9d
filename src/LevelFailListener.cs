/*
 * Runs the level-failed panel. On start it logs the failure, plays a sound and may hide Next. Home
 * and Retry show an ad, reset the time scale and leave; Retry first recomputes the mission data
 * for the same level. Skip goes through ShowSkipMenu. There, an already unlocked next level is
 * free; otherwise the coin total decides between a skip offer and an out-of-coins state. On the
 * last level it either offers skipping into the next episode or returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailListener : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelFailed"+UserPrefs.currentLevel);
		SingeltonBase<SoundManager>.Instance.playOtherSound(0);
		// As on the complete panel, a third unlockLevelsArrays entry of 6 hides Next and moves
		// Retry 130 units right.
		if(UserPrefs.unlockLevelsArrays[2]==6)
		{
			GameObject.Find("btn_Next").SetActive(false);
			GameObject.Find("btn_Retry").transform.position+= new Vector3(130.0f,0.0f,0);
		}
	}
	
	public void onHomeBtnClick()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale=1;
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
		// LoadLevel takes effect at the end of the frame, so this destroy still reaches the
		// current scene's panel.
		Destroy(GameObject.FindWithTag("LevelFail"));
	}
	
	public void onRetryBtnClick()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale=1;
		Destroy(GameObject.FindWithTag("LevelFail"));
		// The panel and the HUD are both destroyed before the loading state begins.
		Destroy(GameObject.FindWithTag("Hud"));
		Resources.UnloadUnusedAssets();
		setMissionType();
		
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));
	}
	
	public void onSkipBtnClick()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale=1;
		ShowSkipMenu();
	}
	
	
	public void onCloseBtnClick()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale=1;
		Resources.UnloadUnusedAssets();
		Destroy(GameObject.FindWithTag("LevelFail"));
	}
	
	void ShowSkipMenu()
	{
		// This holds for the last level, 17. Levels 0-16 fall through to the checks below.
		if(UserPrefs.currentLevel+1>=18)
		{
			// The skip offer appears only if a following episode exists and its episodeUnlockArray
			// slot, indexed by the 1-based currentEpisode, is still false. An unlocked or missing
			// next episode sends the player to the menu.
			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length 
				&& !UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode])
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
			}
			else
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
				Application.LoadLevel("MenuScene");
			}
		}
		else if(UserPrefs.currentLevel+1<=UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1])
		{
			NextLevel();
		}
		else
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelFail")); 
			Resources.UnloadUnusedAssets();
			// Otherwise the skip offer needs 50 coins. Failing level 6 with entry 6 and 40 coins
			// gives 7>6, then OUTOFCOINS.
			if(UserPrefs.totalCoins>=50)
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
			}
			else 
			{
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.OUTOFCOINS);
			}
		}
	}
	
	void NextLevel()
	{
		if(UserPrefs.currentLevel+1>18)
		{
			
			if(UserPrefs.currentEpisode<UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.currentEpisode++;
				UserPrefs.currentLevel=0;
				UserPrefs.Save();
				LevelOfNextEp();
				return;
			}
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			// Raising currentLevel before setMissionType loads the new level's type and count.
			// Called from ShowSkipMenu, this turns levels 0 to 16 into 1 to 17.
			UserPrefs.currentLevel++;
			setMissionType();
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0));
		}
	}
	
	void LevelOfNextEp()
	{
		UserPrefs.currentLevel++;
		if(SingeltonBase<MenuManager>.Instance.isVehicleMenuPresent)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0));
		}
	}
	
	void UnlockNextEpisode()
	{
		if(UserPrefs.currentLevel>=18)
		{
			Debug.Log("Next Episode Unlocked");
			if(UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1]=6;
				UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode]=1;
				UserPrefs.Save();
			}
		}
	}
	
	/// <summary>
	/// Human killing for levels 0 to 3, 6, 10, 12, 14 and 16; animal killing for 7, 11 and 17;
	/// animal eating for 5, 8, 13 and 15; boat destruction for all others.
	/// </summary>
	void setMissionType()
	{
		if((UserPrefs.currentLevel==0 || 
			UserPrefs.currentLevel==1 ||
			UserPrefs.currentLevel==2 ||
			UserPrefs.currentLevel==3 ||
			UserPrefs.currentLevel==6 ||
			UserPrefs.currentLevel==10||
			UserPrefs.currentLevel==12 || 
			UserPrefs.currentLevel==14 ||
			UserPrefs.currentLevel==16))
		{
			Constants.currentLevelType=Constants.LevelType.HUMAN_KILLING;
		}
		else if ((UserPrefs.currentLevel==7 || UserPrefs.currentLevel==11 || UserPrefs.currentLevel==17))
		{
			Constants.currentLevelType=Constants.LevelType.ANIMAL_KILLING;
		}
		else if ((UserPrefs.currentLevel==5 || UserPrefs.currentLevel==8 || UserPrefs.currentLevel==13 || UserPrefs.currentLevel==15))
		{
			Constants.currentLevelType=Constants.LevelType.ANIMAL_EATING;
		}
		else 
			Constants.currentLevelType=Constants.LevelType.BOAT_DESTRUCTION;
		
		Variables.currentMissionCount=Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel];
	}
}
