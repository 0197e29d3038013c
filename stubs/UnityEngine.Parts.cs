// Stand-in for the rest of the Unity engine that the game's scripts and the example host call: vectors,
// camera and screen, touch input, 2D raycasts against box colliders, sprites, text and sound assets,
// sound output (printed), PlayerPrefs kept in a file, and the player's Application and Debug calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Screen
    {
        public static int width, height;
    }

    /// <summary>
    /// An orthographic camera at the origin.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 pixel) =>
            new Vector3((pixel.x - Screen.width / 2f) * UnitsPerPixel, (pixel.y - Screen.height / 2f) * UnitsPerPixel, pixel.z);
        public Vector3 WorldToScreenPoint(Vector3 point) =>
            new Vector3(point.x / UnitsPerPixel + Screen.width / 2f, point.y / UnitsPerPixel + Screen.height / 2f, point.z);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool pressed, down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public class Sprite : Object
    {
        public Sprite(Rect rect) { this.rect = rect; }
        public Rect rect { get; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class BoxCollider2D : Component { }

    public struct RaycastHit2D
    {
        public Transform transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The topmost box holding the point; a box is its sprite at 100 pixels a unit, scaled.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            SpriteRenderer top = Object.FindObjectsOfType<BoxCollider2D>().Select(c => c.GetComponent<SpriteRenderer>())
                .Where(r => Math.Abs(origin.x - r.transform.position.x) <= r.sprite.rect.width / 200 * r.transform.localScale.x
                         && Math.Abs(origin.y - r.transform.position.y) <= r.sprite.rect.height / 200 * r.transform.localScale.y)
                .OrderByDescending(r => r.sortingOrder).FirstOrDefault();
            return new RaycastHit2D { transform = top?.transform };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// The sound device's stand-in: it prints the clip it plays.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("(sound: " + clip.name + ")");
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public static class Application
    {
        public static int targetFrameRate;
        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("(open " + url + ")");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>
    /// Kept in memory, written to the file named by PLAYERPREFS_FILE (default playerprefs.txt in the
    /// working folder) by Save, and read from it at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        static string loadedPath;
        static Dictionary<string, int> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, int> Values
        {
            get
            {
                if (loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    values = File.Exists(loadedPath)
                        ? File.ReadAllLines(loadedPath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad and builds the scene that the host
        /// registered under this name.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}

// Imported by RMissing and never used: the namespaces only have to exist.
namespace DG.Tweening { }
namespace UnityEngine.SocialPlatforms { }
