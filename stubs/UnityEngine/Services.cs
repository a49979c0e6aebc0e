// Stand-in for the Unity engine: saved preferences, JSON, the log, the phone's input and screen,
// physics against sphere colliders, and the camera, material, canvas and audio components.
// Nothing is drawn or heard: art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Saved values, kept in a JSON file that the host names with Load.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
            {
                if (p.Value.ValueKind == JsonValueKind.String) values[p.Name] = p.Value.GetString();
                else if (p.Value.TryGetInt32(out int i)) values[p.Name] = i;
                else values[p.Name] = p.Value.GetSingle();
            }
        }

        /// <summary>Writes the values to the file; floats keep a decimal point.</summary>
        public static void Save()
        {
            if (path == null) return;
            using (FileStream file = File.Create(path))
            using (Utf8JsonWriter w = new Utf8JsonWriter(file, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> v in values)
                {
                    if (v.Value is string s) w.WriteString(v.Key, s);
                    else if (v.Value is int i) w.WriteNumber(v.Key, i);
                    else
                    {
                        string f = ((float)v.Value).ToString("R", CultureInfo.InvariantCulture);
                        w.WritePropertyName(v.Key);
                        w.WriteRawValue(f.Contains(".") || f.Contains("E") ? f : f + ".0");
                    }
                }
                w.WriteEndObject();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    /// <summary>JSON of an object's public fields, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also writes public properties, while Unity's JsonUtility writes only
        /// serializable fields.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    /// <summary>The log goes to standard error, apart from what the host prints.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    /// <summary>The device; the host says which.</summary>
    public static class Application
    {
        /// <summary>
        /// Settable so the host can choose the device; Unity's Application.platform is read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>The phone's input: the host sets its tilt and touches; it has no keys or sticks.</summary>
    public static class Input
    {
        public static Vector3 acceleration { get; set; }
        public static readonly List<Touch> touches = new List<Touch>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Every axis reads 0 here; Unity returns the current value of the named input axis.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Interactable" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>Sweeps a sphere along direction; the nearest sphere collider hit within maxDistance.
        /// As in Unity, a collider the sphere starts inside is not hit.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            foreach (SphereCollider c in Colliders())
            {
                // Only localScale.x scales the collider's radius, while Unity uses the largest
                // axis of the collider's world scale.
                float r = radius + c.radius * c.transform.localScale.x;
                Vector3 oc = origin - c.transform.position;
                float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r, disc = b * b - cc;
                if (cc <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > maxDistance || (hitInfo.collider != null && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }

        static List<SphereCollider> Colliders()
        {
            List<SphereCollider> all = new List<SphereCollider>();
            foreach (GameObject go in SceneManager.All()) all.AddRange(go.GetComponents<SphereCollider>());
            return all;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null) return camera;
                }
                return null;
            }
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored and no pixels are kept, unlike Unity's Texture2D, which
        /// stores its size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class Renderer : Component
    {
        Material own;
        public Material sharedMaterial { get; set; }

        /// <summary>The renderer's own copy of its material, made on first read.</summary>
        public Material material { get { return own ?? (own = new Material(sharedMaterial)); } }
    }

    public class MeshRenderer : Renderer { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class AudioClip : Object { }

    /// <summary>The speaker: a clip played is only logged.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
