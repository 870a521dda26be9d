/// <summary>
/// State of the level in play, shared by the scripts. Reset clears it when the player leaves the level.
/// </summary>
public static class Variables
{
    public static int killCount;
    public static int currentMissionCount;

    public static bool isPlayerHealthBarShowing;
    public static bool isEnemyHealthBarShowing;
    public static bool isLevelComplete;
    public static bool isPaused;
    public static bool isDead;
    public static bool isVerticalNavigation;

    // areas where the trigger button grabs instead of biting
    public static bool isHumanArea;
    public static bool isEatableFishArea;

    // challenges: areaID is set by the marker touched, currentChallengeArea by the challenge started
    public static int areaID;
    public static int currentChallengeArea;
    public static int selectedChallengeID;
    public static bool isChallengeOn;
    public static bool questSuccessful;
    public static bool hintActive;

    public static int currentTutorial;

    // kept across levels: completed levels since the last rate-us question
    public static int rateCount;
    public static bool neverRateUs;

    public static void Reset()
    {
        killCount = 0;
        currentMissionCount = 0;
        isPlayerHealthBarShowing = false;
        isEnemyHealthBarShowing = false;
        isLevelComplete = false;
        isPaused = false;
        isDead = false;
        isVerticalNavigation = false;
        isHumanArea = false;
        isEatableFishArea = false;
        areaID = 0;
        currentChallengeArea = 0;
        selectedChallengeID = 0;
        isChallengeOn = false;
        questSuccessful = false;
        hintActive = false;
        currentTutorial = 0;
    }
}
