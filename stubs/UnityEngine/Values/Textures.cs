// Stand-in for the Unity engine (UnityEngine.Texture, Texture2D, RenderTexture, Graphics, Sprite, Material, Shader): plain holders of what is set; nothing is drawn or decoded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds textures, sprites, shaders and materials as plain in-memory values: pixels, bytes and
    /// material properties are stored as set, and nothing is drawn, decoded or sent to a GPU.
    /// </summary>
    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        byte[] encoded;
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height; format = textureFormat;
        }
        public Color[] GetPixels(int miplevel = 0) => (Color[])(pixels ??= new Color[width * height]).Clone();
        /// <summary>
        /// Setting pixels discards the loaded bytes, so EncodeToPNG afterwards gives an empty
        /// array, whereas Unity encodes the current pixels.
        /// </summary>
        public void SetPixels(Color[] colors, int miplevel = 0) { pixels = (Color[])colors.Clone(); encoded = null; }
        public Color32[] GetPixels32() => Array.ConvertAll(GetPixels(), c => (Color32)c);
        public void SetPixels32(Color32[] colors) => SetPixels(Array.ConvertAll(colors, c => (Color)c));
        // Bilinear sample at normalized coordinates, wrapping around (Unity's default repeat mode).
        public Color GetPixelBilinear(float u, float v)
        {
            if (width <= 0 || height <= 0) return default;
            var p = pixels ??= new Color[width * height];
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color At(int i, int j) => p[((j % height + height) % height) * width + (i % width + width) % width];
            return Color.Lerp(Color.Lerp(At(x0, y0), At(x0 + 1, y0), fx), Color.Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), fx), fy);
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        // There is no screen to read from: the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY) { }
        // Keeps the bytes as given; a PNG's size is read from its header.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            // The pixels are cleared rather than decoded, so GetPixels after loading gives
            // width×height default colors, where Unity decodes the image into them.
            encoded = (byte[])data.Clone(); pixels = null;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }
        // Hands back the bytes last loaded; a texture never loaded from bytes has none.
        public byte[] EncodeToPNG() => encoded != null ? (byte[])encoded.Clone() : Array.Empty<byte>();
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        /// <summary>
        /// Each call makes a new texture, where Unity hands out pooled ones.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { }
        public void Release() { }
    }

    public static class Graphics
    {
        // Nothing is drawn: the destination is left as it is.
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        // The sprite's size in world units: its rect over pixelsPerUnit.
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
        // No shaders are compiled: any name gives a shader object of that name.
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var kv in source.values) values[kv.Key] = kv.Value; }
        public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public void SetInt(string name, int value) => values[Shader.PropertyToID(name)] = (float)value;
        public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
        public void SetTextureOffset(string name, Vector2 value) => values[Shader.PropertyToID(name + "_ST_Offset")] = value;
    }
}
