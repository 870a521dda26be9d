using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate over each updateInterval window on a UI Text on the same object,
/// and caps the target frame rate at 60.
/// </summary>
public class CSharpFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum = 0; // FPS accumulated over the interval
    private float frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private Text fps; //reference to the FPSCounter Text component

    void Start()
    {
        fps = GetComponent<Text>();
        // Without a Text the method returns before timeleft is set, so Update will throw on the
        // first window end when it writes fps.text.
        if (!fps)
        {
            print("FramesPerSecond needs a GUIText component!");
            return;
        }
       
        Application.targetFrameRate = 60;
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums instantaneous rates scaled by timeScale, so a paused game reads zero; dividing by
        // frames later gives their mean, e.g. 30 frames summing 1800 show 60.00.
        accum += Time.timeScale / Time.unscaledDeltaTime;
        ++frames;

        // Update the FPS counter text
        if (timeleft <= 0.0f)
        {
			fps.text = "FPS = " + (accum/frames).ToString ("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
