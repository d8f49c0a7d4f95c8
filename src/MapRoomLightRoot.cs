/*
 * Switches the active light branch of a room and keeps a default global light in step with the
 * light-effect setting in UIGameSetPanel. Awake subscribes to the setting's change event and
 * applies the current value. OnDestroy unsubscribes. Both steps happen only if the panel instance
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapRoomLightRoot : MOD_MonoBehaviour
{
    /// <summary>
    /// 地图分支
    /// </summary>
    public List<ArtRoomBranchData> Branchs = new List<ArtRoomBranchData>();
    //临时通知绑定
    public UnityEngine.Rendering.Universal.Light2D DefaultLight;
    private void Awake()
    {
        if(PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.OnLightEffectChange += _FreshDefaultLight;
            _FreshDefaultLight(PrefabSingleton<UIGameSetPanel>.Instance.IsLightEffectOn);
        }
    }
    private void OnDestroy()
    {
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.OnLightEffectChange -= _FreshDefaultLight;
        }
    }
    /// <summary>
    /// 激活制定分支
    /// </summary>
    /// <param name="id"></param>
    public void ActiveBranch(int id)
    {
        if(Branchs.Count > 0)
        {
            GameObject tarObj = null;
            for (int i = 0; i < Branchs.Count; i++)
            {
                // An id may appear in several entries; the last one with a node wins. The continue
                // has no further effect.
                if (Branchs[i].UseBranchIds.Contains(id) && Branchs[i].Node != null)
                {
                    tarObj = Branchs[i].Node.gameObject;
                    continue;
                }
            }

            // If no entry lists the id, nothing is hidden, so the current branch stays visible.
            if (tarObj != null)
            {
                for (int i = 0; i < Branchs.Count; i++)
                {
                    if (Branchs[i].Node != null)
                    {
                        Branchs[i].Node.gameObject.SetActive(false);
                    }
                }

                tarObj.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 对开关节点光效做出响应
    /// </summary>
    /// <param name="enabled"></param>
    private void _FreshDefaultLight(bool enabled)
    {
        if(DefaultLight == null)
        {
            // When the light is not assigned, a direct child named DefaultGlobalLight is looked up
            // once and cached.
            var tempTrs = transform.Find("DefaultGlobalLight");
            DefaultLight = tempTrs ? tempTrs.GetComponent<UnityEngine.Rendering.Universal.Light2D>() : null;
        }

        if (DefaultLight != null)
        {
            // The default light is active only while the light effect is off.
            DefaultLight.gameObject.SetActive(!enabled);
        }
    }
}
