// The host's part of the stand-in engine: what the Unity player and its scenes would do. Nothing in
// src/ calls it; the example and the tests use it to build scenes, give input and run frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static readonly List<string> Logs = new List<string>();
        /// <summary>The build settings: a scene's index is its place here.</summary>
        public static readonly List<string> BuildScenes = new List<string>();
        internal static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

        /// <summary>Forgets the scene, assets, prefs, time and input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                foreach (Transform t in go.transform.Subtree()) { t.gameObject.destroyed = true; t.gameObject.components.ForEach(c => c.destroyed = true); }
            Engine.objects.Clear();
            Engine.destroyQueue.Clear();
            Engine.coroutines.Clear();
            Resources.assets.Clear();
            PlayerPrefs.values.Clear();
            Physics.Reset();
            Input.Reset();
            Exceptions.Clear();
            Logs.Clear();
            BuildScenes.Clear();
            SceneBuilders.Clear();
            Application.pendingLevel = null;
            Application.loadedLevelName = string.Empty;
            Engine.fixedAccumulator = 0;
            Time.time = 0; Time.frameCount = 0; Time.timeScale = 1; Time.deltaTime = 0;
            RenderSettings.skybox = null;
            Screen.width = 1024; Screen.height = 768;
            Random.InitState(1);
        }

        /// <summary>Registers the builder of a scene; its build index is the order of registration.</summary>
        public static void Scene(string name, Action build)
        {
            if (!BuildScenes.Contains(name)) BuildScenes.Add(name);
            SceneBuilders[name] = build;
        }

        /// <summary>Opens a scene at once, as the player does at start.</summary>
        public static void Load(string name)
        {
            Application.pendingLevel = name;
            Application.LoadNow();
        }

        /// <summary>Takes the object out of the scene as a prefab: never updated nor found, only copied.</summary>
        public static GameObject MakeAsset(GameObject go, string resourcesPath = null)
        {
            go.transform.parent = null;
            foreach (Transform t in go.transform.Subtree())
            {
                t.gameObject.isAsset = true;
                Engine.objects.Remove(t.gameObject);
            }
            go.activeFlag = true;
            if (resourcesPath != null) Resources.assets[resourcesPath] = go;
            return go;
        }

        /// <summary>Activates the objects together, as a scene load does, then runs Awake and OnEnable.</summary>
        public static void Activate(IEnumerable<GameObject> roots)
        {
            var all = roots.ToArray();
            Engine.ChangeActivation(all, () => { foreach (GameObject g in all) g.activeFlag = true; });
        }

        public static void Frame(float dt = 1f / 60f) => Engine.Frame(dt);

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += dt) Engine.Frame(dt);
        }

        public static void Key(KeyCode key, bool held)
        {
            if (held && Input.held.Add(key)) Input.pressed.Add(key);
            if (!held) Input.held.Remove(key);
        }

        public static void Mouse(Vector3 position, bool held)
        {
            Input.mousePosition = position;
            Input.mouseHeld = held;
        }

        public static void Touches(params Touch[] touches) => Input.touches = touches;

        public static void Axis(string name, float value) => Input.axes[name] = value;
    }
}
