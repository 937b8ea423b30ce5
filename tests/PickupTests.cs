/*
 * Drops pickups from the spawner's private prefab fields onto a flying cat and steps frames to
 * check each effect. It then checks the horizontal wrap, where two ghost copies sit one world
 * width, 5.625, to either side.
 */
using System.Linq;
using CalsaLio.API;
using KittySlinger.Example;
using UnityEngine;
using Xunit;

namespace KittySlinger.Tests
{
    /// <summary>
    /// Coins, ammo refills, jetpacks and the screen wrap.
    /// </summary>
    public class PickupTests : SceneTest
    {

        [Fact]
        public void ACoinAddsSoftCurrencyWithParticlesAndSoundAndIsGone()
        {
            StartRun();
            var coin = DropOnCat(Spawner, "_coin");
            Frames(3);

            Assert.Equal(1, HApi.Economy.SoftCurrency);
            Assert.Single(Named("CoinCollectedParticles(Clone)"));
            Assert.Single(Named("CoinExploParticles(Clone)"));
            Assert.Contains(PlayingClips(), c => c.StartsWith("Coin"));
            // Relies on UnityEngine.Object's equality, under which a destroyed object compares
            // equal to null.
            Assert.True(coin == null);
        }

        [Fact]
        public void ACoinSpinsAtItsSetSpeedHoweverLongItHangs()
        {
            StartRun();
            var coin = DropOnCat(Spawner, "_coin", new Vector3(-2.5f, 8, 0));
            double Angle() => System.Math.Atan2(coin.transform.up.y, coin.transform.up.x) * 180 / System.Math.PI;
            Frames(120);
            double before = Angle();
            Frames(60);

            // Angle is atan2 of the coin's up, in degrees, and is 90 when upright. Over 60 frames,
            // one second as in ShootingTests, it must grow by 30 to the nearest degree, with no
            // wrap in between.
            Assert.Equal(30, Angle() - before, 0);
        }

        /// <summary>
        /// Worked from a clip of 10: 30% is 3, and one more makes 4. So 2 becomes 6, and 8 would
        /// become 12 but is capped at 10.
        /// </summary>
        [Theory]
        [InlineData(2, 6)]
        [InlineData(8, 10)]
        public void ARefillAddsThirtyPercentOfTheClipAndOneCappedAtTheClip(int before, int after)
        {
            StartRun();
            SetClip(before);
            var refill = DropOnCat(Spawner, "_ammo");
            Frames(10);

            Assert.Equal(after, (int)Scene.Player.Get("_currentClipSize"));
            Assert.Contains("Reload", PlayingClips());
            Assert.True(refill == null);
        }

        [Fact]
        public void ARefillTheCatTookIsNotTakenAgainByTheGhostThatWrapsOntoIt()
        {
            StartRun();
            SetClip(2);
            // At x 3.3 the cat still overlaps this side of the edge, so it takes the refill itself
            // before the move below wraps it.
            Scene.Body.transform.position = new Vector3(3.3f, Scene.Camera.transform.position.y, 0);
            Scene.Body.Velocity = Vector2.zero;
            DropOnCat(Spawner, "_ammo");
            Frames(1);
            // Moving to 3.35 wraps the cat to 3.35 - 5.625 and puts its right ghost on the
            // refill's spot.
            Scene.Body.transform.position = new Vector3(3.35f, Scene.Camera.transform.position.y, 0);
            Frames(2);

            // 2 + 4 = 6 shows a single refill; taking it again would have given 10.
            Assert.Equal(6, (int)Scene.Player.Get("_currentClipSize"));
        }

        [Fact]
        public void AJetpackFliesStraightWithFlamesAndShakeWhileShotsAreBlocked()
        {
            StartRun();
            Scene.Body.transform.rotation = Quaternion.Euler(0, 0, 40);
            DropOnCat(Spawner, "_jetpack");
            Frames(2);
            var flames = (ParticleSystem)Scene.Body.Get("_jetpackFlames");

            Assert.True(flames.isPlaying);
            Assert.Equal(0, Scene.Body.Velocity.x);
            Assert.Equal(7.2f, Scene.Body.Velocity.y, 1);
            Assert.NotEqual(0, Scene.Camera.transform.position.x);
            Assert.Equal(0, Count(PlayerBehaviour.PlayerShoot, () => Hold(30)));
            Frames(30);
            Assert.Equal(0, Scene.Body.transform.position.x, 2);
            Assert.True(Scene.Body.transform.up.y > 0.999f);
            Assert.Equal(7.2f, Scene.Body.Velocity.y, 1);

            // 102 frames after the pickup (2, the 30-frame hold, 30, then 40), the jetpack has
            // ended, the speed falls below 7 and a tap fires again.
            Frames(40);
            Assert.False(flames.isPlaying);
            Assert.True(Scene.Body.Velocity.y < 7);
            Assert.Equal(1, Count(PlayerBehaviour.PlayerShoot, Tap));
        }

        [Fact]
        public void LeavingOneSideEntersTheOtherOnceTheWholeBoxIsPast()
        {
            StartRun();
            Scene.Body.transform.position = new Vector3(3.3f, Scene.Camera.transform.position.y, 0);
            Scene.Body.Velocity = Vector2.zero;
            Frames(1);
            // Half the box is still on this side of the edge at 2.8125.
            Assert.Equal(3.3f, Scene.Body.transform.position.x, 1);

            // The box is wholly past the edge from 3.35 but not at 3.3, so its half-width lies
            // between 0.4875 and 0.5375.
            Scene.Body.transform.position = new Vector3(3.35f, Scene.Camera.transform.position.y, 0);
            Frames(1);
            float x = Scene.Body.transform.position.x;
            Assert.Equal(3.35f - 5.625f, x, 1);
            Assert.Equal(x - 5.625f, Scene.Ghosts[0].transform.position.x, 2);
            Assert.Equal(x + 5.625f, Scene.Ghosts[1].transform.position.x, 2);
        }

        [Fact]
        public void AGhostCollectsAndTheOnScreenCopyShoots()
        {
            StartRun();
            Aim(0);
            Scene.Body.transform.position = new Vector3(2.9f, Scene.Camera.transform.position.y, 0);
            // The offset puts the coin one world width left of the cat, at 2.9 - 5.625 = -2.725,
            // which is where the left ghost is.
            DropOnCat(Spawner, "_coin", new Vector3(-5.625f, 0, 0));
            Frames(2);
            Assert.Equal(1, HApi.Economy.SoftCurrency);

            // The cat's gun is off screen, so the left ghost shoots instead.
            Aim(0);
            Scene.Body.transform.position = new Vector3(2.9f, Scene.Camera.transform.position.y, 0);
            var before = Bullets();
            Tap();
            Assert.Equal(-2.7f, Assert.Single(Bullets().Except(before)).transform.position.x, 1);
        }
    }
}
