// Stand-in for the rest of Unity's engine that the scripts call (UnityEngine's Time, Input, Application,
// PlayerPrefs, Camera and renderers, Material, Animator, ParticleSystem, Rigidbody, AudioListener;
// UnityEngine.SceneManagement; UnityEngine.UI's Button). What a player would see or hear is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Space, Escape }

    public enum FFTWindow { Hamming }

    public static class Time
    {
        public static float timeScale = 1;
        public static float unscaledDeltaTime => 1 / 60f;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    /// <summary>
    /// The host sets what is pressed; each press holds for one frame.
    /// </summary>
    public static class Input
    {
        public static bool mouseDown, mouseUp;
        public static KeyCode key;
        /// <summary>
        /// The name of the UI button pressed this frame.
        /// </summary>
        public static string button;

        public static bool GetKeyDown(KeyCode k) { return key == k; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void Clear() { mouseDown = mouseUp = false; key = KeyCode.None; button = null; }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host ends the program on it.
        /// </summary>
        public static bool quitting;

        public static void Quit() { quitting = true; Engine.Say("quit"); }
        public static void OpenURL(string url) { Engine.Say("open " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Vector2 mainTextureOffset;

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0; }
    }

    public class Renderer : Component
    {
        Material _material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        internal bool seen;

        public Material material => _material ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Sees a rectangle at its object: orthographic size 5, portrait 9:16.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 9 / 16f;

        internal static void See()
        {
            var cam = Engine.Active<Camera>().FirstOrDefault();
            if (cam == null) return;
            Vector2 c = cam.transform.position;
            float w = cam.orthographicSize * cam.aspect, h = cam.orthographicSize;
            foreach (var r in Engine.objects.SelectMany(o => o.components.OfType<Renderer>()).ToList())
            {
                if (!r.gameObject.activeInHierarchy)
                {
                    r.seen = false;
                    continue;
                }
                Vector2 p = r.transform.position, s = r.transform.lossyScale;
                bool visible = Math.Abs(p.x - c.x) < w + Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) < h + Math.Abs(s.y) / 2;
                if (visible) r.seen = true;
                else if (r.seen)
                {
                    r.seen = false;
                    Engine.SendAll(r.gameObject, "OnBecameInvisible");
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
    }

    public class ParticleSystem : Component
    {
        public float time;

        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
    }

    public static class AudioListener
    {
        /// <summary>
        /// What is playing now: silence unless a test sets it.
        /// </summary>
        public static float[] spectrum = new float[0];

        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples);
            Array.Copy(spectrum, samples, Math.Min(spectrum.Length, samples.Length));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.pending = sceneName; }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        /// <summary>
        /// The method that the scene wires to the button.
        /// </summary>
        public Action onClick;

        void Update()
        {
            if (Input.button == gameObject.name) onClick();
        }
    }
}
