using System;

namespace CalsaLio.Utils.MinMaxRange
{
    /// <summary>
    /// A range of whole numbers, both ends included.
    /// </summary>
    [Serializable]
    public class MinMaxInt
    {
        public int Min;
        public int Max;

        public int GetRandomValue()
        {
            return UnityEngine.Random.Range(Min, Max + 1);
        }
    }
}
