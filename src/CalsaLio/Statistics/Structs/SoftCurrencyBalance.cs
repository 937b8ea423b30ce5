/*
 * Serializable tally of soft currency added and spent, held as two integers.
 */
using System;

namespace CalsaLio.Statistics.Structs
{
    [Serializable]
    public struct SoftCurrencyBalance
    {
        public int added;
        public int spent;
    }
}
