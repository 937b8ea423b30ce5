/*
 * Runs the game loop around the player. Before the first touch the player idles on a jetpack; a
 * touch starts the run, and on first play also starts the tutorial; later touches go to the
 * player. Update drives player logic and FixedUpdate drives physics, but only while the game is
 * started and not lost. A fall saves the scores and disables the player, and a continue from the
 * API sets a restart flag that Update consumes; the next touch then resumes with the score kept.
 * Static UnityEvents announce these transitions to other components, such as the obstacle spawner,
 * and skin changes rebuild the player from the active customization ID.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using H.Games.Template.Tutorial;
using CalsaLio.API;
using CalsaLio.Ads;
using CalsaLio.Config;
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.Events;
using PlayerPrefs = CalsaLio.Utils.PlayerPrefs.HPlayerPrefs;
using Random = UnityEngine.Random;

namespace KittySlinger
{
    public class GameplayController : MonoBehaviour
    {
        /// <summary>
        /// Other components learn of game transitions through these static events; the spawner
        /// listens to GameStarted, GameContinuedAfterRestart, GameRestarted and NewScoreReached.
        /// </summary>
        public static readonly UnityEvent BonusAmmoEvent = new UnityEvent();
        public static readonly UnityEvent JetpackCollected= new UnityEvent();
        
        
        public static readonly UnityEvent TutorialStarted= new UnityEvent();
        public static readonly UnityEvent GameStarted = new UnityEvent();
        public static readonly UnityEvent GameRestarted = new UnityEvent();
        public static readonly GameContinueForAdEvent GameContinuedAfterRestart = new GameContinueForAdEvent();
        public static readonly ShowTutorialHand ShowTutorialHand= new ShowTutorialHand();
        public static readonly GamePauseEvent GamePause = new GamePauseEvent();
        public static readonly NewScoreReached NewScoreReached = new NewScoreReached();



        [SerializeField] private PlayerBehaviour _playerBehaviour;
        [SerializeField] private TutorialBehaviour _tutorial;
        
        [SerializeField] private DirectionalArrowPresenter leftArrow;
        [SerializeField] private DirectionalArrowPresenter rightArrow;
        
        [SerializeField] private float directionalArrowTimeSpan;
        
        [SerializeField] private SkinData _defaultSkin;
        [SerializeField] private List<SkinData> _skins;

        [SerializeField] private PlayerSkins _skinMovements;


        /// <summary>
        /// _gameStarted and _gameLost together gate logic and physics; _waitingForUserAction is
        /// true from a restart until the touch that resumes play.
        /// </summary>
        private bool _gameStarted;
        private bool _gameLost;
        /// <summary>
        /// Set from API callbacks and consumed by Update on the next unpaused frame.
        /// </summary>
        private bool _shouldRestart;
        private bool _shouldUpdatePlayer;
        private int _currentScore;
        
        private bool _touchDown;
        private bool _idleJetpackActive;
        private bool _waitingForUserAction;
        
        private bool _gamePaused;
        

        /// <summary>
        /// Keeps the arrow coroutine looping; it is cleared by the first touch that starts a game.
        /// </summary>
        private bool shouldShowArrow;

        public const string TutorialPassedKey = "CalsaLio.Gameplay.TutorialPassed";

        private void Start()
        {
            // Publishes score 0 to the API and to NewScoreReached listeners; UpdateCurrentScore is
            // subscribed later in InitializeEvents, so _currentScore keeps its default 0 here.
            SetCurrentScore(0);
            
            PlayerBehaviour.PlayerFallDown.AddListener(LoseGame);
            JetpackCollected.AddListener(OnJetpackCollected);
            ShowTutorialHand.AddListener(SetTutorialHandActive);
            // The payload is inverted: PauseGameplay(true) invokes GamePause with false, so this
            // listener sets _gamePaused to true.
            GamePause.AddListener(state => _gamePaused= !state);

            _skinMovements.OnChanged += UpdateSkinData;

            // Skins is looked up by the skin Id, so every SkinData Id, including the default
            // skin's, has to exist in Skins.
            SkinData skinData = GetCurrentSkinData();
            PlayerMovement movement = _skinMovements.Skins[skinData.Id];
            
            InitializeEvents();
            InitializePlayer(skinData, movement);
            AddCustomDebugCommands();

            shouldShowArrow = true;
            
            leftArrow.Initialize();
            rightArrow.Initialize();
            
            StartCoroutine(DirectionalArrowQueue());

            // Undoes any zero time scale left by PauseGameplay and ties the physics step to the
            // scale, giving 0.02 s at scale 1.
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        }

        private void UpdateSkinData(AbstractConfig config)
        {
            SkinData skinData = GetCurrentSkinData();
            PlayerMovement movement = _skinMovements.Skins[skinData.Id];
            InitializePlayer(skinData, movement);
        }

        private void AddCustomDebugCommands()
        {
            HApi.Development.AddCustomDevAction("Toggle infinite ammo", () => { _playerBehaviour.ToggleInfiniteAmmo(); });
        }


        private void Update()
        {
            // While paused, no idle, touch, logic, restart or skin work runs; pending
            // _shouldRestart and _shouldUpdatePlayer wait until unpause.
            if (_gamePaused)
                return;
            
            // Keeps the idle jetpack on before the first start and while waiting after a restart;
            // _idleJetpackActive stops repeats before the start, but the waiting case calls it
            // every frame.
            if ((!_gameStarted && !_gameLost && !_idleJetpackActive) || _waitingForUserAction)
            {
                _playerBehaviour.SetIdleJetpackActive(true);
                _idleJetpackActive = true;
            }
            

            // A held touch is polled every frame, so UpdateTouchAction runs each frame until
            // OnTouchUp clears _touchDown.
            if (_touchDown)
                UpdateTouchAction();


            if (_gameStarted && !_gameLost)
            {
                _playerBehaviour.UpdateLogic();
                UpdateDebugging();
            }


            // Clearing _gameLost here lets OnTapDown accept taps again; _gameStarted is already
            // false from GameplayContinueAfterVideoAd.
            if (_shouldRestart)
            {
                RestartGame();
                _gameLost = false;
            }

            if (_shouldUpdatePlayer)
            {
                SkinData skinData = GetCurrentSkinData();
                PlayerMovement movement = _skinMovements.Skins[skinData.Id];
                InitializePlayer(skinData, movement);
                _shouldUpdatePlayer = false;
            }
        }

        private void UpdateTouchAction()
        {
            if (_gamePaused)
                return;
            
            if (!_gameStarted && !_waitingForUserAction)
            {
                // First start: the API is told, the arrow loop ends after its current wait, the
                // tutorial event fires if the saved flag is false, and the player is kicked off.
                HApi.Gameplay.StartGame();

                shouldShowArrow = false;

                bool tutorialPassed = PlayerPrefs.GetBool(TutorialPassedKey);

                if (!tutorialPassed)
                {
                    TutorialStarted?.Invoke();
                }
                
                _gameStarted = true;
                _idleJetpackActive = false;
                _waitingForUserAction = false;
                GameStarted.Invoke();
                _tutorial.SetHandActive(false);
                _playerBehaviour.SetIdleJetpackActive(false);
                _playerBehaviour.KickOff();
                _playerBehaviour.ShowHud();
            }
            else if (_waitingForUserAction)
            {
                // Resume after a continue: the score is kept and passed to
                // GameContinuedAfterRestart, which makes the spawner run its setup again.
                _waitingForUserAction=false;
                _gameStarted = true;
                _gameLost = false;
                _idleJetpackActive = false;
                _playerBehaviour.SetIdleJetpackActive(false);
                _playerBehaviour.KickOff();
                _tutorial.SetHandActive(false);
                GameContinuedAfterRestart.Invoke(_currentScore);
            }
            else
            {
                // Once playing, every frame the touch is held sends a touch-down to the player.
                _playerBehaviour.OnTouchDown();
            }
        }

        private void UpdateDebugging()
        {
        }

        private void FixedUpdate()
        {
            // Uses the same gate as logic in Update, so nothing is simulated before the start or
            // after a loss.
            if (_gameStarted && !_gameLost)
            {
                _playerBehaviour.UpdatePhysics();
            }
        }

        private void SetTutorialHandActive(bool active)
        {
            if (_tutorial.IsActive() != active)
            {
                _tutorial.SetHandActive(active);
            }
        }
        
        public void OnTapDown()
        {
            // After a loss, taps are ignored until Update clears _gameLost during a restart.
            if (_gameLost)
                return;

            _touchDown = true;
        }

        public void OnTouchUp()
        {
            _touchDown = false;
        }

        public static void BonusAmmo()
        {
            BonusAmmoEvent?.Invoke();
        }
        
        /// <summary>
        /// Listeners include UpdateCurrentScore here and the spawner, which switches presets by
        /// score.
        /// </summary>
        public static void SetCurrentScore(int score)
        {
            HApi.Gameplay.SetCurrentScore(score);
            NewScoreReached?.Invoke(score);
        }
        
        public static void IncreaseSoftCurrency()
        {
            HApi.Economy.AddSoftCurrency(1);
        }

        private void LoseGame()
        {
            HApi.Gameplay.LoseGame(null);
            
            // Saves this run as the last score and adds it to the lifetime total; for example, 40
            // stored plus a run of 12 saves 52.
            PlayerPrefs.SetInt(ScoreIndicator.LastScoreSaveKey, _currentScore);

            int allTimeScore = PlayerPrefs.GetInt(ScoreIndicator.LifeTimePlayerScoreSaveKey);
            PlayerPrefs.SetInt(ScoreIndicator.LifeTimePlayerScoreSaveKey, allTimeScore + _currentScore);


            // _gameLost stops logic and physics, and clearing _touchDown keeps a held touch from
            // carrying into the restart.
            _gameLost = true;
            _touchDown = false;
            _playerBehaviour.Enable(false);
        }

        /// <summary>
        /// state true means pause: time stops and GamePause listeners receive false.
        /// </summary>
        private static void PauseGameplay(bool state)
        {
            GamePause?.Invoke(!state);
            Time.timeScale = state ? 0 : 1;
        }

        /// <summary>
        /// Readies the player and then waits: _waitingForUserAction makes Update show the idle
        /// jetpack and sends the next touch to the resume branch.
        /// </summary>
        private void RestartGame()
        {
            _playerBehaviour.Enable(true);
            _playerBehaviour.ResetAmmo();
            _playerBehaviour.PrepareForReset();
            _playerBehaviour.ShowHud();
            _tutorial.SetHandActive(true);

            _shouldRestart = false;
            _idleJetpackActive = false;
            _waitingForUserAction = true;
            GameRestarted?.Invoke();
        }
        
        private void GameplayContinueAfterVideoAd()
        {
            // Continue callback from the API; clearing _gameStarted halts logic until the resume
            // touch, and the restart itself runs in the next unpaused Update.
            _shouldRestart = true;
            _gameStarted = false;
        }
        
        private void CustomSkinActivated(CustomizationID item)
        {
            // Only sets a flag; Update rebuilds the player from the active skin.
            _shouldUpdatePlayer = true;
        }
        
        private void InitializeEvents()
        {
            HApi.Gameplay.OnGamePause += PauseGameplay;
            HApi.Gameplay.OnGameContinue += GameplayContinueAfterVideoAd;
            HApi.Economy.OnCustomizationItemActivated += CustomSkinActivated;
            NewScoreReached.AddListener(UpdateCurrentScore);
            
            _playerBehaviour.InitializeEvents();
        }
        
        private void InitializePlayer(SkinData skinData, PlayerMovement movement)
        {
            _playerBehaviour.UpdateSkinSettings(skinData, movement);
            _playerBehaviour.Initialize();
            _playerBehaviour.UpdateSkin();
        }

        private void UpdateCurrentScore(int score)
        {
            _currentScore = score;
        }

        private SkinData GetCurrentSkinData()
        {
            // An unparsable item ID yields 0, and an ID with no match in _skins falls back to
            // _defaultSkin; for example, "7" with no skin of Id 7 returns the default.
            int.TryParse(HApi.Economy.GetActiveCustomizationItemID("Skins"), out int id);
            
            SkinData skinData = _skins.Find(x=>x.Id== id);
            
            if (skinData == null)
                skinData = _defaultSkin;
            
            return skinData;
        }

        private void OnJetpackCollected()
        {
            _playerBehaviour.LaunchJetpack();
            
            HSingleton<AudioController>.Instance.PlaySound(SoundType.ItemPickUp);
            HSingleton<AudioController>.Instance.PlaySound(SoundType.JetpackActivated);
        }
        
        private IEnumerator DirectionalArrowQueue()
        {
            // Steps both presenters every directionalArrowTimeSpan seconds; the flag is checked
            // only after each wait, then all arrows are turned off.
            while (shouldShowArrow)
            {
                leftArrow.ToggleNextArrow();
                rightArrow.ToggleNextArrow();
                
                yield return new WaitForSeconds(directionalArrowTimeSpan);
            }
            
            leftArrow.TurnOffAll();
            rightArrow.TurnOffAll();
        }
    }
}
