/*
 * Wraps the player's Rigidbody2D and transform: it applies impulses, gravity, damping and speed
 * limits, spawns bullets, handles pickups and detects a fall off-screen, and keeps two PlayerGhost
 * copies in step. The screen wraps by moving the body one world width once it fully leaves the
 * horizontal bounds, while ghosts one width to each side cover the edge. Initialize must run first
 * because the other members use the cached rigidbody, collider and ghosts. PlayerBehaviour decides
 * when and how hard things happen, and this class turns those numbers into motion and visuals.
 */
using CalsaLio.Utils;
using UnityEngine;

namespace KittySlinger
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class PlayerPresenter : MonoBehaviour
    {
        [SerializeField] private Transform _spawnPoint;
        [SerializeField] private ParticleSystem _jetpackFlames;
        [SerializeField] private GameObject _trails;

        private Rigidbody2D _rigidbody;
        private BoxCollider2D _boxCollider;
        private GameObject[] _gunFireParticles;
        private PlayerGhost[] _ghosts;

        //movement
        private float _horizontalPower;
        private float _verticalPower;
        /// <summary>
        /// Offsets from the spawn point; each entry spawns its own bullet.
        /// </summary>
        private Vector2[] _bulletBeaconOffsets;


        public Vector2 Velocity
        {
            get => _rigidbody.velocity;
            set => _rigidbody.velocity = value;
        }

        public float AngularVelocity
        {
            get => _rigidbody.angularVelocity;
            set => _rigidbody.angularVelocity = value;
        }

        /// <summary>
        /// Needs a BoxCollider2D for wrapping and fall checks, and at least two ghosts: index 0
        /// sits one width to the left, index 1 one width to the right.
        /// </summary>
        public void Initialize(PlayerGhost[] ghosts, Vector2[] bulletBeaconOffsets)
        {
            _rigidbody = GetComponent<Rigidbody2D>();
            _boxCollider = GetComponent<BoxCollider2D>();
            _ghosts = ghosts;
            _bulletBeaconOffsets = bulletBeaconOffsets;
            
            var worldWidthValue = HSingleton<WorldUtils>.Instance.GetWidth();
            _ghosts[0].Initialize(-worldWidthValue, bulletBeaconOffsets);
            _ghosts[1].Initialize(worldWidthValue, bulletBeaconOffsets);

            foreach (var ghost in _ghosts)
            {
                ghost.UpdateTransform(transform);
            }
        }
        
        /// <summary>
        /// Must be set before any bullet is fired, because InstantiateBullet loops over this array.
        /// </summary>
        public void SetGunFireParticles(GameObject[] particles) { 
            _gunFireParticles = particles;
            foreach (var ghost in _ghosts)
            {
                ghost.SetGunFireParticles(particles);
            }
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

            foreach (var ghost in _ghosts)
            {
                ghost.ToggleJetpackFlames(toggle);
            }
        }

        /// <summary>
        /// Places the player at the bottom centre of the camera view at z 0, upright and still.
        /// </summary>
        public void Reset()
        {
            var origin = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0f));
            transform.position = new Vector3(origin.x, origin.y, 0);
            transform.rotation = Quaternion.identity;
            _rigidbody.velocity = Vector2.zero;
            _rigidbody.angularVelocity = 0;
        }

        /// <summary>
        /// Example with a world width of 10: x 5.6 and a half-width of 0.5 give 5.1 &gt; 5, so x
        /// moves by -10 to -4.4.
        /// </summary>
        public void CheckForWrap()
        {
            if (!IsOutsideHorizontalWorldBoundries()) {return;}

            var offset = transform.position.x < 0
                ? HSingleton<WorldUtils>.Instance.GetWidth() : -HSingleton<WorldUtils>.Instance.GetWidth();
            var currentPostion = transform.position;
            var newPosition = new Vector3(currentPostion.x + offset, currentPostion.y, currentPostion.z);
            transform.position = newPosition;
        }


        /// <summary>
        /// The push scales with deltaTime and is multiplied by the adjuster only while moving down.
        /// </summary>
        public void UpdateFallDownForce(float fallingSpeed, float gravitationForceAdjuster)
        {
            var force = Vector2.down * fallingSpeed * Time.deltaTime;
            if (_rigidbody.velocity.y < 0) { force *= gravitationForceAdjuster; }
            _rigidbody.AddForce(force);
        }

        /// <summary>
        /// A smoothness below 1 decays sideways speed on each call, for example 0.9 per step.
        /// </summary>
        public void UpdateHorizontalSpeed(float smoothness)
        {
            var vel = _rigidbody.velocity;
            vel.x *= smoothness;
            _rigidbody.velocity = vel;
        }

        /// <summary>
        /// Keeps the spin's size between the two limits and keeps its sign; a spin of zero counts
        /// as positive and becomes +minSpeed.
        /// </summary>
        public void ClampRotationSpeed(float minSpeed, float maxSpeed)
        {
            var sign = _rigidbody.angularVelocity < 0 ? -1 : 1;
            var currentSpeed = Mathf.Abs(_rigidbody.angularVelocity);
            _rigidbody.angularVelocity = Mathf.Clamp(currentSpeed, minSpeed, maxSpeed) * sign;
        }

        public void ClampMovementSpeed(float verticalSpeedLimit, float horizontalSpeedLimit)
        {
            var currentSpeed = _rigidbody.velocity;
            currentSpeed.y = Mathf.Clamp(currentSpeed.y, -verticalSpeedLimit, verticalSpeedLimit);
            currentSpeed.x = Mathf.Clamp(currentSpeed.x, -horizontalSpeedLimit, horizontalSpeedLimit);
            _rigidbody.velocity = currentSpeed;
        }

        /// <summary>
        /// The torque scales with |cosine|, so an upright body gets none and a sideways one gets
        /// full strength: cosine 0.5 with strength 10 gives -5.
        /// </summary>
        public void TweakRotationDirection(float torqueStrength)
        {
            //stop any prior rotation
            _rigidbody.angularVelocity = 0f;

            //check for direction to go
            var cosine = Vector2.Dot(transform.up, Vector2.right);
            var torqueValue = cosine < 0 ? torqueStrength : -torqueStrength;

            _rigidbody.AddTorque(torqueValue * Mathf.Abs(cosine), ForceMode2D.Impulse);
        }

        /// <summary>
        /// Example: up (0.6, -0.8), adjuster 0.5, strengths 2 and 10 give y = -0.4 x 10 and an
        /// impulse of (1.2, -4).
        /// </summary>
        public void AddForce(float horizontalStrength, float verticalStrength, float downSideForceAdjuster)
        {
            var direction = transform.up;

            if (direction.y < 0) { direction.y *= downSideForceAdjuster; }

            direction.x *= horizontalStrength;
            direction.y *= verticalStrength;

            _rigidbody.AddForce(direction, ForceMode2D.Impulse);
        }

        public void FireBullet(GameObject bulletPrefab)
        {
            InstantiateBullet(bulletPrefab);
            HSingleton<AudioController>.Instance.PlaySound(SoundType.Shot);
        }

        public void UpdateGhosts()
        {
            foreach (var ghost in _ghosts)
            {
                ghost.UpdateTransform(transform);
            }
        }

        /// <summary>
        /// True once the collider's top edge falls below the bottom of the viewport.
        /// </summary>
        public bool DidFallDown()
        {
            var playerPosition = transform.position;
            var rectHeight = _boxCollider.size.y;
            var topPoint = new Vector3(playerPosition.x, playerPosition.y + rectHeight / 2, playerPosition.z);

            return Camera.main.WorldToViewportPoint(topPoint).y < 0;
        }

        /// <summary>
        /// Static freezes the body in place; Dynamic brings back physics.
        /// </summary>
        public void ActivateRigidbody(bool active) { _rigidbody.bodyType = active ? RigidbodyType2D.Dynamic : RigidbodyType2D.Static; }


        /// <summary>
        /// When the main spawn point is off-screen the ghosts fire instead, each checking its own
        /// visibility, so a shot comes from whichever copy is in view.
        /// </summary>
        private void InstantiateBullet(GameObject bullet)
        {
            var spawnViewportPoint = Camera.main.WorldToViewportPoint(_spawnPoint.position);

            if (spawnViewportPoint.x < 0 || spawnViewportPoint.x > 1)
            {
                foreach (var ghost in _ghosts)
                {
                    ghost.FireBullet(bullet);
                }
            }
            else
            {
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
        }

        /// <summary>
        /// True only when the whole collider width lies beyond half the world width on either side.
        /// </summary>
        private bool IsOutsideHorizontalWorldBoundries()
        {
            var halfWidth = _boxCollider.size.x / 2;
            return transform.position.x - halfWidth > HSingleton<WorldUtils>.Instance.GetWidth() / 2 ||
                   transform.position.x + halfWidth < -HSingleton<WorldUtils>.Instance.GetWidth() / 2;
        }

        /// <summary>
        /// Each return means the first matching component wins, and a score indicator is
        /// highlighted only when the collider held no pickup.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            
            var coin = other.GetComponent<Coin>();
            if (coin != null)
            {
                GameplayController.IncreaseSoftCurrency();
                coin.Disappear();
                return;
            }

            var ammoRefillScript = other.GetComponent<AmmoRefill>();
            if (ammoRefillScript != null && !ammoRefillScript.Consumed)
            {
                ammoRefillScript.Consumed = true;
                ammoRefillScript.Disappear();
                GameplayController.BonusAmmo();
                return;
            }

            var jetpackScript = other.GetComponent<Jetpack>();
            if (jetpackScript != null)
            {
                jetpackScript.Disappear();
                GameplayController.JetpackCollected.Invoke();
                return;
            }

            var scoreIndicator = other.GetComponent<ScoreIndicatorPresenter>();
            if (scoreIndicator != null)
            {
                scoreIndicator.Highlight();
            }
        }

        public float GetCurrentHeight() { return transform.position.y; }

        /// <summary>
        /// Example: deviation 0.1 accepts about 5.7 degrees either side of straight up.
        /// </summary>
        public bool IsInPerfectPosition(float deviation)
        {
            var cosine = Vector2.Dot(transform.up, Vector2.right);

            // Any pose pointing downward fails, however close to vertical it is.
            if (transform.up.y < 0) { return false; }

            if (Mathf.Abs(cosine) > deviation) { return false; }

            return true;
        }

        public void UpdateSkin(Sprite playerSprite)
        {
            var sprite = GetComponent<SpriteRenderer>();
            sprite.sprite = playerSprite;
            
            foreach (var ghost in _ghosts)
            {
                ghost.UpdateSkin(playerSprite);
            }
        }
    }
}
