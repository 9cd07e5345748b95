// Stand-in for the Unity engine's uGUI (UnityEngine.UI): the widgets hold what is set on them; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }
}
