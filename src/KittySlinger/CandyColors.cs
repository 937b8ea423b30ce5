/*
 * Tints this object's sprite once, at start, with a color picked at random from _colors.
 */
using UnityEngine;

namespace KittySlinger
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class CandyColors : MonoBehaviour
    {
        [SerializeField]
        private Color[] _colors;

        private void Start()
        {
            var color = _colors[Random.Range(0, _colors.Length)];
            GetComponent<SpriteRenderer>().color = color;
        }
    }
}
