/*
 * Blends ripple strength to 3 on activation and to 0 on deactivation, for every Ripples component
 * in the map's volumes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

using SCPE;

public class RipplesVolumeScreenEffect : BaseVolumeScreenEffect
{
    public override EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.Ripples;
    }

    protected override void _Run(bool isActive)
    {
        volumComponents = AddVolume<Ripples>();
        volumComponents.ForEach(o => { PlayAnim(isActive); });
    }

    public override List<float> GetTargetValue(bool isActive)
    {
        _cacheTargetValues.Clear();
        if (isActive)
        {
            _cacheTargetValues.Add(3);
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
            _cacheCurrentValues.Add(volumComponents[0].strength.value);
        }

        return _cacheCurrentValues;
    }

    public override void SetCurrentValue(int index, float value)
    {
        for (int i = 0; i < volumComponents.Count; i++)
        {
            // The override is forced on so that components added by AddVolume with overrides off
            // take effect.
            volumComponents[i].strength.overrideState = true;
            if (index == 0)
            {
                // Strength is floored, so it moves in whole steps. A 0 to 3 blend at half time
                // gives 1.5, which is written as 1, and 3 appears only on the final write.
                volumComponents[i].strength.value = Mathf.FloorToInt(value);
            }
        }
    }

    //用于处理动画过渡
    private List<Ripples> volumComponents = new List<Ripples>();
}
