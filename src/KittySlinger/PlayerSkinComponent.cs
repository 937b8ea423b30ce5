/*
 * Holds a SkinData list set in the Inspector; nothing in this class reads it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace KittySlinger
{
    public class PlayerSkinComponent : MonoBehaviour
    {
        [SerializeField] private List<SkinData> _skins;
    }
}
