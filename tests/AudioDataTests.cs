using System.Reflection;
using UnityEngine;
using Xunit;

namespace KittySlinger.Tests
{
    public class AudioDataTests
    {
        private static SoundData Sound(PoolType pool, params AudioClip[] clips)
        {
            var data = new SoundData();
            typeof(SoundData).GetField("poolType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(data, pool);
            data.SetClips(clips);
            return data;
        }

        [Fact]
        public void OrderedPoolCyclesThroughItsClips()
        {
            var a = AudioClip.Create("a", 1, 1, 1, false);
            var b = AudioClip.Create("b", 1, 1, 1, false);
            var sound = Sound(PoolType.Ordered, a, b);

            Assert.Equal(new[] { a, b, a }, new[] { sound.GetNextClip(), sound.GetNextClip(), sound.GetNextClip() });
        }
    }
}
