/*
 * Blends posterize levels from 256 down to 4 on activation and back to 256 on deactivation, for
 * every Posterize in the map's volumes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

using SCPE;

public class PosterizeVolumeScreenEffect : BaseVolumeScreenEffect
{
    public override EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.Posterize;
    }

    protected override void _Run(bool isActive)
    {
        volumComponents = AddVolume<Posterize>();
        volumComponents.ForEach(o => { PlayAnim(isActive); });
    }

    public override List<float> GetTargetValue(bool isActive)
    {
        _cacheTargetValues.Clear();
        if (isActive)
        {
            _cacheTargetValues.Add(4);
        }
        else
        {
            _cacheTargetValues.Add(256);
        }

        return _cacheTargetValues;
    }

    public override List<float> GetCurrentValue()
    {
        _cacheCurrentValues.Clear();
        if (volumComponents.Count > 0)
        {
            // The first component's level is the shared start value. With none found, nothing is
            // written.
            _cacheCurrentValues.Add(volumComponents[0].levels.value);
        }

        return _cacheCurrentValues;
    }

    public override void SetCurrentValue(int index, float value)
    {
        for (int i = 0; i < volumComponents.Count; i++)
        {
            volumComponents[i].levels.overrideState = true;
            if (index == 0)
            {
                // Levels are floored to whole numbers. Halfway from 256 to 4 the lerp gives 130,
                // and a quarter of the way gives 193.
                volumComponents[i].levels.value = Mathf.FloorToInt(value);
            }
        }
    }

    //用于处理动画过渡
    private List<Posterize> volumComponents = new List<Posterize>();
}
