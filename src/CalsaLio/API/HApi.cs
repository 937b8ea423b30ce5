using System;
using System.Collections.Generic;
using CalsaLio.Utils.PlayerPrefs;
using UnityEngine;

namespace CalsaLio.API
{
    /// <summary>
    /// The framework calls the game makes. Saved values go through HPlayerPrefs.
    /// </summary>
    public static class HApi
    {
        public static class Gameplay
        {
            public const string GamesPlayedKey = "CalsaLio.Gameplay.GamesPlayed";
            public const string BestScoreKey = "CalsaLio.Gameplay.BestScore";

            private static int _currentScore;
            private static readonly Queue<GameObject> _letters = new Queue<GameObject>();
            private static AudioSource _musicSource;
            private static readonly List<AudioSource> _sfxSources = new List<AudioSource>();

            /// <summary>
            /// Carries true when the game is paused.
            /// </summary>
            public static event Action<bool> OnGamePause;
            /// <summary>
            /// Raised once a rewarded video after a fall was watched.
            /// </summary>
            public static event Action OnGameContinue;

            public static void StartGame()
            {
                HPlayerPrefs.SetInt(GamesPlayedKey, HPlayerPrefs.GetInt(GamesPlayedKey) + 1);
            }

            public static void SetCurrentScore(int score)
            {
                _currentScore = score;
            }

            public static int GetBestScore()
            {
                return HPlayerPrefs.GetInt(BestScoreKey);
            }

            /// <summary>
            /// Ends the run; the current score becomes the best when it is higher.
            /// </summary>
            public static void LoseGame(string reason)
            {
                if (_currentScore > GetBestScore())
                    HPlayerPrefs.SetInt(BestScoreKey, _currentScore);
            }

            /// <summary>
            /// Queues a letter of the word event for the next chunk.
            /// </summary>
            public static void AddLetter(GameObject letterPrefab)
            {
                _letters.Enqueue(letterPrefab);
            }

            /// <summary>
            /// Hands out the next queued letter, which the caller places under its parent; false
            /// when none is queued.
            /// </summary>
            public static bool TryGetLetter(out GameObject letter, Transform parent)
            {
                return _letters.TryDequeue(out letter);
            }

            /// <summary>
            /// The one music source, set to the clip and playing.
            /// </summary>
            public static AudioSource PlayMusic(AudioClip clip)
            {
                if (_musicSource == null)
                {
                    // Starts silent, for the game to fade it in.
                    _musicSource = new GameObject("Music").AddComponent<AudioSource>();
                    _musicSource.volume = 0;
                }
                _musicSource.clip = clip;
                _musicSource.Play();
                return _musicSource;
            }

            /// <summary>
            /// A free source, or a new one, playing the clip.
            /// </summary>
            public static AudioSource PlaySfx(AudioClip clip)
            {
                _sfxSources.RemoveAll(s => s == null);
                AudioSource source = _sfxSources.Find(s => !s.isPlaying);
                if (source == null)
                {
                    source = new GameObject("Sfx").AddComponent<AudioSource>();
                    _sfxSources.Add(source);
                }
                source.clip = clip;
                source.Play();
                return source;
            }

            /// <summary>
            /// The menu's pause button.
            /// </summary>
            public static void PauseGame(bool paused)
            {
                OnGamePause?.Invoke(paused);
            }

            /// <summary>
            /// A rewarded video watched after a fall.
            /// </summary>
            public static void ContinueGame()
            {
                OnGameContinue?.Invoke();
            }
        }

        public static class Economy
        {
            public const string SoftCurrencyKey = "CalsaLio.Economy.SoftCurrency";
            public const string ActiveItemKey = "CalsaLio.Economy.ActiveItem.";

            public static event Action<CustomizationID> OnCustomizationItemActivated;

            public static int SoftCurrency => HPlayerPrefs.GetInt(SoftCurrencyKey);

            public static void AddSoftCurrency(int amount)
            {
                HPlayerPrefs.SetInt(SoftCurrencyKey, SoftCurrency + amount);
            }

            /// <summary>
            /// Null when no item of the category is active.
            /// </summary>
            public static string GetActiveCustomizationItemID(string category)
            {
                return HPlayerPrefs.GetString(ActiveItemKey + category);
            }

            /// <summary>
            /// The shop's choice: stored, then announced.
            /// </summary>
            public static void SetActiveCustomizationItem(CustomizationID id)
            {
                HPlayerPrefs.SetString(ActiveItemKey + id.Category, id.ID);
                OnCustomizationItemActivated?.Invoke(id);
            }
        }

        public static class Utils
        {
            public static int GetGamesPlayedCount()
            {
                return HPlayerPrefs.GetInt(Gameplay.GamesPlayedKey);
            }
        }

        public static class Development
        {
            private static readonly Dictionary<string, Action> _actions = new Dictionary<string, Action>();

            public static void AddCustomDevAction(string name, Action action)
            {
                _actions[name] = action;
            }

            /// <summary>
            /// Runs the dev menu's action of that name; false when there is none.
            /// </summary>
            public static bool RunCustomDevAction(string name)
            {
                if (!_actions.TryGetValue(name, out Action action))
                    return false;
                action();
                return true;
            }
        }
    }
}
