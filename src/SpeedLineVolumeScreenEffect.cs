/*
 * Blends speed line intensity to 0.5 on activation and back to 0 on deactivation, for every
 * SpeedLines component in the map's volumes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

using SCPE;

public class SpeedLineVolumeScreenEffect : BaseVolumeScreenEffect
{
    public override EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.SpeedLine;
    }

    protected override void _Run(bool isActive)
    {
        volumComponents = AddVolume<SpeedLines>();
        volumComponents.ForEach(o => { PlayAnim(isActive); });
    }

    public override List<float> GetTargetValue(bool isActive)
    {
        _cacheTargetValues.Clear();
        if (isActive)
        {
            _cacheTargetValues.Add(0.5f);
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
        // The first component's intensity starts the blend for all of them. With none found the
        // list stays empty and nothing is written.
        if (volumComponents.Count > 0)
        {
            _cacheCurrentValues.Add(volumComponents[0].intensity.value);
        }

        return _cacheCurrentValues;
    }

    public override void SetCurrentValue(int index, float value)
    {
        for (int i = 0; i < volumComponents.Count; i++)
        {
            // Forcing the override on lets components that AddVolume created with overrides off
            // take the new intensity.
            volumComponents[i].intensity.overrideState = true;
            if (index == 0)
            {
                volumComponents[i].intensity.value = value;
            }
        }
    }

    //用于处理动画过渡
    private List<SpeedLines> volumComponents = new List<SpeedLines>();
}
