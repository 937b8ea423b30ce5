/*
 * Steps a freshly built scene through its launch and first tap, then checks what shows: the music
 * and the idle rise after launch, the tutorial on a first launch, and the best and average score
 * markers on later runs. Each case begins from SceneTest's reset, so PlayerPrefs written before
 * Launch act as the results of earlier runs.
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
    /// The launch and the first tap.
    /// </summary>
    public class LaunchAndRunTests : SceneTest
    {
        [Fact]
        public void LaunchFadesMusicInAndTheCatRisesOnItsIdleJetpack()
        {
            Launch();
            // The ghosts were placed with the world width that WorldUtils measured in its Awake.
            Assert.Equal(-5.625f, Scene.Ghosts[0].transform.position.x - Scene.Body.transform.position.x, 3);
            var music = Object.FindObjectOfType<AudioSource>();
            var musicClips = new[] { "Theme A", "Theme B" };
            Assert.Contains(music.clip.name, musicClips);
            float height = Scene.Body.transform.position.y, cameraHeight = Scene.Camera.transform.position.y;
            // These alphas are kept so that the check after 20 frames can show that the arrow
            // images' alphas have changed.
            var arrowColors = Scene.Arrows[0].GetComponentsInChildren<UnityEngine.UI.Image>().Select(i => i.color.a).ToArray();

            Frames(20);
            Assert.NotEqual(arrowColors, Scene.Arrows[0].GetComponentsInChildren<UnityEngine.UI.Image>().Select(i => i.color.a).ToArray());
            Frames(40);

            Assert.True(music.isPlaying);
            // Launch ran one frame and the test ran 60 more; by then the volume must be audible
            // but no higher than 0.6.
            Assert.InRange(music.volume, 0.2f, 0.6f);
            Assert.True(Scene.Body.transform.position.y > height + 5);
            Assert.True(Scene.Camera.transform.position.y > cameraHeight + 1);
        }

        [Fact]
        public void FirstTapStartsTheRunWithTheTutorialOnAFirstLaunch()
        {
            Launch(firstLaunch: true);
            // The lambda passed as the outer action throws away the inner Count's result, so only
            // TutorialStarted during the tap is counted.
            int tutorials = Count(GameplayController.TutorialStarted, () => Count(PlayerBehaviour.InitialLaunch, Tap));

            Assert.Equal(1, tutorials);
            Assert.Equal(1, HApi.Utils.GetGamesPlayedCount());
            Assert.Equal(9, Scene.Body.Velocity.y, 3);
            Assert.True(AmmoPanelShown);
            Assert.Equal(10, ShownAmmo());
            Assert.False(Scene.Tutorial.IsActive());
            Frames(30);
            var items = Scene.Environment.GetComponentsInChildren<Transform>().Where(t => t != Scene.Environment).ToArray();
            Assert.NotEmpty(items);
            // Everything spawned under Environment must lie more than 5 units above the camera 30
            // frames into the run. Environment itself is left out because GetComponentsInChildren
            // also returns it.
            Assert.All(items, t => Assert.True(t.position.y > Scene.Camera.transform.position.y + 5));
            Assert.Empty(Scene.WorldCanvas.GetComponentsInChildren<ScoreIndicatorPresenter>());
        }

        [Fact]
        public void ALaterRunSkipsTheTutorialAndMarksTheBestAndAverageScores()
        {
            HPlayerPrefs.SetInt(HApi.Gameplay.BestScoreKey, 30);
            HPlayerPrefs.SetInt(HApi.Gameplay.GamesPlayedKey, 1);
            HPlayerPrefs.SetInt(ScoreIndicator.LifeTimePlayerScoreSaveKey, 40);
            Launch();
            Assert.Equal(0, Count(GameplayController.TutorialStarted, Tap));

            Frames(30);
            Assert.All(Scene.Arrows.SelectMany(a => a.GetComponentsInChildren<UnityEngine.UI.Image>()), i => Assert.Equal(0, i.color.a));
            var markers = Scene.WorldCanvas.GetComponentsInChildren<ScoreIndicatorPresenter>();
            // The markers are measured from the camera height cut to a whole number. The expected
            // order puts the best marker before the average one.
            float zero = (int)Scene.Camera.transform.position.y;
            // Games played is 2 now, so the average is 40 / 2.
            Assert.Equal(new[] { zero + 30, zero + 20 }, markers.Select(m => m.transform.position.y));
            Assert.Equal(new[] { "最高分: 30", "平均分: 20" }, markers.Select(m => ((TMPro.TextMeshProUGUI)m.Get("_scoreText")).text));
        }

        [Fact]
        public void TheAverageMarkerIsLeftOutWhereItEqualsTheBest()
        {
            HPlayerPrefs.SetInt(HApi.Gameplay.BestScoreKey, 30);
            HPlayerPrefs.SetInt(HApi.Gameplay.GamesPlayedKey, 1);
            // After the tap, games played is 2, so the average is 60 / 2 = 30. That equals the
            // best of 30, so only one marker appears.
            HPlayerPrefs.SetInt(ScoreIndicator.LifeTimePlayerScoreSaveKey, 60);
            Launch();
            Tap();

            Assert.Single(Scene.WorldCanvas.GetComponentsInChildren<ScoreIndicatorPresenter>());
        }
    }
}
