// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, cameras and render
// textures as plain values, and the placeholder assets (audio clips, animator controllers). Nothing
// is drawn or played here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name)
        {
            lock (s_ids) { if (!s_ids.TryGetValue(name, out var id)) s_ids[name] = id = s_ids.Count + 1; return id; }
        }
    }

    /// <summary>Keeps the values set on it, by property name or id.</summary>
    public class Material : Object
    {
        readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var kv in source.m_values) m_values[kv.Key] = kv.Value; }
        internal Material() { }
        public Shader shader { get; set; }
        T Get<T>(int id, T d) { return m_values.TryGetValue(id, out var v) && v is T t ? t : d; }
        public void SetFloat(string name, float value) { m_values[Shader.PropertyToID(name)] = value; }
        public float GetFloat(string name) { return Get(Shader.PropertyToID(name), 0f); }
        public void SetVector(string name, Vector4 value) { m_values[Shader.PropertyToID(name)] = value; }
        public Vector4 GetVector(string name) { return Get(Shader.PropertyToID(name), Vector4.zero); }
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
        public void SetColor(int id, Color value) { m_values[id] = value; }
    }

    public class Renderer : Component
    {
        Material m_material;
        MaterialPropertyBlock m_block;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        /// <summary>The first read makes this renderer's own copy of the shared material, as Unity does.</summary>
        public Material material
        {
            get { if (m_material == null && sharedMaterial != null) m_material = new Material(sharedMaterial); return m_material; }
            set { m_material = value; sharedMaterial = value; }
        }
        public Material[] materials { get { return material != null ? new[] { material } : new Material[0]; } }
        public int sortingOrder { get; set; }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { m_block = properties; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        /// <summary>The sprite's world box: its size in pixels over pixelsPerUnit, scaled by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                var px = sprite != null ? sprite.rect.size / sprite.pixelsPerUnit : Vector2.zero;
                return new Bounds(transform.position, Vector3.Scale(new Vector3(px.x, px.y, 0), transform.lossyScale));
            }
        }
        public Color color { get; set; } = Color.white;
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
        public int depth { get; set; }
        public int antiAliasing { get; set; } = 1;
        public void DiscardContents(bool discardColor, bool discardDepth) { }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get { foreach (var c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c; return null; }
        }
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        /// <summary>Nothing is rasterised: the target texture keeps its pixels.</summary>
        public void Render() { }

        /// <summary>An orthographic camera looking down +z: world units to pixels around the screen centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float ppu = pixelHeight / (2f * orthographicSize);
            return new Vector3(local.x * ppu + pixelWidth / 2f, local.y * ppu + pixelHeight / 2f, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float ppu = pixelHeight / (2f * orthographicSize);
            var local = new Vector3((p.x - pixelWidth / 2f) / ppu, (p.y - pixelHeight / 2f) / ppu, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>Placeholder audio: a name and a length; there is no sound output.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
        public int samples { get { return (int)(length * frequency); } }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
        }
    }

    [Serializable]
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    /// <summary>Placeholder animation: its length, whether it loops, and its events.</summary>
    public sealed class AnimationClip : Object
    {
        public float length;
        public bool isLooping;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>Placeholder controller: its states are its clips, by name; the first is the default state.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }
}
