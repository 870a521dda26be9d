using UnityEngine;

/// <summary>
/// Player component that GameOverManager switches off when the level fails.
/// </summary>
public class PlayerIsOnLandOrWater : MonoBehaviour
{
}
