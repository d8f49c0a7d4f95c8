/*
 * Shows one prefab at a time inside the panel's content node, keeping the shown UIFirstShowElement
 * so that its background music can be played on request. ShowPanel always closes the current
 * element first. ClosePanel recycles that element, clears Key and hides the content.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Rendering.Universal;

[ResourceConfig("UI/Prefabs/UIFirstPersonPanel/UIFirstPersonPanel", false)]
[AsyncLoadEnable(false)]
public class UIFirstPersonPanel : PrefabSingleton<UIFirstPersonPanel>
{
    #region 属性
    public string Key;
    public UIFirstShowElement CurrentShowElement;
    public bool IsOpen;

    #region 组件
    /// <summary>
    /// [子节点]Anim_Content
    /// <summary>
    public Animator Anim_Content;
    /// <summary>
    /// [子节点]Anim_Content/Trans_Content
    /// <summary>
    public Transform Trans_Content;
    #endregion
    #endregion
    #region 方法

    protected override void Awake()
    {
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Content = transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        base.Awake();
    }

    protected override void Initialize()
    {
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBgm()
    {
        if (CurrentShowElement != null && CurrentShowElement.BGM != null)
        {
            // Fades to the element's music over one second. Nothing happens when no element is
            // shown or it has no music.
            PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(CurrentShowElement.BGM, 1.0f);
        }
    }
    /// <summary>
    /// 展示UI
    /// </summary>
    /// <param name="res"></param>
    /// <returns></returns>
    public async Task ShowPanel(GameObject res)
    {
        // Closing first means any earlier element is recycled before the new one is created.
        await ClosePanel();
        if (res == null)
        {
            return;
        }
        // The new instance is used only if its root has a UIFirstShowElement. Otherwise the method
        // returns and the panel stays closed.
        CurrentShowElement = GameObject.Instantiate(res).GetComponent<UIFirstShowElement>();
        if (CurrentShowElement == null)
        {
            return;
        }
        // The element is placed under Trans_Content before the content is shown.
        GameHelper.RestTransform(CurrentShowElement.transform, Trans_Content);
        Anim_Content.gameObject.SetActive(true);
        IsOpen = true;
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <returns></returns>
    public async Task ClosePanel()
    {
        if (CurrentShowElement != null)
        {
            GameHelper.Recycle(CurrentShowElement.transform, false);
        }
        Key = "";
        CurrentShowElement = null;
        Anim_Content.gameObject.SetActive(false);
        IsOpen = false;
    }
    #endregion
}
