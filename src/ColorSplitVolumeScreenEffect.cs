/*
 * Blends a screen-centred colour split offset from 0 to 20 on activation, and back to 0 on
 * deactivation, for every ColorSplit in the map's volumes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

using SCPE;

public class ColorSplitVolumeScreenEffect : BaseVolumeScreenEffect
{
    public override EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.ColorSplit;
    }

    protected override void _Run(bool isActive)
    {
        volumComponents = AddVolume<ColorSplit>();
        volumComponents.ForEach(o => { PlayAnim(isActive); });
    }

    public override List<float> GetTargetValue(bool isActive)
    {
        _cacheTargetValues.Clear();
        if (isActive)
        {
            _cacheTargetValues.Add(20);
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
        // Only the first component's offset is read, and it serves as the start value for all of
        // them. With none found the list is empty and PlayAnim writes nothing.
        if (volumComponents.Count > 0)
        {
            _cacheCurrentValues.Add(volumComponents[0].offset.value);
        }

        return _cacheCurrentValues;
    }

    public override void SetCurrentValue(int index, float value)
    {
        for (int i = 0; i < volumComponents.Count; i++)
        {
            // Mode and offset overrides are switched on at every write, so components that
            // AddVolume created with overrides off take effect.
            volumComponents[i].mode.value = ColorSplit.SplitMode.ScreenCenter;
            volumComponents[i].mode.overrideState = true;
            volumComponents[i].offset.overrideState = true;
            if (index == 0)
            {
                volumComponents[i].offset.value = value;
            }
        }
    }

    //用于处理动画过渡
    private List<ColorSplit> volumComponents = new List<ColorSplit>();
}
