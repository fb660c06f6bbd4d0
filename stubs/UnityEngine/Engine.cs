// Stand-in for the Unity engine: Time, Debug, PlayerPrefs, the camera, sprites and renderers, sound, the 2D
// colliders and SceneManager, each kept per player by the Runtime that is current.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Runtime.Current.deltaTime;
        public static float time => Runtime.Current.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Runtime.Current.Log(message?.ToString());
        public static void LogWarningFormat(string format, params object[] args) => Runtime.Current.Log(string.Format(format, args));
    }

    /// <summary>Kept in memory, per player.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) => Runtime.Current.prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Runtime.Current.prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => Runtime.Current.prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Runtime.Current.prefs[key] = value;
    }

    public class Sprite : Object { }
    public class Material { public Color color = Color.white; }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>The sound device's stand-in: playing prints the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Runtime.Current.Log("sound " + clip?.name);
    }

    /// <summary>Orthographic, over a screen of pixelWidth × pixelHeight.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 10;
        public float pixelWidth = 1920, pixelHeight = 1080;

        /// <summary>
        /// Camera.main here takes the first object tagged MainCamera without checking that its
        /// Camera is enabled; Unity returns only an enabled camera with that tag.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            // The result keeps p.z as the world z and ignores the camera's rotation; Unity takes
            // p.z as the distance in front of the camera.
            return new Vector3(c.x + (p.x - pixelWidth / 2) * unit, c.y + (p.y - pixelHeight / 2) * unit, p.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal Vector2 center => transform.position + transform.rotation * Vector3.Scale(offset, transform.lossyScale);

        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D a && other is CircleCollider2D b)
                return Vector2.Distance(a.center, b.center) < a.worldRadius + b.worldRadius;
            if (this is BoxCollider2D && other is BoxCollider2D)
            {
                // Boxes are tested as axis-aligned here, ignoring their rotation, while Unity's
                // box colliders turn with their object.
                Vector2 d = center - other.center, e = ((BoxCollider2D)this).halfSize + ((BoxCollider2D)other).halfSize;
                return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
            }
            BoxCollider2D box = this as BoxCollider2D ?? (BoxCollider2D)other;
            CircleCollider2D circle = this as CircleCollider2D ?? (CircleCollider2D)other;
            Vector2 h = box.halfSize, c = circle.center - box.center;
            Vector2 nearest = new Vector2(Math.Clamp(c.x, -h.x, h.x), Math.Clamp(c.y, -h.y, h.y));
            return Vector2.Distance(c, nearest) < circle.worldRadius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 halfSize { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built before the next frame runs; what is not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadScene(string sceneName) => Runtime.Current.RequestLoad(sceneName);
    }
}
