// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro, part of the Unity engine, is not served by a
// registry).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        [SerializeField] private string _text = "";

        public string text { get => _text; set => _text = value; }
    }
}
