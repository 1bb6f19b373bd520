// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image and Button keep their values.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>Stand-in for the Standard Assets motion blur image effect: only its enabled state.</summary>
    public class MotionBlur : UnityEngine.MonoBehaviour { }
}
