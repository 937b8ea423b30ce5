/*
 * Drives the game scene frame by frame through the SceneTest helpers and checks the tutorial, the
 * skins and the letter queue by what they visibly change: time scale, shots fired, saved prefs,
 * sprites, ammo and spawned objects. The tutorial test keeps one prefs file across a simulated
 * restart so the saved pass flag carries over. Skin tests switch the active customization item or
 * edit and reload the skin config, then wait a frame before reading the rebuilt cat.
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
    /// The tutorial, the skins and the word event's letter.
    /// </summary>
    public class TutorialAndSkinTests : SceneTest
    {
        [Fact]
        public void TheTutorialSlowsTimeNearUprightFiresOnlyNearPerfectShotsAndIsSavedAsPassed()
        {
            // A fresh prefs file starts with the tutorial-passed flag unset, and the same file is
            // reused for the restart at the end.
            var prefs = NewPrefsFile();
            PlayerPrefs.UseFile(prefs);
            StartRun(firstLaunch: true);
            Aim(20);
            Frames(2);
            // After Aim(20) the tutorial has slowed time to 0.1, compared to three decimals, while
            // a shot at 30 is too far off to fire at all.
            Assert.Equal(0.1f, Time.timeScale, 3);
            Assert.True(Scene.Tutorial.IsActive());
            Assert.Equal(0, Count(PlayerBehaviour.PlayerShoot, () => ShootAt(30)));

            // The pass flag must stay false through the first two accepted shots and be set only
            // after the third, and each accepted shot hides the hand.
            for (int shot = 0; shot < 3; shot++)
            {
                Assert.False(HPlayerPrefs.GetBool(GameplayController.TutorialPassedKey));
                Assert.Equal(1, Count(PlayerBehaviour.PlayerShoot, () => ShootAt(20)));
                Assert.False(Scene.Tutorial.IsActive());
                Frames(20);
            }

            Assert.True(HPlayerPrefs.GetBool(GameplayController.TutorialPassedKey));
            // Once the tutorial is passed, time stays at full speed even when aiming near upright.
            Assert.Equal(1, Time.timeScale);
            Aim(20);
            Frames(2);
            Assert.Equal(1, Time.timeScale);

            // A restart on the same prefs file reads the saved flag, so a first launch does not
            // start the tutorial again.
            NewProcess(prefs);
            Launch(firstLaunch: true);
            Assert.Equal(0, Count(GameplayController.TutorialStarted, Tap));
        }

        [Fact]
        public void TheHandShownAgainWhileItStillFadesOutFadesInAndPlays()
        {
            // The kick-off tap starts the hand's fade-out, which runs for 18 frames.
            StartRun(firstLaunch: true);
            Aim(20);
            Frames(30);

            Assert.True(Scene.Tutorial.gameObject.activeSelf);
            Assert.Equal(1, Scene.Tutorial.GetComponent<UnityEngine.UI.Image>().color.a);
            Assert.True(Scene.Tutorial.GetComponent<Animation>().isPlaying);
        }

        [Fact]
        public void TheFifthGroupOfATutorialRunIsALineOfJetpacks()
        {
            StartRun(firstLaunch: true);
            Aim(90);
            // Lifting the body 20 units with a straight-up aim lets the environment generate far
            // enough ahead within 60 frames.
            Scene.Body.transform.position += new Vector3(0, 20, 0);
            Frames(60);
            var jetpacks = Scene.Environment.GetComponentsInChildren<Jetpack>().Select(j => j.transform.position).ToArray();

            Assert.Equal(3, jetpacks.Length);
            Assert.Single(jetpacks.Select(p => p.y).Distinct());
            // The three jetpacks share one height and sit 2.25 apart around zero, with x rounded
            // to two decimals to absorb float noise.
            Assert.Equal(new[] { -2.25f, 0, 2.25f }, jetpacks.Select(p => (float)System.Math.Round(p.x, 2)));
        }

        [Fact]
        public void ActivatingASkinRebuildsTheCatWithItsSpriteBulletsSoundsAndClip()
        {
            Launch();
            // Skin id "1" is Tuxedo, and the change is applied after one frame.
            HApi.Economy.SetActiveCustomizationItem(new CustomizationID("Skins", "1"));
            Frames(1);
            Tap();

            Assert.Equal("Tuxedo", Scene.Body.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("Tuxedo", Scene.Ghosts[1].GetComponent<SpriteRenderer>().sprite.name);
            // Tuxedo shows 6 rounds, against the default skin's 10.
            Assert.Equal(6, ShownAmmo());
            Frames(40);
            // Bullets that existed before the shot are subtracted, so only this shot's bullets are
            // counted, which is two for this skin.
            var before = Bullets();
            ShootAt(30);
            var fired = Bullets().Except(before).ToArray();
            Assert.Equal(2, fired.Length);
            Assert.All(fired, b => Assert.StartsWith("HeavyBullet", b.name));
            Assert.Contains("Heavy shot", PlayingClips());
            // A fire rate of 0.6 s shows the cooldown, and the slow-motion ability slows time near
            // upright once it has passed.
            Assert.True(Scene.Cooldown.gameObject.activeSelf);
            Frames(10);
            // Ten frames into the 0.6 s cooldown, the slider must be only partly filled, between
            // 0.2 and 0.5.
            Assert.InRange(Scene.Cooldown.GetComponent<UnityEngine.UI.Slider>().value, 0.2f, 0.5f);
            Frames(30);
            Aim(10);
            Frames(2);
            // Near upright, this skin slows time to 0.25 rather than the tutorial's 0.1.
            Assert.Equal(0.25f, Time.timeScale, 3);
        }

        /// <summary>
        /// One case is an id outside the skin list and the other uses a sprite name as an id, and
        /// both fall back to Tabby with 10 rounds.
        /// </summary>
        [Theory]
        [InlineData("7")]
        [InlineData("Tuxedo")]
        public void AnUnknownSkinFallsBackToTheDefault(string id)
        {
            StartRun();
            HApi.Economy.SetActiveCustomizationItem(new CustomizationID("Skins", id));
            Frames(1);

            Assert.Equal("Tabby", Scene.Body.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(10, ShownAmmo());
        }

        [Fact]
        public void AConfigReloadRebuildsTheCat()
        {
            StartRun();
            // Changing the loaded config and raising the change event rebuilds the cat with a clip
            // of 4, and repopulating from SkinsConfig.json restores 10.
            Scene.Skins.Skins[0].ClipSize = 4;
            Scene.Skins.RaiseChanged();
            Frames(1);
            Assert.Equal(4, ShownAmmo());

            GameScene.Populate(Scene.Skins, "SkinsConfig.json");
            Scene.Skins.RaiseChanged();
            Frames(1);
            Assert.Equal(10, ShownAmmo());
        }

        [Fact]
        public void AQueuedLetterTakesAPlaceInTheNextChunk()
        {
            StartRun();
            HApi.Gameplay.AddLetter(Scene.LetterPrefab);
            // A queued letter is not placed at once; it appears, exactly once, only after moving
            // the body up 10 units brings in the next chunk.
            Assert.DoesNotContain(Scene.Environment.GetComponentsInChildren<Transform>(), t => t.name == "Letter(Clone)");
            Scene.Body.transform.position += new Vector3(0, 10, 0);
            Frames(30);

            Assert.Single(Scene.Environment.GetComponentsInChildren<Transform>(), t => t.name == "Letter(Clone)");
        }
    }
}
