/*
 * Destroys any object tagged Obstacle that enters this object's 2D trigger; other colliders are
 * ignored.
 */
using CalsaLio.Utils;
using UnityEngine;

namespace KittySlinger
{
    public class ObstacleWrapper : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Obstacle"))
            {
                Destroy(other.gameObject);
            }
        }
    }
}
