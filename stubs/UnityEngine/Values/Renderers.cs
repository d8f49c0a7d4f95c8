// Stand-in for the Unity engine (UnityEngine.Renderer, SpriteRenderer, SpriteMask, SortingLayer and sprite enums): hold what is set; nothing is drawn.
namespace UnityEngine
{
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }
    public enum SpriteTileMode { Continuous = 0, Adaptive = 1 }
    public enum SpriteSortPoint { Center = 0, Pivot = 1 }
    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1, VisibleOutsideMask = 2 }

    public class Renderer : Component
    {
        Material m_Shared, m_Instance;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        public int sortingLayerID { get; set; }
        /// <summary>
        /// The bounds are always a zero-size box at the transform position in this stub, unlike
        /// Unity, where they enclose what the renderer draws.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Material sharedMaterial { get => m_Shared; set { m_Shared = value; m_Instance = null; } }
        // As in Unity, the first read makes this renderer's own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_Instance == null && m_Shared != null) m_Shared = m_Instance = new Material(m_Shared);
                return m_Instance;
            }
            set => m_Shared = m_Instance = value;
        }
        /// <summary>
        /// Only one material is kept. Reading gives at most one element, and setting keeps only the
        /// first entry. Unity's renderers hold one material per submesh.
        /// </summary>
        public Material[] materials { get => material == null ? new Material[0] : new[] { material }; set => material = value != null && value.Length > 0 ? value[0] : null; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public SpriteTileMode tileMode { get; set; }
        public SpriteSortPoint spriteSortPoint { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
        public Vector2 size { get; set; }
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite { get; set; }
        public float alphaCutoff { get; set; } = 0.2f;
        public SpriteSortPoint spriteSortPoint { get; set; }
    }

    // The project's sorting layers: "Default" (id 0) and any name met since, in that order.
    public struct SortingLayer
    {
        static readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> { "Default" };
        public int id { get; private set; }
        public string name => IDToName(id);
        public int value => id;
        public static SortingLayer[] layers
        {
            get
            {
                lock (names)
                {
                    var r = new SortingLayer[names.Count];
                    for (int i = 0; i < r.Length; i++) r[i] = new SortingLayer { id = i };
                    return r;
                }
            }
        }
        public static int NameToID(string name)
        {
            lock (names)
            {
                int i = names.IndexOf(name ?? "Default");
                if (i < 0) { names.Add(name); i = names.Count - 1; }
                return i;
            }
        }
        public static string IDToName(int id) { lock (names) return id >= 0 && id < names.Count ? names[id] : "<unknown layer>"; }
    }
}
