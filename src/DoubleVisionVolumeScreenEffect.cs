/*
 * Switches double vision on or off by moving intensity between 0 and 1 for every DoubleVision in
 * the map's volumes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

using SCPE;

public class DoubleVisionVolumeScreenEffect : BaseVolumeScreenEffect
{
    public override EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.DoubleVision;
    }

    protected override void _Run(bool isActive)
    {
        volumComponents = AddVolume<DoubleVision>();
        volumComponents.ForEach(o => { PlayAnim(isActive); });
    }

    public override List<float> GetTargetValue(bool isActive)
    {
        _cacheTargetValues.Clear();
        if (isActive)
        {
            _cacheTargetValues.Add(1f);
        }
        else
        {
            _cacheTargetValues.Add(0f);
        }

        return _cacheTargetValues;
    }

    public override List<float> GetCurrentValue()
    {
        _cacheCurrentValues.Clear();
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
            // The mode override is switched on as well, though its value is left as the component
            // holds it.
            volumComponents[i].intensity.overrideState = true;
            volumComponents[i].mode.overrideState = true;
            if (index == 0)
            {
                // Values are floored, so a 0 to 1 blend stays at 0 until PlayAnim's final write; a
                // lerp value of 0.9, for example, floors to 0. A 1 to 0 blend drops to 0 on the
                // first frame after timer 0.
                volumComponents[i].intensity.value = Mathf.FloorToInt(value);
            }
        }
    }

    //用于处理动画过渡
    private List<DoubleVision> volumComponents = new List<DoubleVision>();
}
