/*
 * Holds the current game state and routes every state change through one path: the given sound is
 * played through SoundManager first, then the new state is recorded, and for the pause, level
 * complete and level fail states the matching menu prefab is instantiated from Resources. Every
 * other state is only recorded.
 */
using UnityEngine;

/// <summary>
/// Keeps the game state. A state change plays its sound and opens the panel that goes with the new state.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum SoundState
    {
        NONE,
        GAMEPLAYSOUND,
        BUTTONCLICKSOUND,
        PLAYERATTACKSOUND,
        PREYATTACKSOUND
    }

    public enum GameState
    {
        MAINMENU,
        VEHICLESELECTIONMENU,
        LOADING,
        GAMEPLAY,
        PAUSEMENU,
        CAMERAROTATION,
        LEVELCOMPLETE,
        LEVELFAIL,
        LEVELSKIP,
        OUTOFCOINS
    }

    /// <summary>
    /// Stays MAINMENU until a level start switches it to GAMEPLAY; Program's show prints it.
    /// </summary>
    private GameState currentGameState = GameState.MAINMENU;

    public void ChangeState(SoundState sound)
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(sound);
    }

    public void ChangeState(SoundState sound, GameState state)
    {
        ChangeState(sound);
        currentGameState = state;
        // A panel is instantiated on each call into one of these states, whatever the previous
        // state was; the copies sit at the scene root with "(Clone)" names, which is how Program's
        // show lists them.
        if (state == GameState.PAUSEMENU)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelExit"));
        }
        else if (state == GameState.LEVELCOMPLETE)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
        }
        else if (state == GameState.LEVELFAIL)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelFail"));
        }
    }

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    /// <summary>
    /// Coins are saved as soon as they are added, so a quit right after keeps them.
    /// </summary>
    public void AddCoins(int coins)
    {
        UserPrefs.totalCoins += coins;
        UserPrefs.Save();
    }
}
