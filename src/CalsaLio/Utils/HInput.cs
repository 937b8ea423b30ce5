using UnityEngine;

namespace CalsaLio.Utils
{
    /// <summary>
    /// Touch input, read as mouse button 0.
    /// </summary>
    public static class HInput
    {
        /// <summary>
        /// True in the frame the touch went down.
        /// </summary>
        public static bool IsInputDown()
        {
            return Input.GetMouseButtonDown(0);
        }
    }
}
