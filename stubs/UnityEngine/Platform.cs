// Stand-in for the game engine's platform services: Input (touches set by the host), Screen,
// Application, Debug, the splash screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<Touch> s_touches = new List<Touch>();

        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return s_touches.Count; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }

        /// <summary>The host's part: the fingers now on the screen; a new finger begins, a kept one stays.</summary>
        public static void SetTouches(params Vector2[] positions)
        {
            for (int i = 0; i < positions.Length; i++) {
                bool kept = i < s_touches.Count;
                // A new finger begins and a kept one is Stationary even if it moved, and a lifted
                // finger is dropped at once, unlike Unity, which reports Moved and Ended phases.
                var touch = new Touch { position = positions[i], phase = kept ? TouchPhase.Stationary : TouchPhase.Began };
                if (kept) s_touches[i] = touch; else s_touches.Add(touch);
            }
            s_touches.RemoveRange(positions.Length, s_touches.Count - positions.Length);
        }

        internal static void NextFrame()
        {
            for (int i = 0; i < s_touches.Count; i++) {
                Touch touch = s_touches[i];
                touch.phase = TouchPhase.Stationary;
                s_touches[i] = touch;
            }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are settable here, with fixed defaults, unlike Unity, where they are
        /// read-only and come from the display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Spanish, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>PERSISTENT_DATA_PATH when set, else a folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZombieProject");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
                case "zh": return SystemLanguage.Chinese;
                case "en": return SystemLanguage.English;
                case "fr": return SystemLanguage.French;
                case "de": return SystemLanguage.German;
                case "ja": return SystemLanguage.Japanese;
                case "ko": return SystemLanguage.Korean;
                case "es": return SystemLanguage.Spanish;
                default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:0.00}] {1}", Time.time, message));
        }
    }
}

namespace UnityEngine.Rendering
{
    public static class SplashScreen
    {
        /// <summary>The splash screen shows for the first second of game time.</summary>
        public static bool isFinished { get { return Time.time >= 1f; } }
    }
}
