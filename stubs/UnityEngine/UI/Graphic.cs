// Stand-ins for UnityEngine.UI (the Unity engine is not served by a registry): the values the
// scripts set, with no drawing.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color _color = Color.white;

        public Color color { get => _color; set => _color = value; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string _text = "";

        public string text { get => _text; set => _text = value; }
    }

    /// <summary>
    /// A value kept between 0 and 1.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        [SerializeField] private float _value;

        public float value { get => _value; set => _value = Mathf.Clamp(value, 0, 1); }
    }
}
