using System;
using System.Globalization;
using CalsaLio.API;
using UnityEngine;

namespace KittySlinger.Example
{
    /// <summary>
    /// The start: builds the scene, then plays it from commands on standard input, one a line.
    /// The first argument, if any, names the PlayerPrefs file.
    /// </summary>
    public static class Program
    {
        private static GameScene _scene;
        private static string _state = "idle";
        private static string _stateBeforePause;
        private static int _score;

        public static void Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            if (args.Length > 0) PlayerPrefs.UseFile(args[0]);

            _scene = GameScene.Build();
            Engine.RunFrame();
            ListenToGameEvents();
            var music = UnityEngine.Object.FindObjectOfType<AudioSource>();
            Console.WriteLine($"launch: music '{(music.clip == null ? "none" : music.clip.name)}' fading in, best score {HApi.Gameplay.GetBestScore()}");
            PrintStatus();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                if (Run(words[0], words.Length > 1 ? words[1] : null)) PrintStatus();
            }
        }

        private static bool Run(string command, string argument)
        {
            switch (command)
            {
                case "tap":
                    Hold(1);
                    return true;
                case "hold" when int.TryParse(argument, out int holdFrames) && holdFrames > 0:
                    Hold(holdFrames);
                    return true;
                case "wait" when int.TryParse(argument, out int frames) && frames >= 0:
                    for (int i = 0; i < frames; i++) Engine.RunFrame();
                    return true;
                case "pause":
                    HApi.Gameplay.PauseGame(true);
                    break;
                case "resume":
                    HApi.Gameplay.PauseGame(false);
                    break;
                case "continue":
                    HApi.Gameplay.ContinueGame();
                    break;
                case "skin" when int.TryParse(argument, out _):
                    HApi.Economy.SetActiveCustomizationItem(new CustomizationID("Skins", argument));
                    break;
                case "dev" when argument != null:
                    if (!HApi.Development.RunCustomDevAction(argument))
                    {
                        Console.WriteLine($"error: no dev action '{argument}'");
                        return false;
                    }
                    break;
                case "letter":
                    HApi.Gameplay.AddLetter(_scene.LetterPrefab);
                    break;
                case "reload":
                    GameScene.Populate(_scene.Skins, "SkinsConfig.json");
                    _scene.Skins.RaiseChanged();
                    break;
                case "status":
                    return true;
                default:
                    Console.WriteLine($"error: unknown command '{command}{(argument == null ? "" : " " + argument)}' " +
                                      "(tap, hold N, wait N, pause, resume, continue, skin N, dev NAME, letter, reload, status)");
                    return false;
            }
            Engine.RunFrame();
            return true;
        }

        /// <summary>
        /// The touch area's pointer trigger: down, held for the frames, then up.
        /// </summary>
        private static void Hold(int frames)
        {
            _scene.Gameplay.OnTapDown();
            Input.PressMouseButton();
            for (int i = 0; i < frames; i++) Engine.RunFrame();
            _scene.Gameplay.OnTouchUp();
        }

        private static void ListenToGameEvents()
        {
            GameplayController.GameStarted.AddListener(() => Event("run started", "running"));
            GameplayController.TutorialStarted.AddListener(() => Event("tutorial started"));
            PlayerBehaviour.InitialLaunch.AddListener(() => Event("kick-off"));
            PlayerBehaviour.PlayerShoot.AddListener(() => Event("shot"));
            PlayerBehaviour.PerfectShoot.AddListener(() => Event("perfect shot"));
            PlayerBehaviour.ShootAttapemtFailed.AddListener(() => Event("empty clip"));
            GameplayController.BonusAmmoEvent.AddListener(() => Event("ammo refill"));
            GameplayController.JetpackCollected.AddListener(() => Event("jetpack"));
            PlayerBehaviour.PlayerFallDown.AddListener(() => Event($"fall at score {_score}", "lost"));
            GameplayController.GameRestarted.AddListener(() => Event("restart: tap to continue", "waiting"));
            GameplayController.GameContinuedAfterRestart.AddListener(score => Event($"continue from score {score}", "running"));
            GameplayController.NewScoreReached.AddListener(score => _score = score);
            // The event carries true when play runs.
            GameplayController.GamePause.AddListener(running =>
            {
                if (!running) _stateBeforePause = _state;
                Event(running ? "resume" : "pause", running ? _stateBeforePause : "paused");
            });
        }

        private static void Event(string text, string state = null)
        {
            if (state != null) _state = state;
            Console.WriteLine($"event: {text}");
        }

        private static void PrintStatus()
        {
            var ammo = _scene.AmmoPanelShown ? _scene.FullAmmoSlots.ToString() : "hidden";
            Console.WriteLine($"t={Time.unscaledTime:F2} state={_state} score={_score} best={HApi.Gameplay.GetBestScore()} " +
                              $"ammo={ammo} coins={HApi.Economy.SoftCurrency} height={_scene.Body.transform.position.y:F1} " +
                              $"timescale={Time.timeScale:F2}");
        }
    }
}
