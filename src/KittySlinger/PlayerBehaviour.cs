/*
 * Runs the player avatar's game rules: shots with ammo and a fire-rate cooldown, a score taken
 * from the highest height reached, the jetpack, the tutorial and the slow-motion ability, while
 * PlayerPresenter turns the results into physics and visuals. UpdateSkinSettings must run before
 * Initialize, UpdateSkin or any update, because they all read _movement and _settings.
 * InitializeEvents hooks GameplayController events. An outside caller drives UpdateLogic and
 * UpdatePhysics, and touches arrive through OnTouchDown. Each place that changes Time.timeScale
 * also sets Time.fixedDeltaTime to 0.02 times it, and outcomes go out through static UnityEvents.
 */
using DG.Tweening;
using CalsaLio.Utils;
using CalsaLio.Utils.PlayerPrefs;
using UnityEngine;
using UnityEngine.Events;

namespace KittySlinger
{
    public class PlayerBehaviour : MonoBehaviour
    {
        [SerializeField] private PlayerPresenter _playerPresenter;
        [SerializeField] private AmmoPresenter _ammoPresenter;
        [SerializeField] private ShootCooldownPresenter _shootCooldownPresenter;
        [SerializeField] private WorldProperties _world;
        /// <summary>
        /// Seconds the jetpack lasts; LaunchJetpack also uses it to time the upright rotation (half
        /// of it) and the move to x = 0.
        /// </summary>
        [SerializeField] private float _jetpackDuration;
        /// <summary>
        /// Number of perfect tutorial shots needed before the tutorial-passed flag is saved.
        /// </summary>
        [SerializeField] private int _shotsRequiredToPassTutorial;

        /// <summary>
        /// Both stay null until UpdateSkinSettings runs; nearly every method reads them.
        /// </summary>
        private PlayerMovement _movement;
        private PlayerSettings _settings;
        /// <summary>
        /// Null until a skin supplies abilities; UpdateSkin keeps the earlier array when the new
        /// skin has none.
        /// </summary>
        private SpecialAbilities[] _abilities;
        
        /// <summary>
        /// Highest height reached minus _idleHeightDiff; it only grows and is reported as the
        /// score.
        /// </summary>
        private int _currentHeight;

        /// <summary>
        /// Time.time of the last shot or of KickOff; the fire cooldown is measured from here.
        /// </summary>
        private float _lastFireTime;
        private float _lastFireAttemptTime; //poskus napadanja z metki
        /// <summary>
        /// Empty-clip feedback plays at most once per 0.15 s: after an attempt at 1.00 the next one
        /// counts only after 1.15.
        /// </summary>
        private const float FireAttemptCooldown = 0.15f;
        
        /// <summary>
        /// Bullets left, kept between 0 and _movement.ClipSize.
        /// </summary>
        private int _currentClipSize;
        private bool _infiniteAmmo;

        /// <summary>
        /// True while the jetpack flies; IsOnCooldown then reports true, so touches cannot fire.
        /// </summary>
        private bool _userInputBlocked;

        /// <summary>
        /// Static, so every listener hears every instance; PlayerShootAnimation listens to
        /// PlayerShoot.
        /// </summary>
        public static readonly UnityEvent PlayerFallDown = new UnityEvent();
        public static readonly UnityEvent PlayerShoot = new UnityEvent();
        public static readonly UnityEvent ShootAttapemtFailed = new UnityEvent();
        public static readonly UnityEvent PerfectShoot = new UnityEvent();
        public static readonly UnityEvent InitialLaunch = new UnityEvent();

        //jetpack
        private bool _jetpackLaunched;
        private float _jetpackTimer;

        //game actions
        private bool _gamePaused;
        private bool _isInTutorial;
        private int _tutorialShots;
        /// <summary>
        /// Raw height at game start minus the score so far, subtracted so the score counts from
        /// that point.
        /// </summary>
        private int _idleHeightDiff;


        public void UpdateSkinSettings(SkinData data, PlayerMovement movement)
        {
            _movement = movement;
            _settings = data.Settings;
        }

        /// <summary>
        /// Each call adds the listeners again, so calling it twice makes every handler run twice.
        /// </summary>
        public void InitializeEvents()
        {
            GameplayController.BonusAmmoEvent.AddListener(RefillAmmo);
            GameplayController.GamePause.AddListener(OnGamePause);
            GameplayController.TutorialStarted.AddListener(StartTutorial);
            GameplayController.GameStarted.AddListener(OnGameStarted);
            GameplayController.GameContinuedAfterRestart.AddListener(OnGameRestart);
        }
        
