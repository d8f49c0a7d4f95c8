/*
 * Blends 3D hue shift intensity to 0.3 on activation and back to 0 on deactivation, for every
 * HueShift3D in the map's volumes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

using SCPE;

public class HueShift3DVolumeScreenEffect : BaseVolumeScreenEffect
{
    public override EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.HueShift3D;
    }

    protected override void _Run(bool isActive)
    {
        volumComponents = AddVolume<HueShift3D>();
        volumComponents.ForEach(o => { PlayAnim(isActive); });
    }

    public override List<float> GetTargetValue(bool isActive)
    {
        _cacheTargetValues.Clear();
        if (isActive)
        {
            _cacheTargetValues.Add(0.3f);
        }
        else
        {
            _cacheTargetValues.Add(0);
        }

        return _cacheTargetValues;
    }

    public override List<float> GetCurrentValue()
    {
        _cacheCurrentValues.Clear();
        if (volumComponents.Count > 0)
        {
            // The first component's intensity is the start value for all of them. An empty list
            // means PlayAnim writes nothing per frame.
            _cacheCurrentValues.Add(volumComponents[0].intensity.value);
        }

        return _cacheCurrentValues;
    }

    public override void SetCurrentValue(int index, float value)
    {
        for (int i = 0; i < volumComponents.Count; i++)
        {
            // Forcing the override on lets components that AddVolume added with overrides off take
            // the new intensity.
            volumComponents[i].intensity.overrideState = true;
            if (index == 0)
            {
                volumComponents[i].intensity.value = value;
            }
        }
    }

    //用于处理动画过渡
    private List<HueShift3D> volumComponents = new List<HueShift3D>();
}
