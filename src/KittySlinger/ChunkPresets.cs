/*
 * Serializable config data for chunk generation. The holder asset lists presets, each with a score
 * threshold, probabilities, a gap range and chunk layouts, and each layout gives a grid size and
 * the cells that hold collectables.
 */
using CalsaLio.Config;
using CalsaLio.Utils.MinMaxRange;
using UnityEngine;

namespace KittySlinger
{
    [CreateAssetMenu(fileName = "ChunkPresetsHolder", menuName = "Configs/ChunkPresetsHolder", order = 1)]
    public class ChunkPresetsHolder : AbstractConfig
    {
        public System.Collections.Generic.List<ChunkPresets> ChunkPresets;
    }

    [System.Serializable]
    public class ChunkPresets
    {
        public int Id;
        public int MinimumRequiredScore;
        public float AmmoRefillProbability;
        public float JetpackProbability;
        public int MaxChunksWithoutAmmoRefill;
        public MinMaxInt GapBetweenChunks;
        public ChunkScheme[] Chunks;
    }

    [System.Serializable]
    public class ChunkScheme
    {
        public string PatternName;
        public int Rows;
        public int Columns;
        public Vector2Int[] CollectablePositions;
    }
}
