using System;

/// <summary>
/// The screen (post-processing volume) effects shown in a room, as flags: several can be on at
/// once (the script command "Dark|涟漪" gives Dark | Ripples). Default stands for every effect.
/// </summary>
[Flags]
public enum EVolumeEffectType
{
    None = 0,
    Dark = 1,
    ColorSplit = 1 << 1,
    Posterize = 1 << 2,
    Ripples = 1 << 3,
    SpeedLine = 1 << 4,
    DoubleVision = 1 << 5,
    HueShift3D = 1 << 6,
    Default = -1,
}
