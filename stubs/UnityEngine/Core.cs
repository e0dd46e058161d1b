// Stand-in for Unity's services the game's scripts call: Time, Screen, Debug, Application,
// PlayerPrefs (kept in a file in the working directory), Resources (prefabs the Player registers,
// files beside the program), and the asset and audio types. AudioSource.Play makes no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

    /// <summary>
    /// Each service keeps its state in static fields. PlayerPrefs reads its file once on first use
    /// and rewrites every key on each set. Resources.LoadAll answers GameObject requests from
    /// prefabs registered through Engine, and other types from file names alone.
    /// </summary>
    public static class Time {
        public static float time { get; internal set; }
        /// <summary>
        /// Always 0.02 seconds, where Unity reports the measured length of each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Screen {
        /// <summary>
        /// Always 1280, where Unity gives the width of the actual window.
        /// </summary>
        public static int width { get { return 1280; } }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception) {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public static class Application {
        /// <summary>Asks the Player to end after the current frame.</summary>
        public static void Quit() {
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Keys live in PlayerPrefs.json in the working directory, written on every change.</summary>
    public static class PlayerPrefs {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, object> sValues;

        private static Dictionary<string, object> Values() {
            if (sValues == null) {
                sValues = new Dictionary<string, object>();
                if (File.Exists(FileName)) {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FileName))) {
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject()) {
                            sValues[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
                        }
                    }
                }
            }
            return sValues;
        }

        private static void Set(string key, object value) {
            Values()[key] = value;
            File.WriteAllText(FileName, JsonSerializer.Serialize(sValues, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value) {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "") {
            return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value) {
            Set(key, value);
        }
    }

    public static class Resources {
        private static readonly Dictionary<string, List<GameObject>> sPrefabs = new Dictionary<string, List<GameObject>>();

        internal static void Register(string folder, GameObject prefab) {
            if (!sPrefabs.TryGetValue(folder, out List<GameObject> list)) {
                sPrefabs[folder] = list = new List<GameObject>();
            }
            list.Add(prefab);
        }

        private static string Folder(string path) {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path.TrimEnd('/'));
        }

        /// <summary>Prefabs the Player registered, or one asset per file in Resources/path beside the program.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new() {
            if (typeof(T) == typeof(GameObject)) {
                return sPrefabs.TryGetValue(path.TrimEnd('/'), out List<GameObject> list) ? list.ConvertAll(go => (T)(Object)go).ToArray() : new T[0];
            }
            List<T> result = new List<T>();
            if (Directory.Exists(Folder(path))) {
                List<string> files = new List<string>(Directory.GetFiles(Folder(path)));
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files) {
                    // Each asset is a new, empty object with only its name taken from the file,
                    // where Unity would load the file's contents.
                    result.Add(new T { name = Path.GetFileNameWithoutExtension(file) });
                }
            }
            return result.ToArray();
        }

        /// <summary>The file at Resources/path (any extension) as an asset of that type, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance) {
            string dir = Path.GetDirectoryName(Folder(path));
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, file + ".*").Length == 0) {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = file;
            return asset;
        }
    }

    public class Sprite : Object {
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;

        public void Play() {
        }
    }

    public enum TextAnchor {
        MiddleCenter,
        UpperLeft
    }

    public enum FontStyle {
        Normal,
        Bold
    }
}
