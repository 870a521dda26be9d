/*
 * Drives the level-complete panel. On start it logs the win, hides the radar and HUD and pauses
 * play, then raises and saves the unlock count. Each button shows a level-end ad and sets
 * Time.timeScale back to 1 before leaving, because the time scale is global and carries into the
 * next scene. Next and Retry call setMissionType after any change to currentLevel or
 * currentEpisode, so the shared level type and mission count match the level that loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteListener : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete"+UserPrefs.currentLevel);
		// The hide, fade and pause steps run only when a Radar-tagged object is found; FindWithTag
		// returns only active objects, so once the radar is deactivated this block is skipped.
		if(GameObject.FindWithTag("Radar"))
		{
			GameObject.FindWithTag("Radar").SetActive(false);
			GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha=0.0f;
			GameObject.FindWithTag("Manager").GetComponent<PauseResume>().pauseGame();
		}
		SingeltonBase<SoundManager>.Instance.playOtherSound(1);
		
		// Only the first entry of unlockLevelsArrays is compared and raised, and only after
		// beating the newest unlocked level. With currentLevel 4 and entry 5 it becomes 6, while
		// replaying level 2 leaves it at 5. Level 17 never raises it.
		if(UserPrefs.unlockLevelsArrays[0]==UserPrefs.currentLevel+1
			&& UserPrefs.currentLevel<17)
		{	
			UserPrefs.unlockLevelsArrays[0]=UserPrefs.unlockLevelsArrays[0]+1;
		}
		
		UserPrefs.Save();
		// A third unlockLevelsArrays entry of 6 hides Next and shifts Retry 130 units right to
		// take its place.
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
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		Application.LoadLevel ("MenuScene");
	}
	
	public void onRetryBtnClick()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale=1;
		Resources.UnloadUnusedAssets();
		// Reloads the type and count for the unchanged level, so the retry starts with the count
		// reset from the table.
		setMissionType();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
		StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1));
	}
	
	public void onNextBtnClick()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale=1;
		NextLevel();
		
	}
	
	public void onCloseBtnClick()
	{
		SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		Time.timeScale=1;
		Resources.UnloadUnusedAssets();
	}
	
	void NextLevel()
	{
		// True only for level 17, the last of levels 0 to 17.
		if(UserPrefs.currentLevel+1>=18)
		{
			// currentEpisode is 1-based, since setMissionType reads row currentEpisode-1. So slot
			// currentEpisode in episodeUnlockArray belongs to the following episode. With no
			// following episode, the player goes to the main menu.
			if(UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length)
			{
				UserPrefs.episodeUnlockArray[UserPrefs.currentEpisode]=true;
				UserPrefs.currentEpisode++;
				UserPrefs.currentLevel=0;
				UserPrefs.Save();
				// Runs after the episode and level change, so finishing episode 1, level 17 loads
				// row 1, column 0 of totalFoodPerLevel.
				setMissionType();
				Resources.UnloadUnusedAssets();
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
				StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0));
				return;
			}
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
			Application.LoadLevel("MenuScene");
		}
		else
		{	
			// This branch handles levels 0 to 16, so the cap keeps currentLevel at most 17.
			if(UserPrefs.currentLevel < 17)
			{
				UserPrefs.currentLevel++;
			}
			setMissionType();
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(0));
		}
	}
	
	void LevelOfNextEp()
	{
		if(UserPrefs.currentLevel < 17)
		{
			UserPrefs.currentLevel++;
		}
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
	/// Levels 4 and 9, and any value outside 0 to 17, fall to BOAT_DESTRUCTION. Example: episode 2,
	/// level 13 gives ANIMAL_EATING and the count at row 1, column 13.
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
		else if ((UserPrefs.currentLevel==7 ||UserPrefs.currentLevel==11 || UserPrefs.currentLevel==17))
		{
			Constants.currentLevelType=Constants.LevelType.ANIMAL_KILLING;
		}
		else if ((UserPrefs.currentLevel==5 || UserPrefs.currentLevel==8 ||UserPrefs.currentLevel==13 || UserPrefs.currentLevel==15))
		{
			Constants.currentLevelType=Constants.LevelType.ANIMAL_EATING;
		}
		else 
			Constants.currentLevelType=Constants.LevelType.BOAT_DESTRUCTION;
		
		Variables.currentMissionCount=Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel];
	}
}
