using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CalsaLio.API;
using CalsaLio.Utils.PlayerPrefs;
using KittySlinger.Example;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KittySlinger.Tests
{
    /// <summary>
    /// Each case starts from a new scene as the start builds it: the engine cleared, the game's
    /// static events and HApi's emptied, PlayerPrefs in memory, a fixed seed.
    /// </summary>
    public abstract class SceneTest
    {
        protected GameScene Scene;

        protected SceneTest() { NewProcess(); }

        /// <summary>
        /// As a new start of the program: nothing left of the last scene.
        /// </summary>
        protected static void NewProcess(string prefsFile = null)
        {
            Engine.Clear();
            if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
            foreach (var type in typeof(GameplayController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsLiteral) continue;
                    var value = field.GetValue(null);
                    if (type.FullName.StartsWith("CalsaLio.API.HApi"))
                    {
                        if (value is IList list) list.Clear();
                        else if (value is IDictionary map) map.Clear();
                        else if (value is Queue<GameObject> queue) queue.Clear();
                        else if (!field.IsInitOnly) field.SetValue(null, null);
                    }
                    else value?.GetType().GetMethod("RemoveAllListeners")?.Invoke(value, null);
                }
            }
            UnityEngine.Random.InitState(7);
        }

        protected static string NewPrefsFile() => System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json");

        /// <summary>
        /// Builds the scene and runs its first frame; the tutorial counts as passed unless asked.
        /// </summary>
        protected void Launch(bool firstLaunch = false)
        {
            if (!firstLaunch) HPlayerPrefs.SetBool(GameplayController.TutorialPassedKey, true);
            Scene = GameScene.Build();
            Engine.RunFrame();
        }

        /// <summary>
        /// Launch, the kick-off tap, and the fire cooldown waited out.
        /// </summary>
        protected void StartRun(bool firstLaunch = false)
        {
            Launch(firstLaunch);
            Tap();
            Frames(12);
        }

        protected static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.RunFrame();
        }

        protected void Tap() { Hold(1); }

        protected void Hold(int frames)
        {
            Scene.Gameplay.OnTapDown();
            Input.PressMouseButton();
            Frames(frames);
            Scene.Gameplay.OnTouchUp();
        }

        /// <summary>
        /// Points the cat by the angle from upright, still and in mid-view, then taps.
        /// </summary>
        protected void ShootAt(float angle)
        {
            Aim(angle);
            Tap();
        }

        protected void Aim(float angle)
        {
            Scene.Body.transform.rotation = Quaternion.Euler(0, 0, angle);
            Scene.Body.transform.position = new Vector3(0, Scene.Camera.transform.position.y, 0);
            Scene.Body.Velocity = Vector2.zero;
            Scene.Body.AngularVelocity = 0;
        }

        protected int Count(UnityEvent gameEvent, Action act)
        {
            int count = 0;
            UnityAction listener = () => count++;
            gameEvent.AddListener(listener);
            act();
            gameEvent.RemoveListener(listener);
            return count;
        }

        protected void SetClip(int rounds) { Scene.Player.Set("_currentClipSize", rounds); }

        protected int ShownAmmo() => Scene.FullAmmoSlots;

        protected bool AmmoPanelShown => Scene.AmmoPanelShown;

        protected static Bullet[] Bullets() =>
            GameObject.FindGameObjectsWithTag("Untagged").Select(o => o.GetComponent<Bullet>()).Where(b => b != null).ToArray();

        protected static IEnumerable<GameObject> Named(string name) =>
            GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == name);

        /// <summary>
        /// Clips of the sound sources now playing.
        /// </summary>
        protected static string[] PlayingClips() => GameObject.FindGameObjectsWithTag("Untagged")
            .Select(o => o.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying).Select(s => s.clip?.name).ToArray();

        /// <summary>
        /// Puts a copy of the prefab that the field holds on the cat.
        /// </summary>
        protected GameObject DropOnCat(object holder, string prefabField, Vector3 offset = default)
        {
            var prefab = (GameObject)holder.Get(prefabField);
            return UnityEngine.Object.Instantiate(prefab, Scene.Body.transform.position + offset, Quaternion.identity, Scene.Environment);
        }

        protected ObstacleSpawner Spawner => Scene.Camera.GetComponent<ObstacleSpawner>();
    }
}
