/*
 * Darkens the screen edges by blending Vignette intensity to 1 and smoothness to 0.3 on
 * activation, and both back to 0 on deactivation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class DarkVolumeScreenEffect : BaseVolumeScreenEffect
{
    public override EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.Dark;
    }

    protected override void _Run(bool isActive)
    {
        volumComponents = AddVolume<Vignette>();
        volumComponents.ForEach(o => { PlayAnim(isActive); });
    }

    /// <summary>
    /// Index 0 is intensity and index 1 is smoothness, the same order GetCurrentValue reads and
    /// SetCurrentValue writes.
    /// </summary>
    public override List<float> GetTargetValue(bool isActive)
    {
        _cacheTargetValues.Clear();
        if (isActive)
        {
            _cacheTargetValues.Add(1f);
            _cacheTargetValues.Add(0.3f);
        }
        else
        {
            _cacheTargetValues.Add(0f);
            _cacheTargetValues.Add(0f);
        }

        return _cacheTargetValues;
    }

    public override List<float> GetCurrentValue()
    {
        _cacheCurrentValues.Clear();
        // With no Vignette found the list is empty and PlayAnim writes nothing.
        if (volumComponents.Count > 0)
        {
            _cacheCurrentValues.Add(volumComponents[0].intensity.value);
            _cacheCurrentValues.Add(volumComponents[0].smoothness.value);
        }

        return _cacheCurrentValues;
    }

    public override void SetCurrentValue(int index, float value)
    {
        for (int i = 0; i < volumComponents.Count; i++)
        {
            // The component is marked active on every write, the deactivating blend included, so
            // afterwards it stays enabled with zero values.
            volumComponents[i].active = true;
            if (index == 0)
            {
                volumComponents[i].intensity.value = value;
            }
            else if (index == 1)
            {
                volumComponents[i].smoothness.value = value;
            }
        }
    }

    //用于处理动画过渡
    private List<Vignette> volumComponents = new List<Vignette>();
}
