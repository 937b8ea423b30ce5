// Stand-in for UnityEngine.Camera (the Unity engine is not served by a registry): an orthographic
// camera looking down z without rotation.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float _orthographicSize = 5;

        public float orthographicSize { get => _orthographicSize; set => _orthographicSize = value; }
        /// <summary>
        /// This is read-only here and is always the screen's width over its height. Unity's
        /// Camera.aspect can also be set.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// The first active camera of the scene tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.Components)
                {
                    if (c is Camera camera && !c.destroyed && c.CompareTag("MainCamera") && Engine.InScene(c.gameObject)
                        && c.gameObject.activeInHierarchy) return camera;
                }
                return null;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            var p = transform.position;
            return new Vector3(p.x + (viewport.x - 0.5f) * 2 * orthographicSize * aspect,
                p.y + (viewport.y - 0.5f) * 2 * orthographicSize, p.z + viewport.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var p = transform.position;
            return new Vector3((world.x - p.x) / (2 * orthographicSize * aspect) + 0.5f,
                (world.y - p.y) / (2 * orthographicSize) + 0.5f, world.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen) =>
            ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));
    }
}
