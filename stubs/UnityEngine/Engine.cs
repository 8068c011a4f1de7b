// Stand-in for the Unity engine: time, input, log, application, player prefs, camera and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode { W, A, S, D, Space, Alpha1, Alpha2, Alpha3, Alpha4, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    }

    public static class Debug
    {
        // What the scripts logged, for the host to show.
        public static readonly List<string> logged = new List<string>();
        /// <summary>
        /// Messages are only collected in this list, unlike Unity, which writes them to the
        /// console.
        /// </summary>
        public static void Log(object message) => logged.Add(message?.ToString());
    }

    public static class Application
    {
        public static bool hasQuit { get; private set; }
        public static void Quit() => hasQuit = true;
    }

    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints => ints ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Ints[key] = value;
        public static void Save() => File.WriteAllLines(path, Ints.Select(p => p.Key + "=" + p.Value));
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.All<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// A source stays playing for good once started, unlike Unity, where isPlaying turns false
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
