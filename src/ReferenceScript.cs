using UnityEngine;

/// <summary>
/// Hands out the HUD sprites by name.
/// </summary>
public class ReferenceScript : MonoBehaviour
{
    public Sprite GetSprite(string spriteName)
    {
        return Resources.Load<Sprite>("Sprites/" + spriteName);
    }
}
