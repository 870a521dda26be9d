/*
 * Points the GameObject carrying this script at a chosen target every frame.
 * EnableHintArrow(List<int>) takes the "Hud"-tagged object nearest the player as currTarget, and
 * LateUpdate then turns the arrow toward that object's position until the target changes.
 */
using UnityEngine;
using System.Collections.Generic;

using eAdventure.Common;

public class ArrowController : MonoBehaviour {

    GameObject arrow;
    GameObject currTarget;
    GameObject player;
    Rigidbody[] animals;

    Dictionary<int, string> targets;

    void Start()
    {
        arrow = this.gameObject;
        animals = FindObjectsOfType<Rigidbody>();
        player = GameObject.FindWithTag("Player");

        targets = new Dictionary<int, string>();
        populateObjectiveDictionary();
    }
	// Update is called once per frame
	void LateUpdate () {

        if (arrow != null && currTarget != null)
        {
			arrow.transform.LookAt(currTarget.transform.position);
        }
      
	}

    public void EnableHintArrow(List<int> objectives)
    {
        // Only objects closer than 1000 units can win. If none is, currTarget keeps its earlier
        // value. Example: distances of 1200 and 40 give the 40 one.
        float closestDist = 1000f;
      
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Hud");
        for (int i = 0; i < objs.Length; i++)
        {
            // The player is looked up again here because Start may have found none, or the player
            // object may since have been destroyed.
            if(!player)
            {
                player = GameObject.FindWithTag("Player");
            }
            float distance = Vector3.Distance(player.transform.position, objs[i].transform.position);
            if (distance < closestDist)
            {
                currTarget = objs[i];

                closestDist = distance;
            }

        }

    }

  
    public void UpdateArrowTarget()
    {



    }

    public void EnableHintArrow()
    {
           
    }
    
    void populateObjectiveDictionary()
    {
    }
    string getObjectiveName(int key)
    {
        // Indexing a Dictionary throws KeyNotFoundException for a key that isn't in targets.
        return targets[key];
    }
}
