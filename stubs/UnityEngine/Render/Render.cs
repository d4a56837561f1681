// Stand-in for the Unity engine's rendering: cameras, renderers, materials, shaders, textures, sprites, meshes, canvases; blank placeholders that hold their values, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        // The enabled camera tagged MainCamera, as in the engine; the scene's Main Camera is made on first look-up
        // when no object holds one (scenes are not written).
        public static Camera main
        {
            // enabled is not tested here; where no object is tagged MainCamera, Unity gives null,
            // but this makes a new camera.
            get
            {
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                var go = new GameObject("Main Camera");
                go.tag = "MainCamera";
                return go.AddComponent<Camera>();
            }
        }
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;
        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        // Perspective projections through the camera's transform and field of view onto the screen's size.
        float TanHalfFov { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float t = TanHalfFov;
            if (p.z == 0f || t == 0f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(p.x / (p.z * t * aspect) * 0.5f + 0.5f, p.y / (p.z * t) * 0.5f + 0.5f, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float t = TanHalfFov;
            var local = new Vector3((position.x - 0.5f) * 2f * position.z * t * aspect, (position.y - 0.5f) * 2f * position.z * t, position.z);
            return transform.TransformPoint(local);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = Mathf.Max(1, Screen.width), h = Mathf.Max(1, Screen.height);
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x / w, position.y / h, 1f));
            // The ray starts at the camera's position, where Unity starts it on the near clip
            // plane; it still runs through the point one unit ahead.
            return new Ray(transform.position, far - transform.position);
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public partial class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        Material[] m_Materials = new Material[] { new Material((Shader)null) };
        public Material material { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
        public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
        /// <summary>
        /// The same array as materials here, so changes through either show in both; in Unity,
        /// reading material or materials gives this renderer its own copies.
        /// </summary>
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public int sortingOrder { get; set; }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer
    {
        public Transform rootBone { get; set; }
        public Bounds localBounds { get; set; }
    }
    public partial class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool autodestruct { get; set; }
    }

    public partial class Shader : Object
    {
        // No shader sources: every name gives a blank shader of that name.
        public static Shader Find(string name) { return new Shader { name = name }; }
        public bool isSupported { get { return true; } }
    }

    public partial class Material : Object
    {
        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; mainTexture = source.mainTexture;
            foreach (var p in source.props) props[p.Key] = p.Value;
        }
        public Shader shader { get; set; }
        /// <summary>
        /// color and mainTexture are kept apart from the named properties, so SetColor("_Color", c)
        /// or SetTexture("_MainTex", t) leaves them unchanged; in Unity both reach the same
        /// property.
        /// </summary>
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        // Shader properties by name, as the material would hold them.
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        T Get<T>(string name) { object v; return props.TryGetValue(name, out v) && v is T t ? t : default(T); }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) ? Convert.ToSingle(v) : 0f; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST.offset"] = value; }
        public void SetTextureScale(string name, Vector2 value) { props[name + "_ST.scale"] = value; }
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public partial class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        // The image's bytes are kept as given; nothing is decoded.
        byte[] data;
        /// <summary>
        /// Any non-empty array counts as loaded and width and height stay unchanged; Unity decodes
        /// PNG or JPG, resizes the texture and gives false for bytes it cannot decode.
        /// </summary>
        public bool LoadImage(byte[] data) { this.data = data; return data != null && data.Length > 0; }
        public byte[] EncodeToPNG() { return data ?? new byte[0]; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public partial class RenderTexture : Texture { }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public partial class Light : Behaviour
    {
        public int cullingMask { get; set; } = -1;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
    }

    public partial class CanvasRenderer : Component
    {
        Texture m_Texture;
        public void SetTexture(Texture texture) { m_Texture = texture; }
    }

    public partial class Font : Object { }

    public sealed partial class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
