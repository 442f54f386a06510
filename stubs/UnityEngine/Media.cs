// Stand-in for the game engine's media: sprites, UI images, animators, cameras, audio and the
// Resources folder. Nothing is drawn or heard: an animator remembers what it was told, a sound
// that plays prints its name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        readonly HashSet<string> m_triggers = new HashSet<string>();

        /// <summary>The state last played; stand-in only.</summary>
        public string playedState { get; private set; }
        /// <summary>Whether a trigger is set; stand-in only.</summary>
        public bool IsTriggerSet(string name) { return m_triggers.Contains(name); }

        public void Play(string stateName) { playedState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { playedState = stateName; }
        public void SetTrigger(string name) { m_triggers.Add(name); }
        public void ResetTrigger(string name) { m_triggers.Remove(name); }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get {
                foreach (Camera camera in FindObjectsOfType<Camera>()) {
                    if (camera.enabled && camera.tag == "MainCamera") return camera;
                }
                return null;
            }
        }

        /// <summary>Orthographic: the camera's view maps onto the whole screen, in pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3((d.x / halfWidth + 1f) * Screen.width / 2f, (d.y / halfHeight + 1f) * Screen.height / 2f, d.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
            if (clip == null) return;
            Debug.Log("sound " + clip.name + (loop ? " (loop)" : ""));
        }
    }

    public static class Resources
    {
        /// <summary>Audio clips only: Resources/&lt;path&gt;.wav beside the program; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (typeof(T) != typeof(AudioClip) || !File.Exists(file)) return null;
            byte[] wav = File.ReadAllBytes(file);
            int byteRate = BitConverter.ToInt32(wav, 28);
            var clip = new AudioClip { name = Path.GetFileName(path), length = (wav.Length - 44) / (float)byteRate };
            return clip as T;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
