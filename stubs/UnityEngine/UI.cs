// Stands in for Unity's UI (UnityEngine.UI): texts, images and sliders as plain data.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;
        float current;
        /// <summary>Kept between minValue and maxValue.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}
