// Stand-in for the Unity engine (RectOffset, Light, Mesh*, LineRenderer, TextMesh, Gizmos, ParticleSystem, terrain and other asset types): plain holders of what is set; nothing is drawn or simulated.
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
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    public class Mesh : Object { }
    public class MeshFilter : Component { public Mesh sharedMesh { get; set; } public Mesh mesh { get; set; } }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class TextMesh : Component { public string text { get; set; } }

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
        public struct Burst { }
        public struct MinMaxCurve { }
        public struct MinMaxGradient { }
        public struct MainModule { }
        public struct EmissionModule { }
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
