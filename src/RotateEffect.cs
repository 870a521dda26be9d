/*
 * Spins the object about its Z axis at 60 degrees per second. The direction is picked at random in
 * Awake, since the integer Random.Range(0, 2) returns 0 or 1.
 */
using UnityEngine;

public class RotateEffect : MonoBehaviour {

    Transform particleTransform;
    int rotationFactor;
    void Awake()
    {
        particleTransform = transform;
        if (Random.Range(0, 2) == 0)
            rotationFactor = 60;
        else
            rotationFactor = -60;
    }
	// Update is called once per frame
	void Update () {
        particleTransform.Rotate(0f, 0f, rotationFactor * Time.deltaTime);
	}
}
