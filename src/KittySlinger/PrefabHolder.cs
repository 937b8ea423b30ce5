/*
 * Singleton that holds particle prefabs set in the Inspector, ready for other code to spawn.
 */
using CalsaLio.Utils;
using UnityEngine;

namespace KittySlinger
{
    public class PrefabHolder : HSingleton<PrefabHolder>
    {
       public GameObject CoinCollectedParticles;
       public GameObject CoinExploParticles;
       public GameObject ScoreIndicatorStarParticles;
    }
}
