/*
 * Blends post-processing volume settings over time between an off state and an on state. SetActive
 * increments a counter and calls the subclass's _Run, which gathers components with AddVolume and
 * starts PlayAnim. PlayAnim reads start values with GetCurrentValue and end values with
 * GetTargetValue, then writes each frame's blend with SetCurrentValue, matching values by index.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using MOD;

public class BaseVolumeScreenEffect
{
    public BattleRoom Room;
    /// <summary>
    /// Each SetActive call increments this counter, so a PlayAnim started earlier sees a different
    /// value and quits without writing its end values.
    /// </summary>
    protected int _cacheKey = 0;

    //是否打断动画，打断时直接到最终状态，不用重复每个帧计算
    public bool IsBreakAnim
    {
        get { return Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp; }
    }

    public void SetActive(bool isActive)
    {
        _cacheKey++;
        _Run(isActive);
    }

    protected virtual void _Run(bool isActive)
    {
    }

    public virtual EVolumeEffectType GetEffectType()
    {
        return EVolumeEffectType.None;
    }

    /// <summary>
    /// 获取所有volume特效组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<T> AddVolume<T>() where T : VolumeComponent
    {
        // Inactive children are included. Each profile yields its existing component, or a newly
        // added one with all overrides off, so the list has one entry per non-null volume.
        var volums = BattleHelper.WorldContent.MapRoot.GetComponentsInChildren<Volume>(true);
        List<T> ltVC = new List<T>();
        if (volums.Length == 0) return ltVC;
        for (int i = 0; i < volums.Length; i++)
        {
            if (volums[i] != null)
            {
                volums[i].profile.TryGet(out T volume);
                if (volume == null)
                {
                    ltVC.Add(volums[i].profile.Add<T>(false));
                }
                else
                {
                    ltVC.Add(volume);
                }
            }
        }

        return ltVC;
    }

    public virtual List<float> GetCurrentValue()
    {
        return new List<float>();
    }

    public virtual List<float> GetTargetValue(bool isActive)
    {
        return new List<float>();
    }

    public virtual void SetCurrentValue(int index, float value)
    {
    }

    public async void PlayAnim(bool isActive)
    {
        float timer = 0;
        var targetValues = GetTargetValue(isActive);
        var currentValues = GetCurrentValue();
        var key = _cacheKey;
        var duration = Duration;
        // When IsBreakAnim is true the loop is skipped and the end values are written at once. For
        // example, with Duration 2, timer 0.5, start 0 and target 20, the blend is 20 × 0.25 = 5.
        while (timer < duration && !IsBreakAnim)
        {
            if (key != _cacheKey)
            {
                return;
            }

            for (int i = 0; i < currentValues.Count; i++)
            {
                SetCurrentValue(i, Mathf.Lerp(currentValues[i], targetValues[i], timer / duration));
            }

            timer += Time.deltaTime;
            await new WaitForEndOfFrame();
        }

        if (key != _cacheKey)
        {
            return;
        }

        for (int i = 0; i < targetValues.Count; i++)
        {
            SetCurrentValue(i, targetValues[i]);
        }

        // Later runs on this instance skip the loop, because timer 0 is not below 0, so they jump
        // straight to the target unless Duration is set again.
        Duration = 0;
    }

    //持续时间
    public float Duration = 2;
    /// <summary>
    /// Subclasses clear and return these same lists, so each call refills the list an earlier
    /// caller is still holding.
    /// </summary>
    protected List<float> _cacheTargetValues = new List<float>();
    protected List<float> _cacheCurrentValues = new List<float>();
}
