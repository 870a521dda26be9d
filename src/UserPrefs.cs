/*
 * Keeps saved settings and progress in static fields. The static constructor runs Load on first
 * use of any member. Game code then reads and changes the fields directly, and nothing reaches
 * storage until Save writes every field back and flushes PlayerPrefs. Booleans go through GetBool
 * and SetBool as the ints 1 and 0.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Saved settings and progress. They are read from PlayerPrefs when first used, and Save writes them back.
/// </summary>
public static class UserPrefs
{
    const int episodes = 3;
    // the decorations of the home, by the names of their objects
    static readonly string[] decorations = { "Mirror", "piano", "linen_cabinet", "linen_cabinet1", "Settee", "MermaidBed" };

    public static int currentLevel;
    public static int currentEpisode;
    // levels unlocked in each episode
    public static int[] unlockLevelsArrays;
    public static bool[] episodeUnlockArray;
    public static Hashtable decorationPropsUnlockArray;

    public static int totalCoins;
    public static int totalScore;
    public static int currentCameraControl;

    public static bool isMusic;
    public static bool isRatesUS;
    public static bool isTutorialFinished;
    public static bool isFirstTimeLevelOne;
    public static bool isFirstTimeJoystickMove;
    public static bool isFirstTimeBiteMove;
    public static bool isFirstTimeGrabMove;

    // build settings, not saved
    public static bool isAmazonBuild = false;
    public static bool canRecord = false;

    static UserPrefs()
    {
        Load();
    }

    public static void Load()
    {
        currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
        currentEpisode = PlayerPrefs.GetInt("currentEpisode", 1);
        // Each Load makes new arrays and a new table, so a reference to an old array taken before
        // a later Load no longer sees the loaded values.
        unlockLevelsArrays = new int[episodes];
        episodeUnlockArray = new bool[episodes];
        for (int i = 0; i < episodes; i++)
        {
            // With nothing saved, episode 0 starts unlocked with one level open, and episodes 1
            // and 2 start locked with none open.
            unlockLevelsArrays[i] = PlayerPrefs.GetInt("unlockLevels" + i, i == 0 ? 1 : 0);
            episodeUnlockArray[i] = GetBool("episodeUnlock" + i, i == 0);
        }
        decorationPropsUnlockArray = new Hashtable();
        foreach (string prop in decorations)
        {
            // Each decoration is stored under its own key, so the table always holds an entry for
            // every name in decorations after Load.
            decorationPropsUnlockArray[prop] = GetBool("decoration_" + prop, false);
        }
        totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
        totalScore = PlayerPrefs.GetInt("totalScore", 0);
        // The default 1 picks the first of the eight camera presets SmoothFollow clamps this value
        // to.
        currentCameraControl = PlayerPrefs.GetInt("currentCameraControl", 1);
        isMusic = GetBool("isMusic", true);
        isRatesUS = GetBool("isRatesUS", false);
        isTutorialFinished = GetBool("isTutorialFinished", false);
        isFirstTimeLevelOne = GetBool("isFirstTimeLevelOne", true);
        isFirstTimeJoystickMove = GetBool("isFirstTimeJoystickMove", true);
        isFirstTimeBiteMove = GetBool("isFirstTimeBiteMove", true);
        isFirstTimeGrabMove = GetBool("isFirstTimeGrabMove", true);
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("currentEpisode", currentEpisode);
        for (int i = 0; i < episodes; i++)
        {
            PlayerPrefs.SetInt("unlockLevels" + i, unlockLevelsArrays[i]);
            SetBool("episodeUnlock" + i, episodeUnlockArray[i]);
        }
        foreach (string prop in decorations)
        {
            // The unboxing cast needs every name in decorations to hold a bool in the table; a
            // removed or non-bool entry throws here, after the keys above are set but before
            // PlayerPrefs.Save runs.
            SetBool("decoration_" + prop, (bool)decorationPropsUnlockArray[prop]);
        }
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("totalScore", totalScore);
        PlayerPrefs.SetInt("currentCameraControl", currentCameraControl);
        SetBool("isMusic", isMusic);
        SetBool("isRatesUS", isRatesUS);
        SetBool("isTutorialFinished", isTutorialFinished);
        SetBool("isFirstTimeLevelOne", isFirstTimeLevelOne);
        SetBool("isFirstTimeJoystickMove", isFirstTimeJoystickMove);
        SetBool("isFirstTimeBiteMove", isFirstTimeBiteMove);
        SetBool("isFirstTimeGrabMove", isFirstTimeGrabMove);
        // The SetInt calls above only change values held in memory; this call writes them to
        // storage.
        PlayerPrefs.Save();
    }

    static bool GetBool(string key, bool defaultValue)
    {
        // Only a stored 1 reads as true; any other stored number, such as 2, reads as false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
