using UnityEngine;

namespace CalsaLio.Windows
{
    /// <summary>
    /// Base of the UI windows.
    /// </summary>
    public class Window : MonoBehaviour
    {
    }
}
