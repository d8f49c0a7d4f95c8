// Stand-in for the Unity engine (UnityEngine.Rendering, .Universal, .PostProcessing): volumes, their components and parameters, 2D lights and camera data hold what is set; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }

    [Serializable]
    public class VolumeParameter<T>
    {
        public bool overrideState;
        public T value;
        public VolumeParameter(T value = default, bool overrideState = false) { this.value = value; this.overrideState = overrideState; }
        public void Override(T x) { overrideState = true; value = x; }
    }

    [Serializable] public class BoolParameter : VolumeParameter<bool> { public BoolParameter(bool value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class IntParameter : VolumeParameter<int> { public IntParameter(int value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class FloatParameter : VolumeParameter<float> { public FloatParameter(float value, bool overrideState = false) : base(value, overrideState) { } }
    [Serializable] public class ColorParameter : VolumeParameter<Color> { public ColorParameter(Color value, bool overrideState = false) : base(value, overrideState) { } }

    /// <summary>
    /// min and max are only stored: value is a plain field that any write can push outside them,
    /// whereas Unity's clamped parameters clamp every value set.
    /// </summary>
    [Serializable]
    public class ClampedIntParameter : IntParameter
    {
        public int min, max;
        public ClampedIntParameter(int value, int min, int max, bool overrideState = false) : base(value, overrideState) { this.min = min; this.max = max; }
    }

    /// <summary>
    /// As with the int version, value is not held within min and max here, unlike Unity.
    /// </summary>
    [Serializable]
    public class ClampedFloatParameter : FloatParameter
    {
        public float min, max;
        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState) { this.min = min; this.max = max; }
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
        public string displayName { get; protected set; } = "";
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (var c in components)
                if (c is T t) { component = t; return true; }
            component = null;
            return false;
        }

        /// <summary>
        /// overrides is ignored, so the new component's parameters keep their own override flags;
        /// in Unity, true marks every parameter of the added component as overridden.
        /// </summary>
        public T Add<T>(bool overrides = false) where T : VolumeComponent
        {
            if (TryGet(out T _)) throw new InvalidOperationException("Component already exists in the volume");
            var c = CreateInstance<T>();
            components.Add(c);
            return c;
        }
    }

    public class Volume : MonoBehaviour
    {
        VolumeProfile m_Profile;
        public VolumeProfile profile { get => m_Profile ??= ScriptableObject.CreateInstance<VolumeProfile>(); set => m_Profile = value; }
    }
}

namespace UnityEngine.Rendering.Universal
{
    /// <summary>
    /// These components carry no parameters here, while URP's expose their settings as volume
    /// parameters that code can read and override.
    /// </summary>
    public class Bloom : VolumeComponent { }
    public class ChannelMixer : VolumeComponent { }
    public class ChromaticAberration : VolumeComponent { }
    public class ColorAdjustments : VolumeComponent { }
    public class ColorCurves : VolumeComponent { }
    public class ColorLookup : VolumeComponent { }
    public class DepthOfField : VolumeComponent { }
    public class FilmGrain : VolumeComponent { }
    public class LensDistortion : VolumeComponent { }
    public class LiftGammaGain : VolumeComponent { }
    public class MotionBlur : VolumeComponent { }
    public class PaniniProjection : VolumeComponent { }
    public class ShadowsMidtonesHighlights : VolumeComponent { }
    public class SplitToning : VolumeComponent { }
    public class Tonemapping : VolumeComponent { }
    public class WhiteBalance : VolumeComponent { }

    public class Vignette : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0, 0, 1);
        public ClampedFloatParameter smoothness = new ClampedFloatParameter(0.2f, 0.01f, 1);
    }

    public static class CameraExtensions
    {
        // The camera's URP data, added when it has none, as in URP.
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera) =>
            camera.GetComponent<UniversalAdditionalCameraData>() ?? camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
    }

    public class CompositeShadowCaster2D : MonoBehaviour { }

    public class UniversalAdditionalCameraData : MonoBehaviour
    {
        public bool renderPostProcessing { get; set; }
        public List<Camera> cameraStack { get; } = new List<Camera>();
        internal int m_RendererIndex = -1;
        public void SetRenderer(int index) => m_RendererIndex = index;
    }

    // Fields carry URP's serialized names: saves and callers reach them by name.
    public class Light2D : MonoBehaviour
    {
        public enum LightType { Parametric = 0, Freeform = 1, Sprite = 2, Point = 3, Global = 4 }
        public enum OverlapOperation { Additive = 0, AlphaBlend = 1 }
        public enum NormalMapQuality { Disabled = 2, Fast = 0, Accurate = 1 }

        [SerializeField] int m_ComponentVersion = 1;
        [SerializeField] LightType m_LightType = LightType.Point;
        [SerializeField] int m_BlendStyleIndex;
        [SerializeField] float m_FalloffIntensity = 0.5f;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] float m_Intensity = 1;
        [SerializeField] float m_LightVolumeIntensity = 1;
        [SerializeField] bool m_LightVolumeIntensityEnabled;
        [SerializeField] int[] m_ApplyToSortingLayers = new int[0];
        [SerializeField] Sprite m_LightCookieSprite;
        [SerializeField] Sprite m_DeprecatedPointLightCookieSprite;
        [SerializeField] int m_LightOrder;
        [SerializeField] OverlapOperation m_OverlapOperation;
        [SerializeField] float m_NormalMapDistance = 3;
        [SerializeField] NormalMapQuality m_NormalMapQuality = NormalMapQuality.Disabled;
        [SerializeField] bool m_UseNormalMap;
        [SerializeField] bool m_ShadowIntensityEnabled;
        [SerializeField] float m_ShadowIntensity = 0.75f;
        [SerializeField] bool m_ShadowVolumeIntensityEnabled;
        [SerializeField] float m_ShadowVolumeIntensity = 0.75f;
        [SerializeField] float m_PointLightInnerAngle = 360;
        [SerializeField] float m_PointLightOuterAngle = 360;
        [SerializeField] float m_PointLightInnerRadius;
        [SerializeField] float m_PointLightOuterRadius = 1;
        [SerializeField] int m_ShapeLightParametricSides = 5;
        [SerializeField] float m_ShapeLightParametricAngleOffset;
        [SerializeField] float m_ShapeLightParametricRadius = 1;
        [SerializeField] float m_ShapeLightFalloffSize = 0.5f;
        [SerializeField] Vector2 m_ShapeLightFalloffOffset;
        [SerializeField] Vector3[] m_ShapePath = { new Vector3(-0.5f, -0.5f), new Vector3(0.5f, -0.5f), new Vector3(0.5f, 0.5f), new Vector3(-0.5f, 0.5f) };
        Bounds m_LocalBounds;

        public LightType lightType { get => m_LightType; set => m_LightType = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public float intensity { get => m_Intensity; set => m_Intensity = value; }
        public int lightOrder { get => m_LightOrder; set => m_LightOrder = value; }
        public float falloffIntensity { get => m_FalloffIntensity; set => m_FalloffIntensity = value; }
        public float pointLightInnerAngle { get => m_PointLightInnerAngle; set => m_PointLightInnerAngle = value; }
        public float pointLightOuterAngle { get => m_PointLightOuterAngle; set => m_PointLightOuterAngle = value; }
        public float pointLightInnerRadius { get => m_PointLightInnerRadius; set => m_PointLightInnerRadius = value; }
        public float pointLightOuterRadius { get => m_PointLightOuterRadius; set => m_PointLightOuterRadius = value; }
        public Vector3[] shapePath => m_ShapePath;
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour { }
}
