// Stand-in for SC Post Effects (SCPE volume effects): volume components that hold their parameters; nothing is rendered.
using System;
using UnityEngine.Rendering;

namespace SCPE
{
    public sealed class SpeedLines : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class Ripples : VolumeComponent
    {
        public ClampedFloatParameter strength = new ClampedFloatParameter(0f, 0f, 10f);
    }

    public sealed class Posterize : VolumeComponent
    {
        public ClampedIntParameter levels = new ClampedIntParameter(256, 2, 256);
    }

    public sealed class DoubleVision : VolumeComponent
    {
        public enum Mode { FullScreen, Edges }
        [Serializable] public sealed class DoubleVisionMode : VolumeParameter<Mode> { }
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
        public DoubleVisionMode mode = new DoubleVisionMode();
    }

    public sealed class ColorSplit : VolumeComponent
    {
        public enum SplitMode { Single, SingleHorizontal, Double, DoubleHorizontal, ScreenCenter }
        [Serializable] public sealed class SplitModeParam : VolumeParameter<SplitMode> { }
        public SplitModeParam mode = new SplitModeParam();
        public ClampedFloatParameter offset = new ClampedFloatParameter(0f, 0f, 1f);
    }

    public sealed class HueShift3D : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
    }
}
