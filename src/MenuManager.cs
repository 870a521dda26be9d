using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the gameplay scene for the level set in UserPrefs.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
    const string gamePlayScene = "Killer_Whale_Sim2";

    public bool isVehicleMenuPresent = false;

    /// <summary>
    /// Index 0 goes on to a level, 1 plays it again. The load is asked for before the first yield, because
    /// the panel that starts this coroutine goes with the old scene.
    /// </summary>
    public IEnumerator LoadScene(int sceneIndex)
    {
        Debug.Log((sceneIndex == 1 ? "Reloading" : "Loading") + " level " + UserPrefs.currentLevel + " of episode " + UserPrefs.currentEpisode);
        Application.LoadLevel(gamePlayScene);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
        yield return null;
    }
}