        /// <summary>
        /// PlayerPresenter.Initialize indexes the ghost array at 0 and 1, so this object needs at
        /// least two PlayerGhost children.
        /// </summary>
        public void Initialize()
        {
            _ammoPresenter.Initialize(_movement.ClipSize);
            _currentClipSize = _movement.ClipSize;
            
            var ghosts = GetComponentsInChildren<PlayerGhost>();
            _playerPresenter.Initialize(ghosts, _settings.BulletSpawnBeacon);
            _playerPresenter.UpdateGhosts();
        }

        /// <summary>
        /// Any skin field left null keeps the clips, particles or abilities already set.
        /// </summary>
        public void UpdateSkin()
        {
            _playerPresenter.UpdateSkin(_settings.PlayerSprite);

            if (_settings.BulletSounds != null)
            {
                HSingleton<AudioController>.Instance
                    .SetClipsForType(SoundType.Shot, _settings.BulletSounds);
            }

            if (_settings.BulletReboundSounds != null)
            {
                HSingleton<AudioController>.Instance
                    .SetClipsForType(SoundType.BulletRebound, _settings.BulletReboundSounds);
            }

            if (_settings.RecoilParticles != null)
            {
                _playerPresenter.SetGunFireParticles(_settings.RecoilParticles);
            }

            if (_settings.SpecialAbilities != null)
            {
                _abilities = _settings.SpecialAbilities;
            }
        }

        /// <summary>
        /// The wrap comes before the clamps and the ghost update, so the ghosts copy the wrapped
        /// position; the fall check runs last, on the final state.
        /// </summary>
        public void UpdateLogic()
        {
            _playerPresenter.CheckForWrap();
            _playerPresenter.ClampMovementSpeed(_movement.MaxVerticalSpeed, _movement.MaxHorizontalSpeed);
            _playerPresenter.ClampRotationSpeed(_movement.MinRotationSpeed, _movement.MaxRotationSpeed);
            _playerPresenter.UpdateGhosts();

            UpdateScore();
            UpdateJetpack();
            UpdateSpecialAbilities();
            UpdateShootCooldown();

            if (_playerPresenter.DidFallDown()) { PlayerFallDown.Invoke(); }
        }

        /// <summary>
        /// Gives the same upward push as LaunchJetpack but leaves _jetpackLaunched and the input
        /// block unset, so no timer ends it.
        /// </summary>
        public void SetIdleJetpackActive(bool active)
        {
            _playerPresenter.ToggleJetpackFlames(active);
            if (active)
            {
                _playerPresenter.Velocity = Vector2.up * 0.8f * _movement.MaxVerticalSpeed;
                _playerPresenter.transform.localRotation = Quaternion.identity;
            }
        }

        /// <summary>
        /// Example: FireRate 0.5 and a shot 0.2 s ago give GetCooldown 0.3 and a fill of 0.6; once
        /// the cooldown ends the bar is set to 0.
        /// </summary>
        private void UpdateShootCooldown()
        {
            if (!_shootCooldownPresenter.gameObject.activeSelf) {return;}

            var fillValue = GetCooldown() / _movement.FireRate;
            _shootCooldownPresenter.SetFillValue(IsOnCooldown() ? fillValue : 0);
        }

        private void OnGameStarted() { SetIdleHeight(); }

        private void OnGameRestart(int score) { SetIdleHeight(); }
        
        /// <summary>
        /// Example: raw height 12 with _currentHeight 0 gives 12, so the score starts at 0; after a
        /// continue, _currentHeight still holds the old score, so the count resumes from it.
        /// </summary>
        private void SetIdleHeight() { _idleHeightDiff = (int)_playerPresenter.GetCurrentHeight() - _currentHeight; }

        /// <summary>
        /// While the jetpack is active, each call zeroes horizontal velocity and spin, leaving only
        /// vertical motion. The timer adds scaled Time.deltaTime, so slow motion stretches the
        /// flight, and once it passes _jetpackDuration input is unblocked.
        /// </summary>
        private void UpdateJetpack()
        {
            if (_jetpackLaunched)
            {
                _jetpackTimer += Time.deltaTime;
                _playerPresenter.Velocity = new Vector2(0, _playerPresenter.Velocity.y);
                _playerPresenter.AngularVelocity = 0;

                if (_jetpackTimer > _jetpackDuration)
                {
                    _jetpackLaunched = false;
                    _userInputBlocked = false;
                    _playerPresenter.ToggleJetpackFlames(false);
                }
            }
        }

