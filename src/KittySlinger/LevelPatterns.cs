/*
 * Config asset holding ammo-group settings and an array of collectable group prefabs.
 */
using CalsaLio.Config;
using UnityEngine;

namespace KittySlinger
{
    [CreateAssetMenu(fileName = "LevelPreset", menuName = "Configs/Level Pattern", order = 1)]
    public class LevelPatterns : AbstractConfig
    {
        public int MaxGroupsWithoutAmmo;
        public float AmmoGroupProbability;
        public GameObject[] CollectableGroups;
    }
}
