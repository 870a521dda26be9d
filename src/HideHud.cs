using UnityEngine;

/// <summary>
/// Deactivates the object tagged Hud when hidehud is called by name, for example through Invoke or
/// SendMessage.
/// </summary>
public class HideHud : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    void hidehud()
    {
        GameObject.FindWithTag("Hud").SetActive(false);
    }
}
