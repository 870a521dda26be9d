/*
 * Swings the object back and forth about the Y axis, between 150 and 210 degrees, using iTween.
 * Start launches the first 3-second linear turn toward 210 degrees. Each tween's "oncomplete"
 * calls CatRotationComplete, which flips lowToHigh and starts the opposite turn, so the swing
 * repeats without end. Update also raycasts on a left click and returns unless the object hit is
 * tagged "Player".
 */
using UnityEngine;
using System.Collections;

public class CatRotateScript : MonoBehaviour {

    Vector3 lowerAngle;
    Vector3 higherAngle;

    Hashtable argsLtoH;
    Hashtable argsHtoL;

    /// <summary>
    /// True while the latest tween is the one turning toward higherAngle.
    /// </summary>
    private bool lowToHigh = true;

    private float time = 3f;
	// Use this for initialization
	void Start () {

        lowerAngle = new Vector3(0, 150, 0);
        higherAngle = new Vector3(0, 210, 0);

        // Both argument tables are built once and reused for every turn. iTween calls "oncomplete"
        // by method name on this GameObject, so renaming CatRotationComplete would stop the loop.
        argsLtoH = new Hashtable();
        argsLtoH.Add("time", time);
        argsLtoH.Add("rotation", higherAngle);
        argsLtoH.Add("easetype", iTween.EaseType.linear);
        argsLtoH.Add("oncomplete", "CatRotationComplete");

        argsHtoL = new Hashtable();
        argsHtoL.Add("time", time);
        argsHtoL.Add("rotation", lowerAngle);
        argsHtoL.Add("easetype", iTween.EaseType.linear);
        argsHtoL.Add("oncomplete", "CatRotationComplete");

        iTween.RotateTo(gameObject, argsLtoH);
	}

    void CatRotationComplete()
    {
        if (lowToHigh == true)
        {
            lowToHigh = false;
            iTween.RotateTo(gameObject, argsHtoL);
        }
        else
        {
            lowToHigh = true;
            iTween.RotateTo(gameObject, argsLtoH);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // We need to actually hit an object
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            // A click that hits no collider ends the check here.
            if (!Physics.Raycast(ray, out hit))
                return;
            // We need to hit a GameObject
            GameObject obj = hit.collider.gameObject;

            // That has the right tag
            if (!obj.CompareTag("Player"))
                return;
            
        }
	}
}
