/*
 * Exercises bullets, camera follow and world recycling, touch subscriptions, the info window, the
 * audio pools and two checks on the cat's body, mostly by stepping frames and then reading the
 * scene. Several tests rely on Unity's overloaded equality, where a destroyed object compares
 * equal to null while the C# reference can still be read. The audio tests find the newest playing
 * AudioSource to learn which clip and pitch each PlaySound call chose.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Windows.Windows;
using KittySlinger.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace KittySlinger.Tests
{
    /// <summary>
    /// Bullets, the camera and world, touch input, the info window and the
    /// sounds; with the perfect-shot window and the fall line they rest on.
    /// </summary>
    public class WorldTests : SceneTest
    {
        /// <summary>
        /// Spawns the first skin's bullet at camera height, rotated 90 degrees and moving right, so
        /// a bullet can be placed at any chosen x without the cat firing it.
        /// </summary>
        private Bullet FireSideways(float x)
        {
            var prefab = Scene.SkinData[0].Settings.Bullet;
            var bullet = Object.Instantiate(prefab, new Vector3(x, Scene.Camera.transform.position.y, 0), Quaternion.Euler(0, 0, 90));
            bullet.GetComponent<Bullet>().Initialize(Vector2.right);
            return bullet.GetComponent<Bullet>();
        }

        [Fact]
        public void BulletsReboundAtTheSideEdgesThenGo()
        {
            StartRun();
            var bullet = FireSideways(2.5f);
            Frames(4);

            // Starting from x = 2.5, the bullet reaches the side edge within four frames, which
            // spawns one rebound effect and sound and turns it around. The z component of its
            // rotation goes from about 0.707 at spawn to -0.707.
            Assert.Single(Named("ReboundParticles(Clone)"));
            Assert.Contains("Rebound", PlayingClips());
            Assert.Equal(-0.707f, bullet.transform.rotation.z, 2);
            // Across the view and back takes under a second, well within its lifetime.
            Frames(56);
            // After three rebounds the bullet is destroyed, and Unity reports it as null, but the
            // C# object still holds the private count read next.
            Assert.True(bullet == null);
            Assert.Equal(3, (int)bullet.Get("_rebouds"));
        }

        [Fact]
        public void BulletsGoAfterTheirLifetime()
        {
            StartRun();
            var bullet = FireSideways(0);
            // A zero direction keeps the bullet still, so only its lifetime can remove it: it
            // survives 70 frames and is gone by 76.
            bullet.Initialize(Vector2.zero);
            Frames(70);
            Assert.True(bullet != null);
            Frames(6);
            Assert.True(bullet == null);
        }

        [Fact]
        public void TheCameraChasesUpFasterThanDownAndTheWorldBelowIsCleared()
        {
            StartRun();
            var camera = Scene.Camera.transform;
            // Chase holds the body still at camera height for 60 frames so the camera settles,
            // then jumps it by the offset and returns how far the camera moved in six frames.
            float Chase(float offset)
            {
                for (int i = 0; i < 60; i++)
                {
                    Scene.Body.transform.position = new Vector3(0, camera.position.y, 0);
                    Scene.Body.Velocity = Vector2.zero;
                    Frames(1);
                }
                float start = camera.position.y;
                Scene.Body.transform.position = new Vector3(0, start + offset, 0);
                Frames(6);
                return System.Math.Abs(camera.position.y - start);
            }

            // A jump of 4 up must move the camera more than twice as far as a jump of 4 down.
            Assert.True(Chase(4) > 2 * Chase(-4));

            // Coins and backgrounds are captured before the body jumps 60 units up. Afterwards
            // every captured coin must be destroyed, and the backgrounds must still sit within
            // 12.1 of their parent but with a new lowest position, meaning they were recycled.
            var items = Scene.Environment.GetComponentsInChildren<Coin>();
            var backgrounds = GameObject.FindGameObjectsWithTag(GameScene.BackgroundTag).Select(b => b.transform).ToArray();
            var lowest = backgrounds.Min(b => b.localPosition.y);
            Scene.Body.transform.position = new Vector3(0, camera.position.y + 60, 0);
            Frames(120);
            Assert.All(items, c => Assert.True(c == null));
            Assert.All(backgrounds, b => Assert.InRange(b.localPosition.y, -12.1f, 12.1f));
            Assert.NotEqual(lowest, backgrounds.Min(b => b.localPosition.y));
        }

        [Fact]
        public void TouchSubscribersAreCalledOnEachInputDownUntilRemoved()
        {
            Launch();
            int calls = 0, others = 0;
            UnityEngine.Events.UnityAction callback = () => calls++;
            TouchController.Instance.Subscribe(callback);
            TouchController.Instance.Subscribe(() => others++);
            // Three frames after a single press each subscriber has run only once, so a call
            // happens on press-down and not on every frame.
            Input.PressMouseButton();
            Frames(3);
            Assert.Equal((1, 1), (calls, others));

            // Unsubscribe removes only the given delegate, so the other one keeps counting, and
            // PurgeSubscribers then removes the rest.
            TouchController.Instance.Unsubscribe(callback);
            Input.PressMouseButton();
            Frames(1);
            Assert.Equal((1, 2), (calls, others));

            TouchController.Instance.PurgeSubscribers();
            Input.PressMouseButton();
            Frames(1);
            Assert.Equal((1, 2), (calls, others));
        }

        [Theory]
        [InlineData(null, "Ok")]
        [InlineData("Close", "Close")]
        public void AnInfoWindowShowsItsTitleMessageAndButton(string button, string shown)
        {
            var window = new GameObject("InfoWindow");
            var texts = Enumerable.Range(0, 3).Select(i => new GameObject("Text" + i).AddComponent<Text>()).ToArray();
            // The three Text targets are assigned through Set by field name, because the window is
            // built in code without a prefab.
            var info = window.AddComponent<InfoWindow>().Set("titleText", texts[0]).Set("messageText", texts[1]).Set("closingButtonText", texts[2]);
            if (button == null) info.InitWindow("Out of ammo", "Collect a refill.");
            else info.InitWindow("Out of ammo", "Collect a refill.", button);

            Assert.Equal(new[] { "Out of ammo", "Collect a refill.", shown }, texts.Select(t => t.text));
        }

        [Fact]
        public void SoundsComeFromOrderedAndRandomPoolsWithJitteredPitch()
        {
            Launch();
            var audio = Scene.Audio;
            audio.SetClipsForType(SoundType.Shot, new[] { AudioClip.Create("a", 10, 1, 10, false), AudioClip.Create("b", 10, 1, 10, false) });
            var sources = new List<AudioSource>();
            string Play(SoundType type)
            {
                audio.PlaySound(type);
                // The last playing AudioSource on an untagged object is taken as the one just
                // started, and it is kept for the pitch checks.
                var source = GameObject.FindGameObjectsWithTag("Untagged").Select(o => o.GetComponent<AudioSource>())
                    .Last(s => s != null && s.isPlaying);
                sources.Add(source);
                return source.clip.name;
            }

            // With two clips, the ordered pool for shots cycles a, b, a.
            Assert.Equal(new[] { "a", "b", "a" }, new[] { Play(SoundType.Shot), Play(SoundType.Shot), Play(SoundType.Shot) });
            var coins = Enumerable.Range(0, 12).Select(_ => Play(SoundType.CoinCollected)).ToArray();
            // Coin clips are picked at random, but no clip plays twice in a row across 12 plays.
            Assert.All(coins.Zip(coins.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
            // All 15 sources get a pitch between 0.8 and 1.2, and more than 10 distinct values
            // show the jitter is drawn on each play.
            Assert.All(sources, s => Assert.InRange(s.pitch, 0.8f, 1.2f));
            Assert.True(sources.Select(s => s.pitch).Distinct().Count() > 10);

            int playing = PlayingClips().Length;
            // A sound type with no clips plays nothing, so the number of playing clips is
            // unchanged.
            audio.PlaySound((SoundType)99);
            Assert.Equal(playing, PlayingClips().Length);
        }

        [Fact]
        public void ADelayedSoundPlaysAfterItsDelayEvenWhilePaused()
        {
            Launch();
            Time.timeScale = 0;
            // Time scale 0 pauses scaled time, yet the clip is absent after 25 frames and present
            // after 35, which brackets the 0.5 s delay.
            Scene.Audio.PlaySoundWithDelay(SoundType.JetpackActivated, 0.5f);
            Frames(25);
            Assert.DoesNotContain("Jetpack", PlayingClips());
            Frames(10);
            Assert.Contains("Jetpack", PlayingClips());
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(5, true)]
        [InlineData(-5, true)]
        [InlineData(7, false)]
        [InlineData(180, false)]
        public void APerfectShotIsOneWithinTheDeviationOfUpright(float angle, bool perfect)
        {
            Launch();
            Scene.Body.transform.rotation = Quaternion.Euler(0, 0, angle);
            // With a deviation of 0.1, angles of 0, 5 and -5 count as perfect, while 7 and 180 do
            // not.
            Assert.Equal(perfect, Scene.Body.IsInPerfectPosition(0.1f));
        }

        [Theory]
        [InlineData(-5.45f, false)]
        [InlineData(-5.55f, true)]
        public void TheCatHasFallenOnceItsTopEdgeIsBelowTheView(float belowCamera, bool fallen)
        {
            // The fall line lies between 5.45 and 5.55 below the camera's y, so a cat just above
            // it has not fallen and one just below it has.
            Launch();
            Scene.Body.transform.position = new Vector3(0, Scene.Camera.transform.position.y + belowCamera, 0);
            Assert.Equal(fallen, Scene.Body.DidFallDown());
        }
    }
}
