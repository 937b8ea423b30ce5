/*
 * Plays runs frame by frame to check the score, progress with height, the loss on a fall and what
 * it saves, the continue and the pause. Score listeners added in a case keep the last reported
 * value and are removed by the next case's reset.
 */
using System.Linq;
using CalsaLio.API;
using CalsaLio.Utils.PlayerPrefs;
using KittySlinger.Example;
using UnityEngine;
using Xunit;

namespace KittySlinger.Tests
{
    /// <summary>
    /// The score, the fall, the continue, and the pause.
    /// </summary>
    public class RunTests : SceneTest
    {
        /// <summary>
        /// Runs at most 600 frames and stops once _gameLost is true. It does not fail by itself if
        /// no loss comes.
        /// </summary>
        private void FallDown()
        {
            for (int i = 0; i < 600 && !(bool)Scene.Gameplay.Get("_gameLost"); i++) Engine.RunFrame();
        }

        [Fact]
        public void TheScoreIsTheHeightGainedAndNeverFallsBack()
        {
            StartRun();
            int score = 0;
            GameplayController.NewScoreReached.AddListener(s => score = s);
            float start = Scene.Body.transform.position.y;
            float top = start;
            for (int i = 0; i < 150; i++)
            {
                Frames(1);
                top = Mathf.Max(top, Scene.Body.transform.position.y);
            }

            Assert.True(Scene.Body.transform.position.y < top - 1);
            // Worked: a gain of 12.7 allows scores from 12 to 16. The cat ended at least 1 below
            // its peak, so a score at that level shows the score did not drop back.
            Assert.InRange(score, (int)(top - start), (int)(top - start) + 4);
        }

        [Fact]
        public void TheBackgroundAndTheChunkPresetFollowTheScore()
        {
            StartRun();
            var backgrounds = GameObject.FindGameObjectsWithTag(GameScene.BackgroundTag).Select(b => b.GetComponent<SpriteRenderer>()).ToArray();
            Assert.Equal(3, backgrounds.Length);
            var first = backgrounds[0].color;

            // The cat is lifted directly, and the 70 frames let the game catch up to the new
            // height.
            Scene.Body.transform.position += new Vector3(0, 45, 0);
            Frames(70);
            Assert.Equal(1, ((ChunkPresets)Spawner.Get("_currentPreset")).Id);
            Assert.All(backgrounds, b => Assert.NotEqual(first, b.color));

            Scene.Body.transform.position += new Vector3(0, 40, 0);
            Frames(2);
            Assert.Equal(1, ((ChunkPresets)Spawner.Get("_currentPreset")).Id);
            Scene.Body.transform.position += new Vector3(0, 40, 0);
            Frames(2);
            // Lifts of 45 and then 40 keep preset 1, and a further 40 switches to preset 2.
            Assert.Equal(2, ((ChunkPresets)Spawner.Get("_currentPreset")).Id);
        }

        [Fact]
        public void TheChunkShuffleEndsOnListsOfMoreThan255AndKeepsEveryItem()
        {
            var list = Enumerable.Range(0, 300).ToList();
            // Runs on a task with a 5-second limit, so a shuffle that never ends fails the test
            // instead of hanging it. Sorting afterwards must give back 0 to 299, each once.
            Assert.True(System.Threading.Tasks.Task.Run(() => list.Shuffle()).Wait(5000));
            Assert.Equal(Enumerable.Range(0, 300), list.OrderBy(i => i));
        }

