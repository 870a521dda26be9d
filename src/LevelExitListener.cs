/*
 * Handles the pause panel's buttons. Each button instance marks the game paused when it starts. A
 * click restores time scale and music, then resumes play, restarts the level scene or returns to
 * the menu, destroying the LevelExit panel in every case.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelExitListener : MonoBehaviour 
{
	/// <summary>
	/// Cached in Start so BtnOnClick can reach PauseResume on the Manager-tagged object when
	/// resuming.
	/// </summary>
	GameObject manager;

	// Use this for initialization
	void Start () 
	{
		
		manager=GameObject.FindWithTag("Manager");
		if(gameObject.name.Equals("btn_Cancel"))
		{
			SingeltonBase<SubMenuManager>.Instance.EnableBackground();
		}
		// Runs as the Restart button starts, so the mute and the ad come as the panel appears, not
		// on click.
		if(name.Equals("btn_Restart"))
		{
			SingeltonBase<SoundManager>.Instance.MuteMusic();
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
		}
		Variables.isPaused = true;
	}
	
	public void BtnOnClick()
	{
		Time.timeScale=1;
		// Music returns only if the player's setting is on, undoing the mute from Start.
		if(UserPrefs.isMusic==true)
		{
			SingeltonBase<SoundManager>.Instance.UnMuteMusic();
		}
		if(name.Equals("btn_Resume") || name.Equals("btn_Cancel"))
		{
			manager.GetComponent<PauseResume>().resumeGame();
			Variables.isPaused = false;
			Destroy(GameObject.FindWithTag("LevelExit"));
			Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
		}
		else if(name.Equals("btn_Restart"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			Variables.isPaused = false;
			Variables.killCount=0;
			Destroy(GameObject.FindWithTag("LevelExit"));
			
			Resources.UnloadUnusedAssets();
			// LoadLevel takes effect at the end of the frame, so the state change and
			// setMissionType below still run and the reloaded level gets the recomputed mission
			// count.
			Application.LoadLevel("Killer_Whale_Sim2");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			setMissionType();
		}
		else if(name.Equals("btn_Home"))
		{
			Variables.isPaused = false;
			Destroy(GameObject.FindWithTag("LevelExit"));
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			// Shared variables are reset and the HUD stopped before the menu loads, so nothing
			// from the abandoned level carries over.
			Variables.Reset();
			GameObject.FindWithTag("Hud").GetComponent<EventHandler>().StopEverything();
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MenuScene");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
			
		}
		
	}
	
	/// <summary>
	/// Same level-to-type table as the other level panels; level 9, for example, gives
	/// BOAT_DESTRUCTION. currentEpisode must be at least 1 because the row is currentEpisode-1.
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
		else if ((UserPrefs.currentLevel==5 || UserPrefs.currentLevel==8 ||UserPrefs.currentLevel==13 || UserPrefs.currentLevel==15))
		{
			Constants.currentLevelType=Constants.LevelType.ANIMAL_EATING;
		}
		else 
			Constants.currentLevelType=Constants.LevelType.BOAT_DESTRUCTION;
		
		Variables.currentMissionCount=Constants.totalFoodPerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel];
	}
}
