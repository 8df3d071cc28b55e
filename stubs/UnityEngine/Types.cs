// Stand-in of the plain Unity types the scripts call: maths, time, input, screen, application,
// PlayerPrefs, assets, sound, animation and physics. Nothing is rendered or played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            if (value < 0f) { return 0f; }
            if (value > 1f) { return 1f; }
            return value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.Now; } }
        /// <summary>
        /// A fixed sixtieth of a second, while Unity gives the measured duration of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static string keyDown;
        static bool mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }

        internal static void Set(string key, bool down, bool up, Vector3 position)
        {
            keyDown = key == null ? null : key.ToLowerInvariant();
            mouseDown = down;
            mouseUp = up;
            mousePosition = position;
        }

        public static bool GetKeyDown(string name) { return keyDown != null && keyDown == name.ToLowerInvariant(); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        /// <summary>
        /// True only in the frame the key went down, unlike Unity, which reports it for as long as
        /// the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
        /// <summary>
        /// Only the left button, 0, is tracked here, so any other button gives false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public enum ScreenOrientation { Portrait }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WebGLPlayer }

    public enum SystemLanguage { English, Japanese }

    public enum NetworkReachability { NotReachable }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        /// <summary>
        /// Fixed at English in this stub, while Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        /// <summary>
        /// Fixed at NotReachable, so every check finds no connection whatever the machine's
        /// network, unlike Unity.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static int targetFrameRate { get; set; }
        public static string persistentDataPath { get; internal set; }

        public static void OpenURL(string url)
        {
            // Only prints the address, while Unity opens it.
            Engine.Output.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitCalled = true;
            Engine.Output.WriteLine("Quit");
        }

        /// <summary>No renderer here: writes a blank white PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            int w = Screen.width, h = Screen.height;
            byte[] raw = new byte[(w + 1) * h];
            for (int i = 0; i < raw.Length; i++) { raw[i] = (byte)(i % (w + 1) == 0 ? 0 : 255); }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) { zs.Write(raw, 0, raw.Length); }
            using (FileStream f = File.Create(path))
            {
                f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                byte[] ihdr = new byte[13];
                BigEndian(ihdr, 0, w);
                BigEndian(ihdr, 4, h);
                ihdr[8] = 8;
                Chunk(f, "IHDR", ihdr);
                Chunk(f, "IDAT", z.ToArray());
                Chunk(f, "IEND", new byte[0]);
            }
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) { head[4 + i] = (byte)type[i]; }
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) { crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1)); }
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            s.Write(tail, 0, 4);
        }
    }

    /// <summary>Kept in a plain text file under persistentDataPath, one "type key value" line a key.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            dirty = false;
            if (!File.Exists(FilePath)) { return; }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) { continue; }
                values[p[1]] = p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)int.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }

        internal static void Flush()
        {
            if (dirty) { Save(); }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
        public static void SetFloat(string key, float value) { values[key] = value; dirty = true; }
        public static void DeleteAll() { values.Clear(); dirty = true; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
                lines.Add((kv.Value is float ? "f" : "i") + "\t" + kv.Key + "\t" + v);
            }
            File.WriteAllLines(FilePath, lines);
            dirty = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Output.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying is set and never cleared in this stub, while Unity clears it once the clip has
        /// finished.
        /// </summary>
        public void Play() { isPlaying = true; }
        /// <summary>
        /// An empty body: nothing is played or recorded, and volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last given to Play.</summary>
        public string State { get; private set; }
        public void Play(string stateName) { State = stateName; }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The ray starts at the screen point itself, with no projection through the camera as
        /// Unity does.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
    }

    public static class Physics
    {
        /// <summary>No colliders here: the ray hits nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
