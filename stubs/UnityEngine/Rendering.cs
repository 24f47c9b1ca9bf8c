// Stand-in for Unity's renderers, materials, shaders, sprites and textures (plain stand-in, draws nothing):
// a renderer keeps what the code sets; a sprite knows its texture, rect and bounds (100 pixels per unit).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        private Sprite m_Sprite;
        private Vector2 m_Size;

        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; if (value != null) m_Size = value.bounds.size; }
        }

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        // The sprite's bounds scaled by the object's scale, around its position.
        public override Bounds bounds
        {
            get
            {
                if (m_Sprite == null) return base.bounds;
                Vector3 scale = transform.LossyScale();
                Bounds b = m_Sprite.bounds;
                Vector3 c = b.center, s = b.size;
                return new Bounds(transform.position + new Vector3(c.x * scale.x, c.y * scale.y, c.z * scale.z),
                    new Vector3(Mathf.Abs(s.x * scale.x), Mathf.Abs(s.y * scale.y), Mathf.Abs(s.z * scale.z)));
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public Color startColor { get; set; }
        public Color endColor { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public bool useWorldSpace { get; set; }
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { System.Array.Resize(ref m_Positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null for a shader name it does not know; here any name yields a new
        /// Shader.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }
        public void SetInt(string name, int value) { m_Ints[name] = value; }
        /// <summary>
        /// Always true here; Unity returns false when the pass cannot be used.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        private Color32[] m_Pixels;

        // A blank 100x100 texture (what Resources gives for art nobody registered).
        public Texture2D() : this(100, 100) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>
        /// The mip level is ignored, and a texture that was never set gives width times height
        /// default (all-zero) colors.
        /// </summary>
        public Color32[] GetPixels32(int miplevel = 0)
        {
            if (m_Pixels == null) m_Pixels = new Color32[width * height];
            return (Color32[])m_Pixels.Clone();
        }

        public void SetPixels32(Color32[] colors) { m_Pixels = (Color32[])colors.Clone(); }
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        private const float PixelsPerUnit = 100f;
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        // A blank sprite over a blank 100x100 texture (one unit square).
        public Sprite() : this(new Texture2D(), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f)) { }
        private Sprite(Texture2D texture, Rect rect, Vector2 pivot) { this.texture = texture; this.rect = rect; m_Pivot = pivot; }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public Bounds bounds
        {
            get
            {
                Vector2 size = new Vector2(rect.size.x / PixelsPerUnit, rect.size.y / PixelsPerUnit);
                return new Bounds(new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0), new Vector3(size.x, size.y, 0));
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture, rect, pivot); }
    }
}