        [Fact]
        public void AFallEndsTheRunSavesTheScoresStopsTheCameraAndHidesTheHud()
        {
            // A real file, so the NewProcess below can load what this run saved.
            var prefs = NewPrefsFile();
            PlayerPrefs.UseFile(prefs);
            HPlayerPrefs.SetInt(HApi.Gameplay.BestScoreKey, 2);
            HPlayerPrefs.SetInt(ScoreIndicator.LifeTimePlayerScoreSaveKey, 5);
            StartRun();
            int score = 0;
            GameplayController.NewScoreReached.AddListener(s => score = s);
            int falls = Count(PlayerBehaviour.PlayerFallDown, FallDown);

            Assert.Equal(1, falls);
            Assert.True(score > 2);
            Assert.Equal(score, HApi.Gameplay.GetBestScore());
            Assert.Equal(score, HPlayerPrefs.GetInt(ScoreIndicator.LastScoreSaveKey));
            // Worked: a score of 8 must leave a best of 8, a last score of 8 and a lifetime total
            // of 5 + 8 = 13.
            Assert.Equal(score + 5, HPlayerPrefs.GetInt(ScoreIndicator.LifeTimePlayerScoreSaveKey));
            Assert.False(AmmoPanelShown);
            var camera = Scene.Camera.transform.position;
            Assert.Equal(0, Count(PlayerBehaviour.PlayerShoot, () => Hold(30)));
            // Checked with exact equality: after the loss, the held input neither fires nor moves
            // the camera.
            Assert.Equal(camera, Scene.Camera.transform.position);

            // Resets the engine and statics and reads the same file, so the best score must have
            // been written to the file, not only held in memory.
            NewProcess(prefs);
            Launch();
            Assert.Equal(score, HApi.Gameplay.GetBestScore());
        }

        [Fact]
        public void ALowerScoreLeavesTheBestAsItWas()
        {
            HPlayerPrefs.SetInt(HApi.Gameplay.BestScoreKey, 500);
            StartRun();
            FallDown();

            Assert.Equal(500, HApi.Gameplay.GetBestScore());
        }

        [Fact]
        public void AContinueClearsTheWorldAndTheNextTapResumesFromTheKeptScore()
        {
            HPlayerPrefs.SetInt(HApi.Gameplay.BestScoreKey, 40);
            StartRun();
            // Three rounds, so the 10 shown after the continue proves a refill.
            SetClip(3);
            FallDown();
            int score = HPlayerPrefs.GetInt(ScoreIndicator.LastScoreSaveKey);
            Assert.NotEmpty(Scene.Environment.GetComponentsInChildren<Coin>());

            Assert.Equal(1, Count(GameplayController.GameRestarted, () =>
            {
                HApi.Gameplay.ContinueGame();
                Frames(1);
            }));
            Frames(1);
            Assert.Empty(Scene.Environment.GetComponentsInChildren<Coin>());
            Assert.Empty(Scene.WorldCanvas.GetComponentsInChildren<ScoreIndicatorPresenter>());
            // After the continue the cat sits about 5 below the camera, between 0.2 under and 0.5
            // over that height.
            Assert.InRange(Scene.Body.transform.position.y - (Scene.Camera.transform.position.y - 5), -0.2f, 0.5f);
            Assert.Equal(10, ShownAmmo());
            Assert.True(AmmoPanelShown);
            // The tutorial shows again although Launch marked it passed.
            Assert.True(Scene.Tutorial.IsActive());

            int resumed = -1;
            GameplayController.GameContinuedAfterRestart.AddListener(s => resumed = s);
            Tap();
            Assert.Equal(score, resumed);
            Frames(20);
            Assert.True(HApi.Gameplay.GetBestScore() >= score);
            Assert.NotEmpty(Scene.Environment.GetComponentsInChildren<Coin>());
            int now = 0;
            GameplayController.NewScoreReached.AddListener(s => now = s);
            Frames(1);
            Assert.True(now >= score);
        }

        [Fact]
        public void APauseStopsTimeAndHidesTheHudUntilResumed()
        {
            StartRun();
            HApi.Gameplay.PauseGame(true);
            Frames(1);
            var position = Scene.Body.transform.position;

            Assert.Equal(0, Time.timeScale);
            Assert.False(AmmoPanelShown);
            Assert.Equal(0, Count(PlayerBehaviour.PlayerShoot, () => Hold(20)));
            // The cat must not move while time is stopped, checked with exact equality.
            Assert.Equal(position, Scene.Body.transform.position);

            HApi.Gameplay.PauseGame(false);
            Frames(1);
            Assert.Equal(1, Time.timeScale);
            Assert.True(AmmoPanelShown);
            Assert.NotEqual(position, Scene.Body.transform.position);
        }
    }
}
