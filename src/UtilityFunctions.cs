using UnityEngine;

/// <summary>
/// Helpers shared by the player and the NPCs.
/// </summary>
public static class UtilityFunctions
{
    /// <summary>
    /// Maps value from the range fromMin..fromMax onto toMin..toMax.
    /// </summary>
    public static float scale(float fromMin, float fromMax, float toMin, float toMax, float value)
    {
        return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
    }

    /// <summary>
    /// Turns the NPC toward the target, turnSpeed times the time step of the way each call.
    /// </summary>
    public static void lookAtTarget(Transform npc, Transform target, float turnSpeed)
    {
        Vector3 direction = target.position - npc.position;
        if (direction.magnitude > 0.001f)
        {
            npc.rotation = Quaternion.Slerp(npc.rotation, Quaternion.LookRotation(direction), turnSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// A prey eaten by the whale is held in its mouth and removed when the grab is over.
    /// </summary>
    public static void holdInMouth(Transform prey, Transform mouth)
    {
        prey.GetComponent<Rigidbody>().isKinematic = true;
        foreach (Collider preyCollider in prey.GetComponents<Collider>())
        {
            preyCollider.enabled = false;
        }
        prey.SetParent(mouth, false);
        prey.localPosition = Vector3.zero;
        removeLater(prey.gameObject, 1.6f);
    }

    /// <summary>
    /// Removes the NPC after the delay; the radar searches again until it is gone.
    /// </summary>
    public static void removeLater(GameObject npc, float delay)
    {
        GameObject.FindWithTag("Radar").GetComponent<Radar>().StartSearch(delay + 0.2f);
        Object.Destroy(npc, delay);
    }

    /// <summary>
    /// In a level of that type, one more of its mission is done; the level completes at 0.
    /// </summary>
    public static void countDownMission(Constants.LevelType levelType)
    {
        if (Constants.currentLevelType.Equals(levelType))
        {
            Variables.currentMissionCount--;
            Variables.killCount = Variables.currentMissionCount;
            GameObject.FindWithTag("Hud").GetComponent<EventHandler>().SetKillCount();
            if (Variables.currentMissionCount <= 0)
            {
                Variables.killCount = 0;
                Camera.main.GetComponent<GameOverManager>().LevelComplete();
            }
        }
    }
}
