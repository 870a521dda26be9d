/*
 * A floating challenge marker. It bobs up and down every frame and maps its own GameObject name to
 * an area ID in Awake. When the player enters its trigger while no picker is open and no challenge
 * is running, it stores that ID in Variables.areaID and spawns the QuestPickPanel prefab from
 * Resources. Leaving the trigger schedules DestroyPanel 2.5 seconds later, and coming back in
 * cancels it.
 */
using UnityEngine;
using System;

using eAdventure.Common;

public class ChallengeAreasController : MonoBehaviour {

    Transform challengeTransform;
    float translationFactor;
    float oscillationAmplitude;
    /// <summary>
    /// Stays 0 when the object's name matches none of the names checked in Awake.
    /// </summary>
    int areaID;

    const string challengeArea1 = "ChallengeArea1";
    const string challengeArea2 = "ChallengeArea2";
    const string challengeArea3 = "ChallengeArea3";
    const string challengeArea4 = "ChallengeArea4";
    const string challengeArea5 = "ChallengeArea5";
    const string challengeArea9 = "ChallengeArea9";
    const string questPickPanel = "uGUIMenus/QuestPickPanel";
    // Use this for initialization
    void Awake()
    {
        challengeTransform = transform;
        oscillationAmplitude = 0.001f;
        translationFactor = 2f;
        if(name.Equals(challengeArea1))
        {
            areaID = (int)Constants.AreaIDs.HOME_AREA_ID;
        }
        else if (name.Equals(challengeArea2))
        {
            areaID = (int)Constants.AreaIDs.FOREST_AREA_ID;
        }
        else if (name.Equals(challengeArea3))
        {
            areaID = (int)Constants.AreaIDs.FAIRY_AREA_ID;
        }
        else if (name.Equals(challengeArea4))
        {
            areaID = (int)Constants.AreaIDs.DEEP_SEA_AREA_ID;
        }
        else if (name.Equals(challengeArea5))
        {
            areaID = (int)Constants.AreaIDs.CRYSTAL_AREA_ID;
        }
        else if (name.Equals(challengeArea9))
        {
            areaID = 9;
        }

    }

    void LateUpdate()
    {
        // This moves the object by a step each frame rather than setting a height. Example: at 60
        // frames per second, the summed steps swing it about ±0.03 units (0.001 × 60 ÷ 2).
        challengeTransform.Translate(0, oscillationAmplitude * Mathf.Cos(Time.time * translationFactor), 0);
    }

    void OnTriggerEnter(Collider obj)
    {
        // The tag lookup stops a second panel from spawning, and isChallengeOn blocks the picker
        // while a challenge is running.
        if (obj.CompareTag("Player") && GameObject.FindWithTag("QuestPickPanel") == null && !Variables.isChallengeOn)
        {
            Variables.areaID = areaID;

            // The spawned panel must carry the "QuestPickPanel" tag for the check above and for
            // DestroyPanel to find it.
            Instantiate(Resources.Load(questPickPanel));
        }
        // The player back inside keeps the picker that its leaving was to close.
        if (obj.CompareTag("Player"))
        {
            CancelInvoke("DestroyPanel");
        }

    }

    void OnTriggerExit(Collider obj)
    {
        // The player leaving schedules the panel close 2.5 seconds later.
        if (obj.CompareTag("Player"))
        {
            Invoke("DestroyPanel", 2.5f);
        }
    }

    void DestroyPanel()
    {
        GameObject panel = GameObject.FindWithTag("QuestPickPanel");
        if (panel != null)
        {
            Destroy(panel);
            // Frees assets left unreferenced once the panel has gone.
            Resources.UnloadUnusedAssets();
        }
    }
}
