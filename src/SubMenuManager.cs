using UnityEngine;

/// <summary>
/// The dimmed background shown behind a sub-menu.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
    private CanvasGroup background;

    public void EnableBackground()
    {
        if (background == null)
        {
            background = gameObject.AddComponent<CanvasGroup>();
        }
        background.alpha = 0.6f;
        background.blocksRaycasts = true;
    }
}