        private void StartTutorial() { _isInTutorial = true; }

        /// <summary>
        /// SlowMotion runs each UpdateLogic call: inside 2.5 times the perfect-shot tolerance with
        /// a shot ready, time runs at a quarter, otherwise at 1, so this overrides time scales set
        /// elsewhere.
        /// </summary>
        private void UpdateSpecialAbilities()
        {
            if (_abilities == null) {return;}

            foreach (var ability in _abilities)
            {
                //slow motion
                if (ability == SpecialAbilities.SlowMotion && !_gamePaused)
                {
                    if (_playerPresenter.IsInPerfectPosition(_movement.PerfectShootDeviation * 2.5f)
                        && !IsOnCooldown())
                    {
                        Time.timeScale = 0.25f;
                        // Scaling the fixed step with timeScale keeps physics steps per real
                        // second the same: 0.25 gives 0.005.
                        Time.fixedDeltaTime = 0.02f * Time.timeScale;
                    }
                    else
                    {
                        Time.timeScale = 1;
                        Time.fixedDeltaTime = 0.02f * Time.timeScale;
                    }
                }
            }
        }

        /// <summary>
        /// Skipped during the jetpack, so gravity and horizontal damping stop then. In the tutorial
        /// a 4x window near upright with a shot ready slows time to 0.1 and shows the hand.
        /// </summary>
        public void UpdatePhysics()
        {
            if (_jetpackLaunched) {return;}

            if (_isInTutorial)
            {
                if (_playerPresenter.IsInPerfectPosition(_movement.PerfectShootDeviation * 4)
                    && !IsOnCooldown())
                {
                    Time.timeScale = 0.1f;
                    Time.fixedDeltaTime = 0.02f * Time.timeScale;
                    GameplayController.ShowTutorialHand.Invoke(true);
                }
                else
                {
                    Time.timeScale = 1;
                    Time.fixedDeltaTime = 0.02f * Time.timeScale;
                }
            }
            
            // Gravity is applied before the damping of horizontal speed.
            _playerPresenter.UpdateFallDownForce(_world.FallingSpeed, _world.GravitationForceAdjustment);
            _playerPresenter.UpdateHorizontalSpeed(_movement.HorizontalSpeedSmooth);
        }

        private void UpdateScore()
        {
            // Max stops the score falling as the player drops: stored 40, raw 50, offset 12 gives
            // 38, so it stays 40.
            _currentHeight = (int)Mathf.Max(_currentHeight, _playerPresenter.GetCurrentHeight() - _idleHeightDiff);
            GameplayController.SetCurrentScore(_currentHeight);    
        }

        /// <summary>
        /// Order: pause check, cooldown check, then ammo (or infinite ammo) to shoot, or an empty
        /// clip to give throttled feedback.
        /// </summary>
        public void OnTouchDown()
        {
            if (_gamePaused) {return;}
            
            if (!IsOnCooldown())
            {
                if(_infiniteAmmo || _currentClipSize > 0)
                {
                    // The tutorial uses the same 4x tolerance as UpdatePhysics' slow-down window,
                    // so a tap is accepted whenever the hand is shown.
                    var perfectShoot = _playerPresenter.IsInPerfectPosition(_movement.PerfectShootDeviation *
                                                                            (_isInTutorial ? 4 : 1));
                
                    if (_isInTutorial)
                    {
                        // In the tutorial an off-angle tap does nothing: no bullet, no ammo spent,
                        // no cooldown.
                        if (!perfectShoot) {return;}

                        _tutorialShots++;
                        GameplayController.ShowTutorialHand.Invoke(false);
                        if (_tutorialShots >= _shotsRequiredToPassTutorial)
                        {
                            _isInTutorial = false;
                            // The time scale is reset here because UpdatePhysics stops touching it
                            // once _isInTutorial is false.
                            HPlayerPrefs.SetBool(GameplayController.TutorialPassedKey, true);
                            Time.timeScale = 1;
                            Time.fixedDeltaTime = 0.02f * Time.timeScale;
                        }
                    }

                    // A perfect shot multiplies only the vertical push; the horizontal strength
                    // stays the same.
                    var drawBack = _movement.VerticalDrawbackStrength;

                    if (perfectShoot)
                    {
                        PerfectShoot.Invoke();
                        drawBack *= _movement.PerfectShootStrengthMultiplier;
                    }

                    _playerPresenter.FireBullet(_settings.Bullet);
                    // The impulse follows the body's up axis while bullets leave along -up, so the
                    // player recoils away from the shot.
                    _playerPresenter.AddForce(_movement.HorizontalDrawbackStrength, drawBack, _world.UpSideDownForceAdjustment);
                    _playerPresenter.TweakRotationDirection(_movement.RotationSpeed);

                    // With infinite ammo the count stops at zero; the infinite flag lets the shot
                    // through anyway.
                    _currentClipSize = Mathf.Max(0, _currentClipSize - 1);
                    _ammoPresenter.PopAmmo(_currentClipSize);
                    // The ammo bar blinks at 3 bullets or fewer.
                    _ammoPresenter.ToggleBlinking(_currentClipSize <= 3);
                    PlayerShoot.Invoke();

                    // Starts the cooldown that IsOnCooldown and the bar read.
                    _lastFireTime = Time.time;
                }
                else if (_currentClipSize <= 0 && _lastFireAttemptTime + FireAttemptCooldown < Time.time)
                {
                    ShootAttapemtFailed.Invoke();
                    HSingleton<AudioController>.Instance.PlaySound(SoundType.AmptyClip);
                    _lastFireAttemptTime = Time.time;
                }
            }
        }

