// Stand-in of the Unity engine (not Unity itself): the uGUI parts the scripts touch, as plain data.
// Buttons are wired in the scenes, so the host's click (UnityHost.ClickButton) selects the button
// and calls what the scene would have wired.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem instance;

        public static EventSystem current { get { return instance ?? (instance = new EventSystem()); } }

        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public struct SpriteState
    {
        public Sprite disabledSprite { get; set; }
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public SpriteState spriteState { get; set; }
    }

    public class Button : Selectable
    {
    }

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        // Like uGUI, the fill is kept between 0 and 1.
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
}
