// Stand-ins for UnityEngine.Input and Screen (the Unity engine is not served by a registry): the
// host presses the mouse button and sets the screen size.
namespace UnityEngine
{
    public static class Input
    {
        private static bool _mouseDown;

        /// <summary>
        /// True in the frame the host pressed button 0.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && _mouseDown;

        /// <summary>
        /// For the host: button 0 goes down in the next frame that runs.
        /// </summary>
        public static void PressMouseButton() { _mouseDown = true; }

        internal static void EndFrame() { _mouseDown = false; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
