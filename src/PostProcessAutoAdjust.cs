/*
 * Turns a post-processing Volume and a set of GameObjects on or off together, following the
 * settings panel's light-effect toggle. Awake subscribes to the panel's change event and applies
 * its current value, OnDestroy removes that handler, and Load swaps in a profile from ResPath.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class PostProcessAutoAdjust : MOD_MonoBehaviour
{
    public string ResPath;
    private Volume _postProcessVolume;
    private bool _subscribed;
    /// <summary>
    /// Gets the Volume on this object, adds one if it is absent, and caches it.
    /// </summary>
    public Volume PostProcessVolume
    {
        get
        {
            if (_postProcessVolume == null)
            {
                _postProcessVolume = gameObject.GetComponent<Volume>();
                if (_postProcessVolume == null)
                {
                    _postProcessVolume = gameObject.AddComponent<Volume>();
                }
            }
            return _postProcessVolume;
        }
    }

    public List<GameObject> Lists = new List<GameObject>();

    private void Awake()
    {
        // With a creator manager present and not in its Run state, Awake neither subscribes nor
        // applies the setting, so _subscribed stays false.
        if (MonoSingleton<CreatorProjectManager>.HasInstance &&
           MonoSingleton<CreatorProjectManager>.Instance.RuntimeState != CreatorProjectManager.ERuntimeState.Run)
            return;
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            var set = PrefabSingleton<UIGameSetPanel>.Instance;
            set.OnLightEffectChange += FreshLightSet;
            _subscribed = true;

            FreshLightSet(PrefabSingleton<UIGameSetPanel>.Instance.IsLightEffectOn);
        }
    }
    private void OnDestroy()
    {
        // Only unsubscribes when Awake actually subscribed.
        if (!_subscribed)
            return;
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            var set = PrefabSingleton<UIGameSetPanel>.Instance;
            set.OnLightEffectChange -= FreshLightSet;
        }
    }
    [Button("保存")]
    public void Save()
    {
    }

    [Button("读取")]
    public void Load()
    {
        // An empty ResPath leaves the current profile in place.
        if (!string.IsNullOrEmpty(ResPath))
        {
            PostProcessVolume.profile = (GameHelper.LoadRes<VolumeProfile>(ResPath));
        }
    }

    /// <summary>
    /// Sets every profile component's active flag, and every non-null entry of Lists, to the same
    /// value.
    /// </summary>
    public void FreshLightSet(bool isActive)
    {
        for (int i = 0; i < PostProcessVolume.profile.components.Count; i++)
        {
            PostProcessVolume.profile.components[i].active = isActive;
        }

        for (int i = 0; i < Lists.Count; i++)
        {
            if (Lists[i] != null)
                Lists[i].SetActive(isActive);
        }
    }
}