        /// <summary>
        /// Initial launch: uses LaunchStrength straight on the vertical axis, spends no ammo, and
        /// still starts the fire cooldown.
        /// </summary>
        public void KickOff()
        {
            _playerPresenter.AddForce(0f, _movement.LaunchStrength, _world.UpSideDownForceAdjustment);
            _playerPresenter.FireBullet(_settings.Bullet);
            
            InitialLaunch.Invoke();
            _lastFireTime = Time.time;
        }

        public void PrepareForReset() { _playerPresenter.Reset(); }

        public void Enable(bool enable) { _playerPresenter.ActivateRigidbody(enable); }

        public void ResetAmmo()
        {
            _currentClipSize = _movement.ClipSize;
            _ammoPresenter.RefillAmmo(_movement.ClipSize);
            _ammoPresenter.ToggleBlinking(_currentClipSize <= 3);
        } 
        
        /// <summary>
        /// One more than the percentage share, so a refill adds at least 1: 0.3 x 10 = 3, plus 1
        /// gives 4, and 8 + 4 is clamped to 10.
        /// </summary>
        private void RefillAmmo()
        {
            int refillAmout = (int)(_world.AmmoRefillPercentage * _movement.ClipSize) + 1;
            _currentClipSize = Mathf.Clamp(_currentClipSize + refillAmout, 0, _movement.ClipSize);
            _ammoPresenter.RefillAmmo(_currentClipSize);
            _ammoPresenter.ToggleBlinking(_currentClipSize <= 3);
            
            HSingleton<AudioController>.Instance.PlaySound(SoundType.AmmoRefill);
        }

        /// <summary>
        /// The cooldown bar appears only when FireRate exceeds the world threshold; otherwise
        /// UpdateShootCooldown returns at once.
        /// </summary>
        public void ShowHud()
        {
            _ammoPresenter.TogglePanel(true);

            if (_movement.FireRate > _world.MinFireRateToEnableCooldownPresenter)
            {
                _shootCooldownPresenter.gameObject.SetActive(true);    
            }
        }

        public void ToggleInfiniteAmmo() { _infiniteAmmo = !_infiniteAmmo; }

        /// <summary>
        /// Tweens the player upright over half the duration and to x = 0 over the full duration,
        /// blocks input, and lets UpdateJetpack end the flight.
        /// </summary>
        public void LaunchJetpack()
        {
            _playerPresenter.Velocity = Vector2.up * 0.8f * _movement.MaxVerticalSpeed;

            _playerPresenter.transform.DORotate(Vector3.zero, _jetpackDuration * 0.5f);
            _playerPresenter.transform.DOMoveX(0, _jetpackDuration);

            _userInputBlocked = true;
            _jetpackLaunched = true;
            _jetpackTimer = 0;

            _playerPresenter.ToggleJetpackFlames(true);
        }

        /// <summary>
        /// The end is inclusive: with the last shot at 10.0 and FireRate 0.5 it stays true through
        /// 10.5, and it is always true while input is blocked.
        /// </summary>
        private bool IsOnCooldown() { return Time.time <= _lastFireTime + _movement.FireRate || _userInputBlocked; }

        /// <summary>
        /// Seconds left before the next shot; negative once the cooldown has passed.
        /// </summary>
        private float GetCooldown() { return _lastFireTime + _movement.FireRate - Time.time; }

        private void OnGamePause(bool pause) {_gamePaused = !pause; }
    }
}
