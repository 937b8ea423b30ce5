/*
 * Places world-space markers at the heights of the best score and the average score so the player
 * can see them while climbing. The markers are made on game start and when play continues after a
 * restart, placed at the current camera height minus the score so far, and destroyed on restart.
 * The best score comes from HApi, and the average is a saved lifetime total divided by the number
 * of games played.
 */
using System.Collections.Generic;
using CalsaLio.API;
using CalsaLio.Utils;
using CalsaLio.Utils.PlayerPrefs;
using UnityEngine;

namespace KittySlinger
{
    public class ScoreIndicator : HSingleton<ScoreIndicator>
    {
        [SerializeField] private RectTransform _worldCanvas;
        [SerializeField] private GameObject _scoreIndicator;
        [SerializeField] private Color _highScoreColor;
        [SerializeField] private Color _avgScoreColor;

        private const string HighScoreText = "最高分: ";
        private const string AvgScoreText = "平均分: ";

        public const string LastScoreSaveKey = "CalsaLio.Game.Custom.LastScore";
        /// <summary>
        /// Lifetime total of scores; divided by games played, it gives the average.
        /// </summary>
        public const string LifeTimePlayerScoreSaveKey = "CalsaLio.Game.Custom.AllTimeScore";
        
        private int _avgScore;
        private int _highScore;
        private int _baseScore; //baza p? kateri se orientirajo ostali izmer
        private List<GameObject> _indicators;

        private void Start()
        {
            GameplayController.GameStarted.AddListener(OnGameStarted);
            GameplayController.GameRestarted.AddListener(OnGameRestart);
            GameplayController.GameContinuedAfterRestart.AddListener(OnGameContinueAfterAd);

            _indicators = new List<GameObject>();
        }

        private void OnGameStarted() { InitializeIndicators(0); }

        private void OnGameRestart()
        {
            // Destroys every marker, then clears the list so a later start begins empty.
            _indicators.ForEach(Destroy);
            _indicators.Clear();
        }

        private void OnGameContinueAfterAd(int score) { InitializeIndicators(score); }

        private void InitializeIndicators(int currentScore)
        {
            _highScore = HApi.Gameplay.GetBestScore();
            // With no best score yet, no markers are placed at all.
            if (_highScore <= 0) {return;}

            // Example: camera y 40 after continuing at score 30 gives a base of 10, so a best of
            // 120 sits at y 130.
            _baseScore = (int)Camera.main.transform.position.y - currentScore;
            PlaceIndicator(_scoreIndicator, _baseScore + _highScore, _highScoreColor, HighScoreText + _highScore);

            // Stops the division below from dividing by zero.
            if (HApi.Utils.GetGamesPlayedCount() == 0) {return;}

            // Integer division drops the fraction: 250 / 3 gives 83.
            _avgScore = HPlayerPrefs.GetInt(LifeTimePlayerScoreSaveKey) / HApi.Utils.GetGamesPlayedCount();
            // When the average equals the best, the average marker is left out so the two do not
            // overlap.
            if (_avgScore != _highScore)
            {
                PlaceIndicator(_scoreIndicator, _baseScore + _avgScore, _avgScoreColor, AvgScoreText + _avgScore);
            }
        }

        private void PlaceIndicator(GameObject indicator, int height, Color color, string text)
        {
            var newIndicatorPosition = Vector3.up * height;
            var placedIndicator = Instantiate(indicator, newIndicatorPosition, Quaternion.identity, _worldCanvas);
            var indicatorPresenter = placedIndicator.GetComponent<ScoreIndicatorPresenter>();

            indicatorPresenter.SetColor(color);
            indicatorPresenter.SetText(text);
            
            _indicators.Add(placedIndicator);
        }
    }
}
