/*
 * Singleton that exposes the chunk presets asset to other code.
 */
using UnityEngine;
using CalsaLio.Utils;

namespace KittySlinger
{
    public class ChunkController : HSingleton<ChunkController>
    {
        public ChunkPresetsHolder ChunkPresets;
    }
}
