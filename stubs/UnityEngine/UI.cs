// Stand-in for the Unity engine's UI: texts, images, toggles and buttons keep their state; a host clicks a
// button, which calls the method its onClick names on a listener on the button or one of its parents.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Button : Behaviour
    {
        public SpriteState spriteState;
        /// <summary>The listener method the button calls, as its onClick is set up in the editor.</summary>
        public string onClick;

        /// <summary>Host: the user clicks this button.</summary>
        public void Click()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                MonoBehaviour listener = t.gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(m => Engine.FindMethods(m.GetType(), onClick).Length > 0);
                if (listener != null) { Engine.Call(listener, onClick); return; }
            }
            Debug.LogError("Button " + name + ": no listener has " + onClick);
        }
    }
}
