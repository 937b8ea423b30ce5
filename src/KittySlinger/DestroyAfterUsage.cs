/*
 * Destroys this object once its ParticleSystem, child systems included, is no longer alive,
 * checking every frame.
 */
using UnityEngine;

namespace KittySlinger
{
    public class DestroyAfterUsage : MonoBehaviour
    {
        private ParticleSystem _particleSystem;

        private void Start()
        {
            _particleSystem =  GetComponent<ParticleSystem>();
        }

        private void Update()
        {
            if (!_particleSystem.IsAlive())
            {
                Destroy(gameObject);
            }
        }
    }
}
