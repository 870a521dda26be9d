using UnityEngine;

/// <summary>
/// Keeps the main camera behind and above the player, at the distance and height of the camera setting
/// (1 to 8), easing toward that spot and looking at the player.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    static readonly float[] distances = { 12f, 16f, 20f, 25f, 10f, 14f, 30f, 8f };
    static readonly float[] heights = { 4f, 6f, 8f, 10f, 2f, 3f, 12f, 1.5f };

    public float damping = 3f;

    private Transform target;
    private float distance;
    private float height;

    void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
        SetCameraAngle();
    }

    public void SetCameraAngle()
    {
        int preset = System.Math.Max(1, System.Math.Min(8, UserPrefs.currentCameraControl)) - 1;
        distance = distances[preset];
        height = heights[preset];
    }

    void LateUpdate()
    {
        Vector3 wantedPosition = target.position - target.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
        transform.LookAt(target);
    }
}
