// Stand-in for the Unity engine's UI and event system: the values of texts, images, sliders and
// buttons, and the pointer-click handler. Nothing is drawn.

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        float current;

        /// <summary>Kept within the slider's range, 0 to 1.</summary>
        public float value { get { return current; } set { current = System.Math.Clamp(value, 0f, 1f); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
