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
        // The camera's pose at start, kept under the player so it moves with it.
        originalCamera = new GameObject("OriginalCamera").transform;
        originalCamera.position = Camera.main.transform.position;
        originalCamera.rotation = Camera.main.transform.rotation;
        originalCamera.parent = player;
	}

   public void ResetCamera()
    {
        smoothFollow.enabled = true;
        Camera.main.transform.position = originalCamera.position;
        Camera.main.transform.rotation = originalCamera.rotation;
    }
}
