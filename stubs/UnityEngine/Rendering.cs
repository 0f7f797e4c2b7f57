// Engine stand-in: Unity's rendering, kept and not drawn: renderers, materials (a real property store),
// shaders (the ones the host registers), textures, sprites, mesh filters, cameras (main camera by the
// MainCamera tag; viewport, screen and world conversions), lights, render and quality settings,
// Screen, Gizmos and GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        // Host side: the shaders the project has, by name.
        public static void Register(string name) { s_Shaders[name] = new Shader { name = name }; }

        internal static void Clear() { s_Shaders.Clear(); }

        // The project's shader of that name, else null.
        public static Shader Find(string name)
        {
            Shader shader;
            return s_Shaders.TryGetValue(name, out shader) ? shader : null;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }

        internal static string NameOf(int id)
        {
            foreach (var pair in s_Ids) if (pair.Value == id) return pair.Key;
            return "#" + id;
        }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        readonly HashSet<string> m_Keywords = new HashSet<string>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var pair in source.m_Properties) m_Properties[pair.Key] = pair.Value;
            m_Keywords.UnionWith(source.m_Keywords);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

        T Get<T>(string name, T fallback)
        {
            object v;
            return m_Properties.TryGetValue(name, out v) ? (T)v : fallback;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOf(nameID), value); }
        public float GetFloat(int nameID) { return GetFloat(Shader.NameOf(nameID)); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
        public void SetTextureOffset(string name, Vector2 value) { m_Properties[name + "_Offset"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_Scale", Vector2.one); }
        public void SetTextureScale(string name, Vector2 value) { m_Properties[name + "_Scale"] = value; }
        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool receiveShadows = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public Material sharedMaterial;
        [NonSerialized] Material m_OwnMaterial;

        // The renderer's own copy of its material, made on the first read after a material is set, as
        // in Unity; setting it sets the shared material.
        public Material material
        {
            get
            {
                if (sharedMaterial == null || sharedMaterial != m_OwnMaterial)
                {
                    // The copy keeps the shared material's name unchanged in this stub, unlike
                    // Unity, which appends " (Instance)" to the instanced material's name.
                    sharedMaterial = m_OwnMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial);
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// Bounds here are a box centred on the position and sized by the absolute lossy scale,
        /// unlike Unity, which gives the world bounding box of the rendered mesh or sprite.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }

        /// <summary>
        /// Visibility here only checks that the renderer is enabled and its object is active in the
        /// hierarchy; Unity's isVisible is true only while some camera renders the object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;

        /// <summary>
        /// Baking here copies the shared mesh's vertices, triangles and normals as they are, unlike
        /// Unity, which bakes the mesh in its current skinned pose.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
            mesh.Clear();
            if (sharedMesh == null) return;
            mesh.vertices = sharedMesh.vertices;
            mesh.triangles = sharedMesh.triangles;
            mesh.normals = sharedMesh.normals;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] Mesh m_OwnMesh;

        // The filter's own copy of its mesh, made on the first read after a mesh is set, as in Unity.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null || sharedMesh != m_OwnMesh) sharedMesh = m_OwnMesh = sharedMesh == null ? new Mesh() : Instantiate(sharedMesh);
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                // The first object tagged MainCamera is used whether or not its camera is enabled,
                // unlike Unity, which gives the first enabled camera with that tag.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Half the view's height and width at the given distance in front of the camera.
        Vector2 HalfSize(float depth)
        {
            float h = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector2 half = HalfSize(p.z);
            return transform.position + transform.rotation * new Vector3((p.x * 2f - 1f) * half.x, (p.y * 2f - 1f) * half.y, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 half = HalfSize(local.z);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public enum ShadowQuality { Disable = 0, HardOnly = 1, All = 2 }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public LightShadows shadows;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Material skybox { get; set; }
    }

    public static class QualitySettings
    {
        public static ShadowQuality shadows { get; set; }
        public static int vSyncCount { get; set; }
    }

    public static class DynamicGI
    {
        public static int updates { get; private set; }
        public static void UpdateEnvironment() { updates++; }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        static Screen() { width = 1920; height = 1080; }

        /// <summary>
        /// The new size applies at once in this stub; in Unity the resolution change takes effect
        /// only after the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Each draw call here does nothing and keeps nothing; Unity draws these shapes in the
        /// scene view.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    // The immediate-mode GUI: what the scripts' OnGUI showed in the last frame is kept in GUI.shown.
    public static class GUI
    {
        public static readonly List<string> shown = new List<string>();

        public static string TextArea(Rect position, string text)
        {
            shown.Add(text);
            return text;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) { Object.DestroyImmediate(obj); }
    }
}
