// Stand-in for the Unity engine's other parts that the project calls (not the engine): nothing is
// rendered, sound and animation are only printed or kept, assets are files under Assets/ beside
// the build output.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEditor;

namespace UnityEngine {
    public class Camera: Behaviour {
    }

    public enum RenderMode {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
    }

    public class Canvas: Behaviour {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
    }

    public class ScriptableObject: Object {
    }

    public interface ISerializationCallbackReceiver {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField: Attribute {
    }

    public class PropertyAttribute: Attribute {
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args) {
            Log(string.Format(format, args));
        }

        public static void LogError(object message) {
            Log("Error: " + message);
        }

        public static void LogErrorFormat(string format, params object[] args) {
            LogError(string.Format(format, args));
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red {
            get { return new Color(1, 0, 0); }
        }

        public static Color white {
            get { return new Color(1, 1, 1); }
        }

        /// <summary>
        /// Prints the raw float values, such as RGBA(1, 0, 0, 1), unlike Unity, which formats each
        /// channel with three decimals, as RGBA(1.000, 0.000, 0.000, 1.000).
        /// </summary>
        public override string ToString() {
            return $"RGBA({r}, {g}, {b}, {a})";
        }
    }

    public class TextAsset: Object {
        public string text { get; }

        public TextAsset(string text) {
            this.text = text;
        }
    }

    public static class Resources {
        /// <summary>
        /// Loads Assets/Resources/PATH with whatever extension the file has.
        /// </summary>
        public static T Load<T>(string path) where T : Object {
            var dir = Path.Combine(AppContext.BaseDirectory, "Assets/Resources");
            // A path with no matching file throws here, as does a missing Resources folder, unlike
            // Unity, which returns null.
            var file = Directory.GetFiles(dir, path + ".*")[0];
            return AssetDatabase.LoadAssetAtPath<T>(Path.GetRelativePath(AppContext.BaseDirectory, file));
        }
    }

    public static class JsonUtility {
        /// <summary>
        /// Newtonsoft reads and writes public properties too, unlike Unity's JsonUtility, which
        /// handles only serializable fields.
        /// </summary>
        public static T FromJson<T>(string json) {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static object FromJson(string json, Type type) {
            return JsonConvert.DeserializeObject(json, type);
        }

        public static string ToJson(object obj) {
            return JsonConvert.SerializeObject(obj);
        }
    }

    /// <summary>
    /// Kept in a file beside the build output, written on every change.
    /// </summary>
    public static class PlayerPrefs {
        static readonly string _file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static readonly Dictionary<string, string> _prefs = File.Exists(_file)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_file))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") {
            return _prefs.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) {
            _prefs[key] = value;
            File.WriteAllText(_file, JsonConvert.SerializeObject(_prefs));
        }

        public static int GetInt(string key, int defaultValue = 0) {
            // A stored value that is not a whole number throws here, unlike Unity, which returns
            // the default for a key that does not hold an int.
            return int.Parse(GetString(key, defaultValue.ToString()));
        }

        public static void SetInt(string key, int value) {
            SetString(key, value.ToString());
        }
    }

    public class Sprite: Object {
    }

    public class AudioClip: Object {
    }

    public class AudioSource: Behaviour {
        public void PlayOneShot(AudioClip clip) {
            Debug.Log("play sound " + clip.name);
        }
    }

    public class Animator: Behaviour {
        public string state { get; private set; }

        public void Play(string stateName) {
            state = stateName;
        }
    }

    public class UnityEventBase {
    }

    public class UnityEvent: UnityEventBase {
        private Action _calls;

        public void AddListener(Action call) {
            _calls += call;
        }

        public void RemoveAllListeners() {
            _calls = null;
        }

        public void Invoke() {
            _calls?.Invoke();
        }
    }

    public class UnityEvent<T>: UnityEventBase {
        private Action<T> _calls;

        public void AddListener(Action<T> call) {
            _calls += call;
        }

        public void Invoke(T arg) {
            _calls?.Invoke(arg);
        }
    }
}
