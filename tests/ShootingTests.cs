/*
 * Fires through SceneTest's ShootAt and Hold, which aim the cat from a still, centred pose. It
 * counts PlayerBehaviour's events around each action to check recoil, bullet travel, the fire
 * rate, perfect shots, the low-ammo blink, the empty clip and infinite ammo.
 */
using System.Linq;
using CalsaLio.API;
using KittySlinger.Example;
using UnityEngine;
using Xunit;

namespace KittySlinger.Tests
{
    /// <summary>
    /// Shots, the empty clip and infinite ammo.
    /// </summary>
    public class ShootingTests : SceneTest
    {
        [Fact]
        public void ATapFiresABulletDownTheCatsUpAndTheRecoilPushesIt()
        {
            StartRun();
            Frames(60);
            int shots = Count(PlayerBehaviour.PlayerShoot, () => ShootAt(30));

            Assert.Equal(1, shots);
            Assert.Equal(9, ShownAmmo());
            var up = Scene.Body.transform.up;
            // Recoil along up: (up.x * 3, up.y * 7).
            Assert.Equal(up.x * 3, Scene.Body.Velocity.x, 1);
            Assert.True(Scene.Body.Velocity.y > 5);
            var bullet = Bullets().Single();
            var start = bullet.transform.position;
            Frames(3);
            var travel = bullet.transform.position - start;
            // A negative dot product means the bullet moves against the cat's up.
            Assert.True(Vector3.Dot(travel, up) < 0);
            Assert.Contains(PlayingClips(), c => c.StartsWith("Shot"));

            // Within the fire rate nothing fires.
            Assert.Equal(0, Count(PlayerBehaviour.PlayerShoot, () => ShootAt(30)));
        }

        [Fact]
        public void APerfectShotPushesHarderLightsTheBackgroundAndSlidesASentenceIn()
        {
            StartRun();
            Assert.Equal(0, Count(PlayerBehaviour.PerfectShoot, () => ShootAt(10)));
            Frames(12);
            float normal = Scene.Body.Velocity.y;
            // A shot 10 degrees off upright is not perfect and one 3 degrees off is; the 12 frames
            // between them wait out the fire rate.
            Assert.Equal(1, Count(PlayerBehaviour.PerfectShoot, () => ShootAt(3)));
            float perfect = Scene.Body.Velocity.y;
            Frames(6);

            Assert.True(perfect > normal + 2);
            Assert.True(Scene.Highlight.color.a > 0.2f);
            var sentences = new[] { "Purrfect!", "Meow-velous!", "Right on the nose!" };
            Assert.Contains(Scene.Sentence.text, sentences);
            Assert.InRange(Scene.Sentence.GetComponent<RectTransform>().anchoredPosition.x, 200, 400);
        }

        [Fact]
        public void TheClipBlinksAtThreeOrFewerRounds()
        {
            StartRun();
            SetClip(4);
            ShootAt(30);
            var shown = Enumerable.Range(0, 40).Select(_ =>
            {
                Engine.RunFrame();
                return AmmoPanelShown;
            }).ToArray();

            // The clip dropped to 3 with that shot, so over 40 frames the panel must be both shown
            // and hidden.
            Assert.Contains(true, shown);
            Assert.Contains(false, shown);
        }

        [Fact]
        public void AnEmptyClipFiresNothingFlashesTheGlowsAndClicksAtMostEveryFifteenHundredths()
        {
            StartRun();
            SetClip(0);
            Aim(0);
            int failures = 0;
            int shots = Count(PlayerBehaviour.PlayerShoot, () => failures = Count(PlayerBehaviour.ShootAttapemtFailed, () => Hold(30)));

            Assert.Equal(0, shots);
            // At most one try per 0.15 s, which is 9 frames at 60 a second: a 30-frame hold tries
            // at frames 0, 9, 18 and 27.
            Assert.Equal(4, failures);
            Assert.True(Scene.NoAmmoGlow.transform.GetChild(0).localScale.y > 0);
            Assert.Contains("Empty clip", PlayingClips());
        }

        [Fact]
        public void InfiniteAmmoKeepsFiringWithAnEmptyClip()
        {
            StartRun();
            Assert.True(HApi.Development.RunCustomDevAction("Toggle infinite ammo"));
            SetClip(0);
            Aim(0);
            int shots = Count(PlayerBehaviour.PlayerShoot, () => Hold(60));

            // One shot every 0.15 s of a second's hold.
            Assert.InRange(shots, 6, 7);
        }
    }
}
