// Stand-in for the Unity engine: renderers, materials, textures, fonts. Nothing is drawn; what is set is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        List<Material> m_Materials = new List<Material>(); // not readonly: Instantiate copies it, as Unity copies the materials

        public bool enabled { get; set; } = true;

        // A renderer shows one blank material until the code sets others.
        List<Material> Mats { get { if (m_Materials.Count == 0) m_Materials.Add(new Material { name = "Default-Material" }); return m_Materials; } }

        public Material material { get => Mats[0]; set => Mats[0] = value; }
        public Material sharedMaterial { get => Mats[0]; set => Mats[0] = value; }
        public Material[] materials { get => Mats.ToArray(); set { m_Materials.Clear(); m_Materials.AddRange(value); } }
        public Material[] sharedMaterials { get => materials; set => materials = value; }

        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class LineRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

        public Material() { }

        public int renderQueue { get; set; } = 2000;

        public Texture mainTexture { get => m_Textures.TryGetValue("_MainTex", out var t) ? t : null; set => m_Textures["_MainTex"] = value; }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        public Vector2 GetTextureOffset(string name) => m_Offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
        public void SetTextureOffset(string name, Vector2 offset) => m_Offsets[name] = offset;
        public Vector2 GetTextureScale(string name) => m_Scales.TryGetValue(name, out var v) ? v : Vector2.one;
        public void SetTextureScale(string name, Vector2 scale) => m_Scales[name] = scale;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
        // a font's material always carries its glyph texture
        public Material material { get; set; } = new Material { mainTexture = new Texture2D(256, 256) };

        // nothing to rasterise here
        public void RequestCharactersInTexture(string characters) { }
    }
}
