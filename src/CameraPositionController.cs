using UnityEngine;

/// <summary>
/// Restores SmoothFollow and snaps the main camera to a stored pose.
/// </summary>
public class CameraPositionController : MonoBehaviour
{

	// Use this for initialization
	SmoothFollow smoothFollow;
    Transform player;
    Transform originalCamera;
	void Start ()
    {
        smoothFollow = Camera.main.GetComponent<SmoothFollow>();
        player = GameObject.FindWithTag("Player").transform;
	}

   public void ResetCamera()
    {
        smoothFollow.enabled = true;
        // originalCamera is never assigned in the code shown.
        Camera.main.transform.position = originalCamera.transform.position;
        Camera.main.transform.rotation = originalCamera.transform.rotation;
    }
}
