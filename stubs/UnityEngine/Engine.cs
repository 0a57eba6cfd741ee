// Stand-in for Unity's engine services that the scripts call: time, screen, input, camera, storage,
// assets, physics state, audio, animation, rendering and textures. What a player would see or hear
// is printed, one line an event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, unlike Unity, where Screen.width and Screen.height
        /// report the actual window or device size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout = SleepTimeout.NeverSleep;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        /// <summary>A folder under the user's local application data; tests may point it elsewhere.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "KidsGames");

        public static void Quit() => Loop.Print("quit");
    }

    public static class Debug
    {
        public static void Log(object message) => Loop.Print("log " + message);

        /// <summary>
        /// The context argument is ignored and the line prints just as Log does, whereas Unity logs
        /// it as an error and links it to the context object.
        /// </summary>
        public static void LogError(object message, Object context) => Loop.Print("log " + message);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition { get; internal set; }
    }

    /// <summary>World units are screen pixels.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>Keeps ints in a file under Application.persistentDataPath, written on SetInt.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => !File.Exists(FilePath) ? new Dictionary<string, int>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Reads Resources/ beside the program: an asset is named by its path there, without extension.</summary>
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path)), file = Path.GetFileName(path);
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == file).Select(Asset<T>).FirstOrDefault() : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Asset<T>).ToArray() : new T[0];
        }

        static T Asset<T>(string file) where T : Object
        {
            // An asset gets only a name, since the file's contents are never read: a clip has no
            // audio and a texture is a blank 1 by 1 image, unlike Unity, which loads the asset's
            // data.
            Object asset = typeof(T) == typeof(AudioClip) ? new AudioClip() : typeof(T) == typeof(Sprite) ? new Sprite() : new Texture2D(1, 1);
            asset.name = Path.GetRelativePath(Root, Path.ChangeExtension(file, null)).Replace('\\', '/');
            return (T)asset;
        }
    }

    public class Collider : Component { }

    public class Collider2D : Behaviour
    {
        public Bounds bounds => new Bounds(transform.position, this is BoxCollider2D box ? box.size : new Vector2());
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public enum ForceMode { Impulse }

    /// <summary>No simulation: it keeps velocities, mass 1.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;

        public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);

        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            Vector3 away = transform.position - position;
            if (away.magnitude <= radius) velocity += away.normalized * (force * (1 - away.magnitude / radius));
        }
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public struct JointMotor
    {
        public float targetVelocity, force;
        public bool freeSpin;
    }

    public class HingeJoint : Component
    {
        public JointMotor motor;
        public bool useMotor;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Loop.Print("sound " + clip.name);
        }

        public void Play() => PlayOneShot(clip);

        /// <summary>Sounds are only printed, so there is nothing left playing to stop.</summary>
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
            Loop.Print("anim " + name + ": " + stateName);
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public bool isPlaying;

        /// <summary>
        /// Play only sets isPlaying and nothing here clears it, whereas in Unity isPlaying turns
        /// false once the system has stopped and its particles are gone.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        string shown;
        public Color color = Color.white;

        public string text
        {
            get => shown;
            set { if (value != shown) Loop.Print("text " + name + ": " + value); shown = value; }
        }
    }

    public class Texture : Object { }

    /// <summary>Keeps its pixels, (0, 0) at the bottom left.</summary>
    public class Texture2D : Texture
    {
        readonly Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public int width { get; }
        public int height { get; }

        /// <summary>
        /// Coordinates outside the texture fail on the array index or read the wrong row here,
        /// whereas Unity clamps or repeats them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
        }

        public Color32[] GetPixels32() => (Color32[])pixels.Clone();

        public void SetPixels32(Color32[] colors) => colors.CopyTo(pixels, 0);

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color32 c = pixels[(height - 1 - i / width) * width + i % width];
                data[i * 4] = c.r; data[i * 4 + 1] = c.g; data[i * 4 + 2] = c.b; data[i * 4 + 3] = c.a;
            }
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    /// <summary>Stand-in for the Android device's Java objects: each remembers its class and arguments, and Call prints.</summary>
    public class AndroidJavaObject
    {
        readonly string description;

        public AndroidJavaObject(string className, params object[] args)
        {
            description = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";
        }

        public void Call(string methodName, params object[] args) => Loop.Print("android " + methodName + " " + string.Join(" ", args));

        public override string ToString() => description;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) : base(className) { this.className = className; }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);

        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(className + "." + methodName, args);
    }
}
