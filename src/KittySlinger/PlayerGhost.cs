/*
 * Copy of the player sprite shifted one world width to the left or right, so the avatar shows at
 * both screen edges while it wraps. PlayerPresenter sets its offset and bullet beacon offsets,
 * copies its transform onto it on each update, and passes on skin, particle and jetpack-flame
 * changes. When the player's gun is off-screen the presenter asks the ghosts to fire, and a ghost
 * fires only if its own spawn point is in view. Its triggers collect coins, ammo refills and
 * jetpacks just as the player does.
 */
using UnityEngine;

namespace KittySlinger
{
    public class PlayerGhost : MonoBehaviour
    {
        [SerializeField] private Transform _spawnPoint;
        [SerializeField] private ParticleSystem _jetpackFlames;
        [SerializeField] private GameObject _trails;

        /// <summary>
        /// Minus or plus the world width, set by PlayerPresenter.
        /// </summary>
        private float _xOffset;
        private Vector2[] _bulletBeaconOffsets;
        private GameObject[] _gunFireParticles;


        public void Initialize(float xOffset, Vector2[] bulletBeaconOffsets)
        {
            _bulletBeaconOffsets = bulletBeaconOffsets;
            _xOffset = xOffset;
        }

        public void SetGunFireParticles(GameObject[] particles) { _gunFireParticles = particles; }

        /// <summary>
        /// Copies position (shifted by _xOffset), rotation and scale from the real player.
        /// </summary>
        public void UpdateTransform(Transform original)
        {
            var originalPosition = original.position;
            transform.position = new Vector3(originalPosition.x + _xOffset, originalPosition.y, originalPosition.z);
            transform.rotation = original.rotation;
            transform.localScale = original.localScale;
        }

        public void ToggleJetpackFlames(bool toggle)
        {
            if (toggle)
            {
                _jetpackFlames.Play();
                _trails.SetActive(true);
            }
            else
            {
                _jetpackFlames.Stop();
                _trails.SetActive(false);
            }
        }

        /// <summary>
        /// Spawns one bullet per beacon offset, heading along -up, and puts each gun particle at
        /// that offset as a child of the ghost.
        /// </summary>
        public void FireBullet(GameObject bullet)
        {
            var spawnViewportPoint = Camera.main.WorldToViewportPoint(_spawnPoint.position);
            // A viewport x outside 0 to 1 means the point is off-screen sideways; at x = 1.2 this
            // ghost skips, leaving the one in view to fire.
            if (spawnViewportPoint.x < 0 || spawnViewportPoint.x > 1) { return; }

            var localSpawnPoint = _spawnPoint.localPosition;
            foreach (var offset in _bulletBeaconOffsets)
            {
                var offsetVector = new Vector3(localSpawnPoint.x + offset.x,
                    localSpawnPoint.y + offset.y, localSpawnPoint.z);
                
                var worldSpawnPoint = transform.TransformPoint(offsetVector);
                var instaceBullet = Instantiate(bullet, worldSpawnPoint, transform.localRotation);
                instaceBullet.GetComponent<Bullet>().Initialize(-transform.up);

                foreach (var gunParticle in _gunFireParticles)
                {
                    var instance = Instantiate(gunParticle, transform);
                    instance.transform.localPosition = offsetVector;
                }
            }
        }

        /// <summary>
        /// There is no early return here, so one collider with several pickup components triggers
        /// each of them. Setting Consumed before the refill means a pickup touched by both the
        /// player and a ghost refills only once.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            
            var coin = other.GetComponent<Coin>();
            if (coin != null)
            {
                GameplayController.IncreaseSoftCurrency();
                coin.Disappear();
            }

            var ammoRefillScript = other.GetComponent<AmmoRefill>();
            if (ammoRefillScript != null && !ammoRefillScript.Consumed)
            {
                ammoRefillScript.Consumed = true;
                GameplayController.BonusAmmo();
                ammoRefillScript.Disappear();
            }

            var jetpackScript = other.GetComponent<Jetpack>();
            if (jetpackScript != null)
            {
                jetpackScript.Disappear();
                GameplayController.JetpackCollected.Invoke();
            }
        }

        /// <summary>
        /// Needs a SpriteRenderer on the ghost.
        /// </summary>
        public void UpdateSkin(Sprite playerSprite) { GetComponent<SpriteRenderer>().sprite = playerSprite; }
    }
}
