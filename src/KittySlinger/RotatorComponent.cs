/*
 * Spins this object about its Z axis at _rotationSpeed degrees per second.
 */
using UnityEngine;

namespace KittySlinger
{
    public class RotatorComponent : MonoBehaviour
    {
        [SerializeField]
        private float _rotationSpeed;

        private void Update()
        {
            transform.Rotate(Vector3.forward * _rotationSpeed * Time.deltaTime);
        }
    }

}
