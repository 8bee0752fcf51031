// Stand-in for the Unity engine (UnityEngine): camera, screen, touch input, 2D colliders, animator,
// sprites (blank placeholder art), application, player prefs, device info and screen capture.
// Only the members the game's scripts and the example host call; nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: the screen's height spans twice orthographicSize world units.
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x - Screen.width / 2f) * UnitsPerPixel,
            transform.position.y + (p.y - Screen.height / 2f) * UnitsPerPixel,
            transform.position.z + p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
            (p.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f,
            p.z - transform.position.z);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 2400;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static Vector2? tap;
        internal static string key;

        public static int touchCount => tap.HasValue ? 1 : 0;
        public static Vector3 mousePosition { get; internal set; }
        public static Touch GetTouch(int index) => new Touch { position = tap.Value };
        public static bool GetMouseButtonDown(int button) => button == 0 && tap.HasValue;
        public static bool GetKey(string name) => key == name;
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, new Vector3());
        internal virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.position, Vector3.one * (2f * radius));

        internal override bool OverlapPoint(Vector2 point)
        {
            float dx = point.x - transform.position.x, dy = point.y - transform.position.y;
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point, int layerMask) => Host.Scene()
            .SelectMany(g => g.GetComponents<Collider2D>())
            .FirstOrDefault(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.OverlapPoint(point));
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    public class Animator : Behaviour
    {
        public int stateHash;
        public float normalizedTime;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPathHash = stateHash };

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            stateHash = stateNameHash;
            this.normalizedTime = normalizedTime;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public static class Application
    {
        public static string identifier => "com.example.plant";

        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".plant-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.quit = true;
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    /// <summary>Kept as key=value lines in PlayerPrefs.txt in persistentDataPath; SetInt writes at once.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => !File.Exists(FilePath) ? new Dictionary<string, string>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void Save() { }
    }

    public static class SystemInfo
    {
        /// <summary>The environment variable DEVICE_MODEL stands in for the device.</summary>
        public static string deviceModel => Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "Stand-in device";
    }

    public static class ScreenCapture
    {
        // A blank 1x1 white PNG: nothing is rendered here.
        static readonly byte[] blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), blank);
    }
}
