using UnityEngine;

/// <summary>
/// Scrolls the main texture along V by waveSpeed units per second.
/// </summary>
public class WaterSurfaceEffect : MonoBehaviour {

    // Speed of texture motion
    public float waveSpeed;

    Renderer rend;
    float offset;

    void Awake()
    {
        rend = GetComponent<Renderer>();
    }
    // Update is called once per frame
    void LateUpdate()
    {

        // Offset grows with time without wrapping; tiling makes whole-number offsets look the
        // same.
        offset = Time.time * waveSpeed;

        // Move the main texture of the object in the y-axis actually
        rend.material.mainTextureOffset = new Vector2(0f, offset);

    }
}
