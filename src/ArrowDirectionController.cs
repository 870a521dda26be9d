/*
 * Shows a hint arrow and aims it at the target that Constants.ARROW_TARGETS names for the current
 * Variables.areaID and selectedChallengeID. The arrow is the object tagged "AlignedArrow", and it
 * is shown or hidden through its first child's MeshRenderer. EnableHintArrow scans every
 * GameObject in the scene, sets Variables.hintActive, picks a target and shows the arrow.
 * HideArrow clears the flag and hides it again. LateUpdate rotates the arrow only while it is
 * visible and has a target. For fetch quests the nearest matching object is chosen; otherwise the
 * first object with the exact name, or that name plus "(Clone)", is used.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using eAdventure.Common;

public class ArrowDirectionController : MonoBehaviour {

    GameObject arrow;
    GameObject[] allObjects;
    /// <summary>
    /// Keyed by distance to the player, so the sorted first entry is the nearest object. Two
    /// objects at exactly the same distance share one key, and the later one overwrites the
    /// earlier.
    /// </summary>
    SortedDictionary<float, GameObject> targets;
    GameObject currTarget;
    MeshRenderer arrowRend;
    GameObject player;
    void Start()
    {

        arrow = GameObject.FindWithTag("AlignedArrow");
        if (arrow != null)
        {
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
            // The arrow starts hidden until EnableHintArrow is called.
            arrowRend.enabled = false;
        }
        targets = new SortedDictionary<float, GameObject>();

        allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        player = GameObject.FindWithTag("Player");
    }
    // Update is called once per frame
    void LateUpdate()
    {

        // The arrow null check comes first, so arrowRend is only read once the arrow exists.
        if (arrow != null && arrowRend.enabled && currTarget != null)
        {
           arrow.transform.LookAt(currTarget.transform.position);
        }
    }

    public void EnableHintArrow()
    {
        // Finds the arrow if Start could not. If no object tagged "AlignedArrow" exists at this
        // point, arrow.transform throws a NullReferenceException.
        if (arrow == null)
        {
            arrow = GameObject.FindWithTag("AlignedArrow");
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
        }
        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }
        Variables.hintActive = true;

        // The scan runs again on each call, so objects spawned or destroyed since Start are taken
        // into account.
        allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        // Cleared so that a target from an earlier hint is not kept when nothing matches this
        // time.
        currTarget = null;

        if (isFetchingQuest())
        {
            targets.Clear();
            for (int i = 0; i < allObjects.Length; i++)
            {
                // This branch matches the exact name only. A "(Clone)" copy is not counted here.
                if (allObjects[i] != null &&
                    allObjects[i].name.Equals(Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID]))
                    targets[Vector3.Distance(player.transform.position, allObjects[i].transform.position)] = allObjects[i];
            }
            // With no match, currTarget stays null. The arrow is still shown, but LateUpdate does
            // not turn it.
            if (targets.Count > 0)
                currTarget = targets.First().Value;
        }
        else
        {
            for (int i = 0; i < allObjects.Length; i++)
            {
                if (allObjects[i] != null)
                {
                    string targetName = Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID];
                    string cloneName = Constants.ARROW_TARGETS[Variables.areaID][Variables.selectedChallengeID] + "(Clone)";
                    // The first match in FindObjectsOfType order wins, whatever its distance from
                    // the player.
                    if (allObjects[i].name.Equals(targetName) ||
                        allObjects[i].name.Equals(cloneName))
                    {
                        currTarget = allObjects[i];
                        break;
                    }
                }
            }
        }
        arrowRend.enabled = true;
    }

    public void HideArrow()
    {

        if (arrow == null)
        {
            arrow = GameObject.FindWithTag("AlignedArrow");
            arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
        }

        Variables.hintActive = false;
        // The renderer is fetched again even when the arrow was already known.
        arrowRend = arrow.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
        arrowRend.enabled = false;


    }


    public void UpdateArrowTarget()
    {
        if (Variables.areaID == (int)Constants.AreaIDs.CRYSTAL_AREA_ID)
        {
            if ((Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID <= 3))
            {
            }
        }
    }

    /// <summary>
    /// Areas from HOME to DEEP_SEA with challenges 0 to 4, plus challenge 4 of the CRYSTAL area,
    /// count as fetch quests.
    /// </summary>
    bool isFetchingQuest()
    {
        // The range test compares raw integer values of AreaIDs, so every area whose value lies
        // between HOME and DEEP_SEA counts. Example: challenge 4 in such an area is a fetch quest,
        // and challenge 5 is not.
        if (((Variables.areaID >= (int)Constants.AreaIDs.HOME_AREA_ID
        && Variables.areaID <= (int)Constants.AreaIDs.DEEP_SEA_AREA_ID)
        && (Variables.selectedChallengeID >= 0 && Variables.selectedChallengeID < 5))
        || ((Variables.areaID == (int)Constants.AreaIDs.CRYSTAL_AREA_ID) && (Variables.selectedChallengeID == 4)))
        {
            return true;
        }
        return false;
    }

}
