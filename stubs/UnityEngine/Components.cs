// Stand-in for the Unity engine: time, input, logging, application, settings storage, rendering and audio
// stand-ins, animator and particle systems. Nothing is drawn or heard; state is kept so a host can read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.Now; } }
        public static float deltaTime { get { return Engine.inFixed ? Engine.FixedStep : Engine.FrameTime * Engine.timeScale; } }
        public static float fixedDeltaTime { get { return Engine.FixedStep; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = Math.Max(0f, value); } }
    }

    public static class Input
    {
        static bool pressed, down;
        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition;
        /// <summary>Host: a press of the left button, seen by GetMouseButtonDown during the next frame.</summary>
        public static void PressMouse(Vector3 position) { mousePosition = position; pressed = true; }
        /// <summary>
        /// Only button 0 ever reports a press in this stub, unlike Unity, where 1 and 2 are the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        internal static void EndFrame() { down = pressed; pressed = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(Convert.ToString(message)); }
        public static void LogError(object message) { Write("Error: " + message); }
        static void Write(string line) { Engine.Logs.Add(line); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static int targetFrameRate = -1;
        /// <summary>Where PlayerPrefs keeps its file; a host may point it elsewhere.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
        /// <summary>The scene is replaced at the end of the current frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        internal static void Forget() { values = null; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static int GetInt(string key, int defaultValue) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], out v) ? v : defaultValue; }
        /// <summary>
        /// Values reach the file only through this call, unlike Unity, which also writes them when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static float fogDensity;
        public static Material skybox;
        internal static void Reset() { fog = false; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); fogDensity = 0.01f; skybox = null; }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { Engine.Drawn.Add((position, image)); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1f);

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            return v.z > nearClipPlane && v.z < farClipPlane && Math.Abs(v.y) <= v.z * tan && Math.Abs(v.x) <= v.z * tan * aspect;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material materialValue;
        public bool isVisible { get; private set; }
        public Material material { get { return materialValue ?? (materialValue = new Material { name = name + " (Instance)" }); } set { materialValue = value; } }

        // OnBecameVisible / OnBecameInvisible when the renderer enters or leaves the main camera's view
        internal static void UpdateVisibility()
        {
            Camera cam = Camera.main;
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                // This stub tests only the renderer's pivot against the main camera's view, unlike
                // Unity, which uses the renderer's bounds and any camera.
                bool seen = r.enabled && cam != null && cam.Sees(r.transform.position);
                if (seen == r.isVisible) continue;
                r.isVisible = seen;
                Engine.Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null, false, false);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, unlike Unity, where
        /// it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Keeps only its play state on game time: playing for its duration (or until stopped when
    /// looping), alive until its last particles' lifetime has passed.</summary>
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true, loop = true;
        public float duration = 5f, startLifetime = 5f, emissionRate = 10f;
        bool playing;
        float playTime, stopTime = float.NegativeInfinity;

        internal override void OnEngineAwake() { if (playOnAwake) Play(); }

        public bool isPlaying { get { return playing && (loop || Time.time < playTime + duration); } }
        public bool isStopped { get { return !isPlaying; } }

        public void Play()
        {
            if (isPlaying) return;
            playing = true;
            playTime = Time.time;
        }

        public void Stop()
        {
            if (!isPlaying) return;
            playing = false;
            stopTime = Time.time;
        }

        public void Clear() { stopTime = float.NegativeInfinity; }

        public bool IsAlive()
        {
            if (isPlaying) return true;
            float ended = playing ? playTime + duration : stopTime;
            return Time.time < ended + startLifetime;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The prefab kept in Resources/&lt;path&gt;.json beside the program, or null.</summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            Engine.creatingAsset = true;
            try { prefab = Prefab.Read(File.ReadAllText(file)); }
            finally { Engine.creatingAsset = false; }
            return prefabs[path] = prefab;
        }

        /// <summary>Art (sprites, textures, clips, materials) is a blank placeholder named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return (T)Load(path);
            // Any path gives a new blank object here, never null, unlike Unity, which returns null
            // when no asset is at the path.
            T art = (T)Activator.CreateInstance(typeof(T), true);
            art.name = path;
            return art;
        }

        public static void UnloadUnusedAssets() { prefabs.Clear(); }
    }
}
