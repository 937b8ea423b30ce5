/*
 * Config types for the player and the world. PlayerSettings holds bullet spawn points, a sprite,
 * bullet and particle prefabs, sound clips and special abilities. SkinData pairs an Id with one
 * PlayerSettings asset. PlayerSkins lists PlayerMovement tuning entries, and WorldProperties holds
 * world-wide tuning values. PlayerSettings and SkinData derive directly from ScriptableObject,
 * while PlayerSkins and WorldProperties derive from AbstractConfig.
 */
using CalsaLio.Config;
using UnityEngine;

namespace KittySlinger
{
    [CreateAssetMenu(fileName = "PlayerSettings", menuName = "Configs/Player settings")]
    public class PlayerSettings : ScriptableObject
    {
        public Vector2[] BulletSpawnBeacon;
        public Sprite PlayerSprite;
        public GameObject Bullet;
        public GameObject[] RecoilParticles;
        public AudioClip[] BulletSounds;
        public AudioClip[] BulletReboundSounds;
        public SpecialAbilities[] SpecialAbilities;
    }

    [CreateAssetMenu(fileName = "SkinsConfig", menuName = "Configs/Skins Config")]
    public class PlayerSkins : AbstractConfig
    {
        [SerializeField]
        public PlayerMovement[] Skins;
    }

    [CreateAssetMenu(fileName = "SkinData", menuName = "Configs/Skin data")]
    public class SkinData : ScriptableObject
    {
        public int Id;
        public PlayerSettings Settings;
    }

    [CreateAssetMenu(fileName = "WorldSettings", menuName = "Configs/World settings", order = 4)]
    public class WorldProperties : AbstractConfig
    {
        public float FallingSpeed;
        public float GravitationForceAdjustment;
        public float UpSideDownForceAdjustment;
        public float MinFireRateToEnableCooldownPresenter;
        public float AmmoRefillPercentage;
    }

    /// <summary>
    /// A plain serializable class, so its values are stored inside the PlayerSkins asset rather
    /// than in an asset of their own.
    /// </summary>
    [System.Serializable]
    public class PlayerMovement
    {
        public string SkinName;
        public float RotationSpeed;
        public float HorizontalSpeedSmooth;
        public float MaxRotationSpeed;
        public float MinRotationSpeed;
        public float MaxVerticalSpeed;
        public float MaxHorizontalSpeed;
        public float LaunchStrength;
        public float HorizontalDrawbackStrength;
        public float VerticalDrawbackStrength;
        public float PerfectShootStrengthMultiplier;
        public float PerfectShootDeviation;
        public float FireRate;
        public int ClipSize;
    }
}
