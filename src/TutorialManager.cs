using UnityEngine;

/// <summary>
/// Shows the level's tutorial text on the HUD until the player has done its step; HideTutorialPanel is
/// invoked by name when that happens.
/// </summary>
public class TutorialManager : SingletonForScripts<TutorialManager>
{
    private EventHandler eventHandler;

    void Start()
    {
        Variables.currentTutorial = 0;
        eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        int level = UserPrefs.currentLevel;
        if (!UserPrefs.isTutorialFinished && level < Constants.TUTORIAL_DESCRIPTION.Length
            && Constants.TUTORIAL_DESCRIPTION[level].Length > 0)
        {
            eventHandler.SetNewTutorialDescription(level);
            eventHandler.ToggleTutorialPanel(1f);
        }
    }

    void HideTutorialPanel()
    {
        eventHandler.ToggleTutorialPanel(0f);
    }
}
