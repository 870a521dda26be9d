// Stand-in for a third-party on-screen joystick: the stick's position, -1..1 on each axis, set by the host.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
    public Vector2 position;

    // hidden, the on-screen stick loses its touch: zero until the host moves it again
    void OnDisable()
    {
        position = Vector2.zero;
    }
}
