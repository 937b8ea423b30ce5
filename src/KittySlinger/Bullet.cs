/*
 * Moves a projectile a fixed step along its direction every physics step and removes it once it
 * has lived _maxLifeTime seconds. Each frame it checks its viewport position. When it is past the
 * left or right edge while vertically on screen, it mirrors its horizontal direction and Z
 * rotation, spawns particles, plays the rebound sound and counts the rebound, and it destroys
 * itself past _maxRebounds.
 */
using UnityEngine;

namespace KittySlinger
{
    using CalsaLio.Utils;

    public class Bullet : MonoBehaviour
    {
        protected Vector2 _direction;
        protected float _flipCooldown;
        protected int _rebouds;

        [SerializeField]
        protected float _speed;
        [SerializeField]
        protected float _maxLifeTime;
        [SerializeField]
        protected GameObject _particles;
        [SerializeField]
        protected int _maxRebounds;

        private float _lifeTime;

        public virtual void Initialize(Vector2 direction)
        {
            _direction = direction;
        }

        protected virtual void Update()
        {
            var viewportCoords = Camera.main.WorldToViewportPoint(transform.position);
            // A viewport x outside 0..1 means the bullet is beyond a side edge; the y test skips
            // positions above or below the screen.
            if ((viewportCoords.x < 0 || viewportCoords.x > 1) && (viewportCoords.y > 0 && viewportCoords.y < 1))
            {
                // flip bullet
                if (_flipCooldown + 0.05f < Time.time)
                {
                    // The 0.05 s cooldown above keeps a bullet that stays beyond the edge for
                    // several frames from flipping again on each of them.
                    _rebouds++;

                    if (_rebouds > _maxRebounds)
                    {
                        Destroy(gameObject);
                    }

                    _direction.x *= -1;
                    _flipCooldown = Time.time;

                    Instantiate(_particles, transform.position, Quaternion.identity);

                    var rotation = transform.localRotation;
                    // For a rotation purely about Z, negating the quaternion's z component gives
                    // the mirrored angle, e.g. 30° becomes -30°.
                    rotation.z         *= -1;
                    transform.localRotation = rotation;

                    HSingleton<AudioController>.Instance.PlaySound(SoundType.BulletRebound);
                }
            }
        }

        protected void FixedUpdate()
        {
            // The step is not scaled by time, so the distance covered per second is _speed times
            // the number of physics steps per second.
            transform.position += (Vector3) _direction * _speed;

            _lifeTime += Time.deltaTime;
            if (_lifeTime > _maxLifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
