using UnityEngine;

namespace CalsaLio.Utils
{
    /// <summary>
    /// Scene singleton: Instance finds the scene's T on first use, and again once that one is
    /// destroyed. It does not rest on Awake, so subclasses may have their own.
    /// </summary>
    public class HSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>();
                return _instance;
            }
        }
    }
}
