// Stand-in for the Unity engine (RectOffset, Light, Mesh*, LineRenderer, TextMesh, QualitySettings, Gizmos, ParticleSystem, terrain and other asset types): plain holders of what is set; nothing is drawn or simulated.
using System;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        /// <summary>
        /// The array itself is kept and returned, so edits to it change the mesh; Unity's getter
        /// returns a copy, as vertices does here.
        /// </summary>
        public Color[] colors { get; set; } = new Color[0];
        public int vertexCount => m_Vertices.Length;
        public int subMeshCount { get; set; } = 1;
        public Bounds bounds { get; set; }
        public void Clear() { m_Vertices = new Vector3[0]; colors = new Color[0]; bounds = default; }
        /// <summary>
        /// The indices are dropped, unlike Unity, which stores them for the submesh.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) { }
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = default; return; }
            Vector3 lo = m_Vertices[0], hi = lo;
            foreach (var v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
            bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }
    /// <summary>
    /// These are two separate holders; in Unity, reading mesh makes and assigns a copy of
    /// sharedMesh.
    /// </summary>
    public class MeshFilter : Component { public Mesh sharedMesh { get; set; } public Mesh mesh { get; set; } }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class TextMesh : Component { public string text { get; set; } }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    // Nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
    public class Light : Behaviour { }
    public class Flare : Object { }
    public class Skybox : Behaviour { }
    public class Texture3D : Texture { }
    public class Terrain : Behaviour { }
    public class TerrainData : Object { }
    public class TerrainLayer : Object { }
    public class TreePrototype { }
    public class DetailPrototype { }
    public struct TreeInstance { }
    public struct BoneWeight { }
    public struct HumanBone { }
    public struct HumanLimit { }
    public struct HumanDescription { }
    public struct SkeletonBone { }
    public struct LightBakingOutput { }
    public class ParticleSystemRenderer : Renderer { }
    public class ParticleSystemForceField : Behaviour { }

    public class ParticleSystem : Component
    {
        float m_RateOverTime = 10;
        public bool isPlaying { get; private set; }
        public EmissionModule emission => new EmissionModule(this);
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public struct Burst { }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct MinMaxGradient { }
        public struct MainModule { }
        // Like Unity's modules, a copy still reads and writes its particle system.
        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public MinMaxCurve rateOverTime { get => m_System.m_RateOverTime; set => m_System.m_RateOverTime = value.constant; }
        }
        public struct ShapeModule { }
        public struct CollisionModule { }
        public struct ColorBySpeedModule { }
        public struct ColorOverLifetimeModule { }
        public struct CustomDataModule { }
        public struct ExternalForcesModule { }
        public struct ForceOverLifetimeModule { }
        public struct InheritVelocityModule { }
        public struct LightsModule { }
        public struct LimitVelocityOverLifetimeModule { }
        public struct NoiseModule { }
        public struct RotationBySpeedModule { }
        public struct RotationOverLifetimeModule { }
        public struct SizeBySpeedModule { }
        public struct SizeOverLifetimeModule { }
        public struct SubEmittersModule { }
        public struct TextureSheetAnimationModule { }
        public struct TrailModule { }
        public struct TriggerModule { }
        public struct VelocityOverLifetimeModule { }
    }
}
