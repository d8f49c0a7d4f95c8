// Stand-in for SC Post Effects (SCPE volume effects): volume components that hold their parameters; nothing is rendered.
// A mode parameter whose choices nothing here names holds the choice as its index.
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SCPE
{
    public sealed class AmbientOcclusion2D : VolumeComponent { }
    public sealed class BlackBars : VolumeComponent
    {
        [Serializable] public sealed class DirectionParam : VolumeParameter<int> { }
        public DirectionParam mode = new DirectionParam();
    }
    public sealed class Blur : VolumeComponent
    {
        [Serializable] public sealed class BlurMethodParameter : VolumeParameter<int> { }
        public BlurMethodParameter mode = new BlurMethodParameter();
    }
    public sealed class Caustics : VolumeComponent { }
    public sealed class CloudShadows : VolumeComponent
    {
        public static bool isOrtho;
    }
    public sealed class ColorSplit : VolumeComponent
    {
        public enum SplitMode { Single, SingleHorizontal, Double, DoubleHorizontal, ScreenCenter }
        [Serializable] public sealed class SplitModeParam : VolumeParameter<SplitMode> { }
        public SplitModeParam mode = new SplitModeParam();
        public ClampedFloatParameter offset = new ClampedFloatParameter(0f, 0f, 1f);
    }
    public sealed class Colorize : VolumeComponent
    {
        [Serializable] public sealed class BlendModeParameter : VolumeParameter<int> { }
        public BlendModeParameter mode = new BlendModeParameter();
    }
    public sealed class Danger : VolumeComponent { }
    public sealed class Dithering : VolumeComponent { }
    public sealed class DoubleVision : VolumeComponent
    {
        [Serializable] public sealed class DoubleVisionMode : VolumeParameter<int> { }
        public DoubleVisionMode mode = new DoubleVisionMode();
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }
    public sealed class EdgeDetection : VolumeComponent
    {
        [Serializable] public sealed class EdgeDetectionMode : VolumeParameter<int> { }
        public EdgeDetectionMode mode = new EdgeDetectionMode();
        public Shader DepthNormalsShader;
    }
    public sealed class Fog : VolumeComponent
    {
        [Serializable] public sealed class FogModeParameter : VolumeParameter<int> { }
        public FogModeParameter fogMode = new FogModeParameter();
        [Serializable] public sealed class FogColorSourceParameter : VolumeParameter<int> { }
        public FogColorSourceParameter colorSource = new FogColorSourceParameter();
        public static Vector3 LightDirection;
    }
    public sealed class Gradient : VolumeComponent
    {
        [Serializable] public sealed class GradientModeParameter : VolumeParameter<int> { }
        public GradientModeParameter input = new GradientModeParameter();
        [Serializable] public sealed class BlendModeParameter : VolumeParameter<int> { }
        public BlendModeParameter mode = new BlendModeParameter();
    }
    public sealed class HueShift3D : VolumeComponent
    {
        [Serializable] public sealed class ColorSourceParameter : VolumeParameter<int> { }
        public ColorSourceParameter colorSource = new ColorSourceParameter();
        public static bool isOrtho;
        public Shader DepthNormalsShader;
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }
    public sealed class Kaleidoscope : VolumeComponent { }
    public sealed class Kuwahara : VolumeComponent
    {
        [Serializable] public sealed class KuwaharaModeParam : VolumeParameter<int> { }
        public KuwaharaModeParam mode = new KuwaharaModeParam();
    }
    public sealed class LUT : VolumeComponent
    {
        [Serializable] public sealed class ModeParam : VolumeParameter<int> { }
        public ModeParam mode = new ModeParam();
        public static bool Bypass;
    }
    public sealed class LensFlares : VolumeComponent { }
    public sealed class LightStreaks : VolumeComponent
    {
        [Serializable] public sealed class BlurMethodParameter : VolumeParameter<int> { }
        public BlurMethodParameter quality = new BlurMethodParameter();
    }
    public sealed class Mosaic : VolumeComponent
    {
        [Serializable] public sealed class MosaicModeParam : VolumeParameter<int> { }
        public MosaicModeParam mode = new MosaicModeParam();
    }
    public sealed class Overlay : VolumeComponent
    {
        [Serializable] public sealed class BlendModeParameter : VolumeParameter<int> { }
        public BlendModeParameter blendMode = new BlendModeParameter();
    }
    public sealed class Pixelize : VolumeComponent { }
    public sealed class Posterize : VolumeComponent
    {
        public ClampedIntParameter levels = new ClampedIntParameter(256, 2, 256);
    }
    public sealed class RadialBlur : VolumeComponent { }
    public sealed class Refraction : VolumeComponent { }
    public sealed class Ripples : VolumeComponent
    {
        [Serializable] public sealed class RipplesModeParam : VolumeParameter<int> { }
        public RipplesModeParam mode = new RipplesModeParam();
        public ClampedFloatParameter strength = new ClampedFloatParameter(0f, 0f, 10f);
    }
    public sealed class Scanlines : VolumeComponent { }
    public sealed class Sharpen : VolumeComponent
    {
        [Serializable] public sealed class MethodParam : VolumeParameter<int> { }
        public MethodParam mode = new MethodParam();
    }
    public sealed class Sketch : VolumeComponent
    {
        [Serializable] public sealed class SketchProjectionParameter : VolumeParameter<int> { }
        public SketchProjectionParameter projectionMode = new SketchProjectionParameter();
        [Serializable] public sealed class SketchModeParameter : VolumeParameter<int> { }
        public SketchModeParameter blendMode = new SketchModeParameter();
    }
    public sealed class SpeedLines : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }
    public sealed class Sunshafts : VolumeComponent
    {
        [Serializable] public sealed class SunShaftsSourceParameter : VolumeParameter<int> { }
        public SunShaftsSourceParameter blendMode = new SunShaftsSourceParameter();
        [Serializable] public sealed class SunShaftsResolutionParameter : VolumeParameter<int> { }
        public SunShaftsResolutionParameter resolution = new SunShaftsResolutionParameter();
        public static Vector3 sunPosition;
    }
    public sealed class TiltShift : VolumeComponent
    {
        [Serializable] public sealed class TiltShifMethodParameter : VolumeParameter<int> { }
        public TiltShifMethodParameter mode = new TiltShifMethodParameter();
        [Serializable] public sealed class TiltShiftQualityParameter : VolumeParameter<int> { }
        public TiltShiftQualityParameter quality = new TiltShiftQualityParameter();
        public static bool debug;
    }
    public sealed class Transition : VolumeComponent { }
    public sealed class TubeDistortion : VolumeComponent
    {
        [Serializable] public sealed class DistortionModeParam : VolumeParameter<int> { }
        public DistortionModeParam mode = new DistortionModeParam();
    }
}
