/*
 * On each game restart, destroys every active object tagged "Obstacle". Inactive tagged objects
 * are not found by FindGameObjectsWithTag, so they remain.
 */
using UnityEngine;

namespace KittySlinger
{
    public class EnvironmentController : MonoBehaviour
    {
        private void Start()
        {
            GameplayController.GameRestarted.AddListener(OnGameRestarted);
        }

        private void OnGameRestarted()
        {
            var spawnedObjects = GameObject.FindGameObjectsWithTag("Obstacle");

            foreach (var obj in spawnedObjects)
            {
                Destroy(obj);
            }
        }
    }
}
