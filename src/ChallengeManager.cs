using UnityEngine;

/// <summary>
/// Starts a challenge of an area: its timer on the HUD and the hint arrow; showChallenges ends it.
/// </summary>
public class ChallengeManager : SingletonForScripts<ChallengeManager>
{
    public void startLocationChallenge(int area)
    {
        // the marker touched set the area; the timer, scores and coins read the challenge's area
        Variables.currentChallengeArea = area;
        Variables.isChallengeOn = true;
        GameObject.FindWithTag("Hud").GetComponent<EventHandler>().setChallengeTimer();
        FindObjectOfType<ArrowDirectionController>().EnableHintArrow();
    }

    public void showChallenges()
    {
        Variables.isChallengeOn = false;
        FindObjectOfType<ArrowDirectionController>().HideArrow();
    }
}
