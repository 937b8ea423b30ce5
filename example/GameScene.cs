using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using CalsaLio.Config;
using H.Games.Template.Tutorial;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace KittySlinger.Example
{
    /// <summary>
    /// The game's scene, built in code where Unity would load a scene file: every object wired as
    /// the fields expect, the config assets read from src/KittySlinger/Configs. Art and sound are
    /// blank placeholders.
    /// </summary>
    public sealed class GameScene
    {
        public const string BackgroundTag = "Background";
        public const string ObstacleTag = "Obstacle";

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

        public GameplayController Gameplay;
        public PlayerBehaviour Player;
        public PlayerPresenter Body;
        public PlayerGhost[] Ghosts;
        public Camera Camera;
        public AmmoPresenter Ammo;
        public ShootCooldownPresenter Cooldown;
        public NoAmmoGlowPresenter NoAmmoGlow;
        public Image Highlight;
        public TextMeshProUGUI Sentence;
        public DirectionalArrowPresenter[] Arrows;
        public TutorialBehaviour Tutorial;
        public Transform Environment;
        public Transform WorldCanvas;
        public AudioController Audio;
        public PlayerSkins Skins;
        public WorldProperties World;
        public ChunkPresetsHolder Chunks;
        public SkinData[] SkinData;
        public GameObject LetterPrefab;

        /// <summary>
        /// Full rounds on the ammo panel, counted whether or not the panel shows.
        /// </summary>
        public int FullAmmoSlots
        {
            get
            {
                var full = (Transform)Ammo.Get("_fullAmmoSet");
                return Enumerable.Range(0, full.childCount).Count(i => full.GetChild(i).localScale.x > 0.999f);
            }
        }

        public bool AmmoPanelShown => ((Transform)Ammo.Get("_fullAmmoSet")).gameObject.activeSelf;

        public static string ConfigDirectory => Path.Combine(AppContext.BaseDirectory, "Configs");

        /// <summary>
        /// Reads a config file into the asset's public fields.
        /// </summary>
        public static void Populate(AbstractConfig asset, string fileName)
        {
            var json = File.ReadAllText(Path.Combine(ConfigDirectory, fileName));
            var values = JsonSerializer.Deserialize(json, asset.GetType(), JsonOptions);
            foreach (var field in asset.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                field.SetValue(asset, field.GetValue(values));
        }

        private static T Config<T>(string fileName) where T : AbstractConfig
        {
            var asset = ScriptableObject.CreateInstance<T>();
            Populate(asset, fileName);
            return asset;
        }

        private static GameObject Object(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        private static Sprite Art(string name, float width, float height) => Sprite.Create(name, new Vector2(width, height));

        private static AudioClip Sound(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        /// <summary>
        /// A collectable hanging in a chunk: a tagged trigger box.
        /// </summary>
        private static GameObject Collectable(string name, float size)
        {
            var go = Object(name);
            go.tag = ObstacleTag;
            go.AddComponent<SpriteRenderer>().sprite = Art(name, size, size);
            go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
            return go;
        }

        private static GameObject Particles(string name, float duration)
        {
            var go = Object(name);
            go.AddComponent<ParticleSystem>().duration = duration;
            go.AddComponent<DestroyAfterUsage>();
            return Engine.MakePrefab(go);
        }

        private static GameObject Bullet(string name, float speed, GameObject reboundParticles)
        {
            var go = Object(name);
            go.AddComponent<SpriteRenderer>().sprite = Art(name, 0.15f, 0.4f);
            go.AddComponent<Bullet>().Set("_speed", speed).Set("_maxLifeTime", 1.2f)
                .Set("_particles", reboundParticles).Set("_maxRebounds", 2);
            return Engine.MakePrefab(go);
        }

        /// <summary>
        /// A gun point, jetpack flames and trails, as the body and each ghost carry them.
        /// </summary>
        private static (Transform spawn, ParticleSystem flames, GameObject trails) Gear(Transform owner)
        {
            var spawn = Object("SpawnPoint", owner).transform;
            spawn.localPosition = new Vector3(0, -0.5f, 0);
            var flames = Object("JetpackFlames", owner).AddComponent<ParticleSystem>();
            flames.playOnAwake = false;
            flames.duration = float.MaxValue;
            var trails = Object("Trails", owner);
            trails.SetActive(false);
            return (spawn, flames, trails);
        }

        private static SoundData SoundData(SoundType type, PoolType pool, params AudioClip[] clips) =>
            new SoundData().Set("type", type).Set("poolType", pool).Set("clips", new List<AudioClip>(clips));

        public static GameScene Build()
        {
            var scene = new GameScene();
            Screen.SetResolution(1080, 1920, true);

            scene.World = Config<WorldProperties>("WorldSettings.json");
            scene.Skins = Config<PlayerSkins>("SkinsConfig.json");
            scene.Chunks = Config<ChunkPresetsHolder>("ChunkPresetsHolder.json");

            // Prefabs.
            var coinParticles = Particles("CoinCollectedParticles", 0.5f);
            var coinExplo = Particles("CoinExploParticles", 0.3f);
            var starParticles = Particles("ScoreIndicatorStarParticles", 0.6f);
            var reboundParticles = Particles("ReboundParticles", 0.3f);
            var gunFire = Particles("GunFireParticles", 0.2f);

            var coin = Collectable("Coin", 0.5f);
            coin.AddComponent<Coin>();
            coin.AddComponent<CandyColors>().Set("_colors", new[] { new Color(1, 0.4f, 0.6f), new Color(0.4f, 0.8f, 1), new Color(1, 0.9f, 0.3f) });
            coin.AddComponent<RotatorComponent>().Set("_rotationSpeed", 30f);
            Engine.MakePrefab(coin);
            var ammoRefill = Collectable("AmmoRefill", 0.6f);
            ammoRefill.AddComponent<AmmoRefill>();
            Engine.MakePrefab(ammoRefill);
            var jetpack = Collectable("Jetpack", 0.6f);
            jetpack.AddComponent<Jetpack>();
            Engine.MakePrefab(jetpack);
            scene.LetterPrefab = Engine.MakePrefab(Collectable("Letter", 0.6f));

            var bullet = Bullet("Bullet", 0.25f, reboundParticles);
            var heavyBullet = Bullet("HeavyBullet", 0.18f, reboundParticles);

            var indicator = Object("ScoreIndicator");
            indicator.AddComponent<BoxCollider2D>().size = new Vector2(8, 0.2f);
            var line = Object("Line", indicator.transform).AddComponent<SpriteRenderer>();
            line.sprite = Art("Line", 6, 0.05f);
            var indicatorHighlight = Object("Highlight", indicator.transform, typeof(RectTransform)).AddComponent<Image>();
            indicatorHighlight.transform.localScale = Vector3.zero;
            var indicatorText = Object("Text", indicator.transform, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
            indicator.AddComponent<ScoreIndicatorPresenter>().Set("_scoreLine", line).Set("_highlight", indicatorHighlight)
                .Set("_scoreText", indicatorText);
            Engine.MakePrefab(indicator);

            var emptySlot = Engine.MakePrefab(Object("EmptyAmmo", null, typeof(RectTransform), typeof(Image)));
            var fullSlot = Engine.MakePrefab(Object("FullAmmo", null, typeof(RectTransform), typeof(Image)));

            var background = Object("Background");
            background.tag = BackgroundTag;
            background.AddComponent<SpriteRenderer>().sprite = Art("Background", 6, 10);
            Engine.MakePrefab(background);

            // Skins.
            var shotSounds = new[] { Sound("Shot A", 0.2f), Sound("Shot B", 0.2f) };
            var heavyShotSounds = new[] { Sound("Heavy shot", 0.3f) };
            var reboundSounds = new[] { Sound("Rebound", 0.2f) };
            scene.SkinData = new[]
            {
                Skin(0, Art("Tabby", 1, 1), bullet, gunFire, new[] { Vector2.zero }, shotSounds, reboundSounds),
                Skin(1, Art("Tuxedo", 1, 1), heavyBullet, gunFire, new[] { new Vector2(-0.2f, 0), new Vector2(0.2f, 0) },
                    heavyShotSounds, reboundSounds, SpecialAbilities.SlowMotion)
            };

            // The camera, with what rides on it.
            var cameraObject = Object("Main Camera");
            cameraObject.tag = "MainCamera";
            cameraObject.transform.position = new Vector3(0, 0, -10);
            scene.Camera = cameraObject.AddComponent<Camera>();
            scene.Camera.orthographicSize = 5;
            var cameraController = cameraObject.AddComponent<CameraController>();
            cameraObject.AddComponent<CameraShake>().Set("_shakeAmount", 0.15f).Set("_decreaseFactor", 2f).Set("_duration", 1f);
            cameraObject.AddComponent<ParallaxEffect>().Set("_backgroundTheme", background).Set("_parallaxSpeed", 0.3f);
            var environment = Object("Environment");
            environment.AddComponent<EnvironmentController>();
            scene.Environment = environment.transform;
            cameraObject.AddComponent<ObstacleSpawner>().Set("_environment", environment.transform).Set("_minTopEdgeOffset", 15f)
                .Set("_tutorialJetpackCount", 3).Set("_ammo", ammoRefill).Set("_coin", coin).Set("_jetpack", jetpack);
            var wrapper = Object("ObstacleWrapper", cameraObject.transform);
            // Its top edge is the bottom of the view.
            wrapper.transform.localPosition = new Vector3(0, -8, 10);
            wrapper.AddComponent<BoxCollider2D>().size = new Vector2(20, 6);
            wrapper.AddComponent<ObstacleWrapper>();

            // The world singletons.
            Object("WorldUtils").AddComponent<WorldUtils>();
            Object("ChunkController").AddComponent<ChunkController>().ChunkPresets = scene.Chunks;
            var prefabs = Object("PrefabHolder").AddComponent<PrefabHolder>();
            prefabs.CoinCollectedParticles = coinParticles;
            prefabs.CoinExploParticles = coinExplo;
            prefabs.ScoreIndicatorStarParticles = starParticles;
            var worldCanvas = Object("WorldCanvas", null, typeof(RectTransform));
            worldCanvas.AddComponent<WorldSpaceCanvas>();
            scene.WorldCanvas = worldCanvas.transform;
            Object("ScoreIndicator").AddComponent<ScoreIndicator>().Set("_worldCanvas", worldCanvas.transform)
                .Set("_scoreIndicator", indicator).Set("_highScoreColor", new Color(1, 0.8f, 0.2f)).Set("_avgScoreColor", new Color(0.6f, 0.8f, 1));
            var music = new MusicData().Set("clips", new List<AudioClip> { Sound("Theme A", 95), Sound("Theme B", 110) })
                .Set("volume", 0.6f).Set("fadeTime", 1.5f);
            var menuMusic = new MusicData().Set("clips", new List<AudioClip> { Sound("Menu theme", 60) });
            scene.Audio = Object("AudioController").AddComponent<AudioController>().Set("gameplayMusicData", music).Set("menuMusicData", menuMusic)
                .Set("sounds", new List<SoundData>
                {
                    SoundData(SoundType.Shot, PoolType.Ordered, shotSounds),
                    SoundData(SoundType.BulletRebound, PoolType.Random, reboundSounds),
                    SoundData(SoundType.AmptyClip, PoolType.Random, Sound("Empty clip", 0.1f)),
                    SoundData(SoundType.AmmoRefill, PoolType.Random, Sound("Reload", 0.4f)),
                    SoundData(SoundType.CoinCollected, PoolType.Random, Sound("Coin A", 0.2f), Sound("Coin B", 0.2f), Sound("Coin C", 0.2f)),
                    SoundData(SoundType.ItemPickUp, PoolType.Random, Sound("Pick up", 0.2f)),
                    SoundData(SoundType.JetpackActivated, PoolType.Random, Sound("Jetpack", 1))
                });
            Object("TouchController").AddComponent<TouchController>();
            Object("ColorTransition").AddComponent<ColorTransitionEffect>().Set("_backgroundTag", BackgroundTag)
                .Set("_colorChangeIndicator", 20)
                .Set("_colors", new List<Color> { new Color(0.2f, 0.3f, 0.6f), new Color(0.4f, 0.2f, 0.5f), new Color(0.1f, 0.4f, 0.4f) });

            // The HUD.
            var canvas = Object("Canvas", null, typeof(RectTransform));
            var canvasRect = canvas.GetComponent<RectTransform>();
            canvasRect.sizeDelta = new Vector2(1080, 1920);
            var ammoObject = Object("Ammo", canvas.transform, typeof(RectTransform));
            scene.Ammo = ammoObject.AddComponent<AmmoPresenter>()
                .Set("_emptyAmmoSet", Object("EmptySet", ammoObject.transform, typeof(RectTransform)).transform)
                .Set("_fullAmmoSet", Object("FullSet", ammoObject.transform, typeof(RectTransform)).transform)
                .Set("_emptyAmmoPrefab", emptySlot).Set("_fullAmmoPrefab", fullSlot).Set("_blinkFrequency", 0.25f);
            var cooldown = Object("ShootCooldown", canvas.transform, typeof(RectTransform), typeof(Slider));
            scene.Cooldown = cooldown.AddComponent<ShootCooldownPresenter>();
            cooldown.SetActive(false);
            var glow = Object("NoAmmoGlow", canvas.transform, typeof(RectTransform));
            scene.NoAmmoGlow = glow.AddComponent<NoAmmoGlowPresenter>()
                .Set("_leftGlow", Object("LeftGlow", glow.transform, typeof(RectTransform)).AddComponent<Image>())
                .Set("_rightGlow", Object("RightGlow", glow.transform, typeof(RectTransform)).AddComponent<Image>())
                .Set("_appearTime", 0.1f).Set("_disappearTime", 0.2f);
            var highlight = Object("BackgroundHighlight", canvas.transform, typeof(RectTransform), typeof(Image));
            highlight.AddComponent<BackgroundEnlighter>().Set("_highlightDuration", 0.2f).Set("_finalAlphaValue", 0.5f);
            scene.Highlight = highlight.GetComponent<Image>();
            var sentence = Object("Sentence", canvas.transform, typeof(RectTransform));
            sentence.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 120);
            scene.Sentence = sentence.AddComponent<TextMeshProUGUI>();
            sentence.AddComponent<TextSlideInSlideOut>().Set("_parent", canvasRect)
                .Set("_sentences", new List<string> { "Purrfect!", "Meow-velous!", "Right on the nose!" });
            scene.Arrows = new[] { ArrowPresenter("LeftArrows", canvas.transform), ArrowPresenter("RightArrows", canvas.transform) };
            var hand = Object("TutorialHand", canvas.transform, typeof(RectTransform), typeof(Image));
            hand.AddComponent<Animation>().clip = new AnimationClip { name = "Tap", length = 1, wrapMode = WrapMode.Loop };
            scene.Tutorial = hand.AddComponent<TutorialBehaviour>()
                .Set("tutorialComponents", new List<MaskableGraphic> { hand.GetComponent<Image>() }).Set("fadeTime", 0.3f);

            // The player: the body and its two ghosts.
            var player = Object("Player");
            var body = Object("Body", player.transform);
            body.transform.position = new Vector3(0, -3, 0);
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<BoxCollider2D>().size = Vector2.one;
            body.AddComponent<SpriteRenderer>();
            var gear = Gear(body.transform);
            scene.Body = body.AddComponent<PlayerPresenter>().Set("_spawnPoint", gear.spawn).Set("_jetpackFlames", gear.flames)
                .Set("_trails", gear.trails);
            body.AddComponent<PlayerShootAnimation>().Set("_wideValue", 1.3f).Set("_widerTime", 0.05f)
                .Set("_endShootScale", new Vector3(0.85f, 1.15f, 1)).Set("_endShootTime", 0.05f).Set("_backToFormTime", 0.1f);
            scene.Ghosts = new[] { Ghost("GhostLeft", player.transform), Ghost("GhostRight", player.transform) };
            scene.Player = player.AddComponent<PlayerBehaviour>().Set("_playerPresenter", scene.Body).Set("_ammoPresenter", scene.Ammo)
                .Set("_shootCooldownPresenter", scene.Cooldown).Set("_world", scene.World).Set("_jetpackDuration", 1.5f)
                .Set("_shotsRequiredToPassTutorial", 3);
            player.AddComponent<PlayerSkinComponent>().Set("_skins", new List<SkinData>(scene.SkinData));
            cameraController.Set("_cameraTarget", body.transform).Set("_upwardSmoothTime", 0.3f).Set("_downwardSmoothTime", 1f);

            scene.Gameplay = Object("Gameplay").AddComponent<GameplayController>().Set("_playerBehaviour", scene.Player)
                .Set("_tutorial", scene.Tutorial).Set("leftArrow", scene.Arrows[0]).Set("rightArrow", scene.Arrows[1])
                .Set("directionalArrowTimeSpan", 0.3f).Set("_defaultSkin", scene.SkinData[0])
                .Set("_skins", new List<SkinData>(scene.SkinData)).Set("_skinMovements", scene.Skins);
            return scene;
        }

        private static SkinData Skin(int id, Sprite sprite, GameObject bullet, GameObject gunFire, Vector2[] beacons,
            AudioClip[] shotSounds, AudioClip[] reboundSounds, params SpecialAbilities[] abilities)
        {
            var settings = ScriptableObject.CreateInstance<PlayerSettings>();
            settings.BulletSpawnBeacon = beacons;
            settings.PlayerSprite = sprite;
            settings.Bullet = bullet;
            settings.RecoilParticles = new[] { gunFire };
            settings.BulletSounds = shotSounds;
            settings.BulletReboundSounds = reboundSounds;
            settings.SpecialAbilities = abilities;
            var skin = ScriptableObject.CreateInstance<SkinData>();
            skin.Id = id;
            skin.Settings = settings;
            return skin;
        }

        private static PlayerGhost Ghost(string name, Transform player)
        {
            var ghost = Object(name, player);
            ghost.AddComponent<SpriteRenderer>();
            ghost.AddComponent<BoxCollider2D>().size = Vector2.one;
            var gear = Gear(ghost.transform);
            return ghost.AddComponent<PlayerGhost>().Set("_spawnPoint", gear.spawn).Set("_jetpackFlames", gear.flames).Set("_trails", gear.trails);
        }

        private static DirectionalArrowPresenter ArrowPresenter(string name, Transform canvas)
        {
            var arrows = Object(name, canvas, typeof(RectTransform));
            var images = new List<Image>();
            for (int i = 0; i < 3; i++) images.Add(Object("Arrow" + i, arrows.transform, typeof(RectTransform)).AddComponent<Image>());
            return arrows.AddComponent<DirectionalArrowPresenter>().Set("arrows", images);
        }
    }
}
