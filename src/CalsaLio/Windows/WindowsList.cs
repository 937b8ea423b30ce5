/*
 * Asset, created from the editor menu, that holds a serialized list of Window references.
 */
using UnityEngine;

namespace CalsaLio.Windows
{
    [CreateAssetMenu(fileName = "WindowsList", menuName = "CalsaLio/UI/WindowsList", order = 1)]
    public class WindowsList : ScriptableObject
    {
        public System.Collections.Generic.List<Window> windows;
    }
}
