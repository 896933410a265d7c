// Stand-in for Unity's Time, Input, Screen, Camera, Application, Handheld, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = 0f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets the pointer; each frame turns it into down, held and up.
    public static class Input
    {
        static bool held, wasHeld, pointerHeld;
        static Vector3 pointer;

        public static Vector3 mousePosition { get; private set; }

        public static void SetPointer(Vector3 screenPosition, bool pressed)
        {
            pointer = screenPosition;
            pointerHeld = pressed;
        }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = pointerHeld;
            mousePosition = pointer;
        }

        internal static void Reset()
        {
            held = wasHeld = pointerHeld = false;
            pointer = mousePosition = Vector3.zero;
        }

        /// <summary>
        /// Only button 0 answers, from the single pointer the host sets; Unity reports every mouse
        /// button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }

        public static bool GetMouseButton(int button) { return button == 0 && held; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

        public static int touchCount { get { return held ? 1 : 0; } }

        /// <summary>
        /// Any index gives the one pointer touch, and a released pointer comes back as Ended even
        /// though touchCount is then 0; Unity throws for an index at or beyond touchCount.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            TouchPhase phase = !held ? TouchPhase.Ended : !wasHeld ? TouchPhase.Began : TouchPhase.Moved;
            return new Touch { fingerId = index, position = mousePosition, phase = phase };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1080 by 1920 and 320 dpi, where Unity reports the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 320f;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = World.Objects().FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// This maps as an orthographic camera looking along the z axis and ignores the camera's
        /// rotation; Unity applies the camera's full projection and rotation, perspective included.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float x = (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            return new Vector3(centre.x + x, centre.y + y, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float x = ((position.x - centre.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width;
            float y = ((position.y - centre.y) / (2f * orthographicSize) + 0.5f) * Screen.height;
            return new Vector3(x, y, position.z - centre.z);
        }
    }

    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        static string dataPath;

        // The player's folder for saved data (there, as on a device, once asked for); the host and tests may point it elsewhere.
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "HairSalon")).FullName; }
            set { dataPath = value; }
        }

        // The device's language, from the process culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && !culture.Parent.Equals(CultureInfo.InvariantCulture))
                    culture = culture.Parent;
                if (culture.Equals(CultureInfo.InvariantCulture))
                    return SystemLanguage.English;
                return Enum.TryParse(culture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { World.Print("[vibrate]"); }
    }

    // Kept in a file under Application.persistentDataPath; written on Save (the host saves on quit).
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            // A value stored as text is parsed here, so SetString with "5" followed by GetInt on
            // that key gives 5; Unity keeps the types apart and would return the default.
            return HasKey(key) && int.TryParse(Values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float value;
            return HasKey(key) && float.TryParse(Values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Line breaks become spaces so that each key stays on one line of the file; Unity stores
        /// the string as given.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value.Replace("\n", " "); }

        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Values[key] : defaultValue; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    // Hands out what the host registered under a path; LoadAll takes everything under a folder, in registration order.
    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        public static void Register(string path, Object asset) { assets.Add(new KeyValuePair<string, Object>(path, asset)); }

        internal static void Clear() { assets.Clear(); }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            return assets.Where(a => a.Key == path).Select(a => a.Value).OfType<T>().FirstOrDefault();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
        }

        /// <summary>
        /// Nothing is unloaded, and the operation is already done when it is returned.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
    }
}
