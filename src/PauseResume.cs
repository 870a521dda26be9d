using UnityEngine;

/// <summary>
/// Stops game time and locks the joystick and the radar while a panel is open; resumeGame undoes it.
/// </summary>
public class PauseResume : MonoBehaviour
{
    public void pauseGame()
    {
        Time.timeScale = 0f;
        SetControls(false);
    }

    public void resumeGame()
    {
        Time.timeScale = 1f;
        SetControls(true);
    }

    void SetControls(bool isOn)
    {
        GameObject joystick = GameObject.FindWithTag("Joystick");
        if (joystick != null)
        {
            EasyMobileJoystick stick = joystick.GetComponent<EasyMobileJoystick>();
            stick.position = Vector2.zero;
            stick.enabled = isOn;
        }
        GameObject radar = GameObject.FindWithTag("Radar");
        if (radar != null)
        {
            if (isOn)
            {
                radar.GetComponent<Radar>().Resume();
            }
            else
            {
                radar.GetComponent<Radar>().Pause();
            }
        }
    }
}
