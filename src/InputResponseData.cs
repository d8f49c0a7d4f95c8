/*
 * Groups the input bindings of one UI element and ties them to its panel. While enabled, the
 * component is registered with KeyboardEventManager. Run forwards PanelRoot and IsCommon to each
 * binding, but only while IsSelected. IsTriggerSuccess then reports whether any binding fired
 * since the last ResetInputDataState. Awake finds PanelRoot from the hierarchy, and when AddTip is
 * set the tips for the bindings' action ids follow the enabled state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

//用户输入响应行为数据
public class InputResponseData : MonoBehaviour
{
    public bool                    AddTip = true;      //添加提示
    public List<InputActionData>   ActionDatas = new List<InputActionData>();
    [LabelText("通用")]
    public bool                    IsCommon = false;

    public bool                    IsSelected;
    public bool                    IsNotBlock;

    public GameObject              PanelRoot;

    void Awake()
    {
        _FindPanel(transform);
    }

    //查找父级Panel
    private void _FindPanel(Transform transform)
    {
        // Walks up from the given transform, itself included, to the first object whose name
        // contains both "UI" and "Panel", such as "UIShopPanel". If none matches, PanelRoot keeps
        // its prior value.
        if (transform == null)
        {
            return;
        }

        if (transform.gameObject.name.Contains("UI") && transform.gameObject.name.Contains("Panel"))
        {
            PanelRoot = transform.gameObject;
        }
        else
        {
            _FindPanel(transform.parent);
        }
    }

    private void OnEnable()
    {
        if (MonoSingleton<KeyboardEventManager>.HasInstance)
            MonoSingleton<KeyboardEventManager>.Instance.AddResponseData(this);
        if (!AddTip) return;
        ActiveTip(true);
    }

    private void OnDisable()
    {
        if (MonoSingleton<KeyboardEventManager>.HasInstance)
            MonoSingleton<KeyboardEventManager>.Instance.RemoveResponseData(this);
        if (!AddTip) return;
        ActiveTip(false);
    }

    private void OnDestroy()
    {
        if (MonoSingleton<KeyboardEventManager>.HasInstance)
            MonoSingleton<KeyboardEventManager>.Instance.RemoveResponseData(this);
    }

    /// <summary>
    /// Shows tips only when the given object is this component's PanelRoot and hides them
    /// otherwise; common components ignore the call.
    /// </summary>
    public void ActiveTip(GameObject gameObject)
    {
        if (!IsCommon)
            ActiveTip(PanelRoot == gameObject);
    }

    public void ActiveTip(bool active)
    {
        if (!AddTip) return;
        List<int> ids = new List<int>();
        ActionDatas.ForEach(o =>
        {
            if (o != null)
            {
                ids.Add(o.ActionId);
            }
        });

        if (!active)
        {
            UIHelper.RemoveActionTip(ids);
        }
        else
        {
            UIHelper.AddActionTip(ids, false);
        }
    }

    public void Run()
    {
        if (IsSelected)
        {
            for (int index = 0; index < ActionDatas.Count; index++)
            {
                ActionDatas[index].Run(PanelRoot, IsCommon);
            }
        }
    }

    //输入判断
    public bool IsTriggerSuccess
    {
        get
        {
            // IsNotBlock forces false, whatever the bindings did.
            if (IsNotBlock)
                return false;
            for (int index = 0; index < ActionDatas.Count; index++)
            {
                if (ActionDatas[index].IsTriggered)
                    return true;
            }

            return false;
        }
    }

    //重置输入判断状态
    public void ResetInputDataState()
    {
        ActionDatas.ForEach(o => { o.SetState(false); });
    }

    /// <summary>
    /// 设置当前选定事件状态
    /// </summary>
    public void SetSelect(bool select)
    {
        IsSelected = select;
    }

    public void SetRootPanel(GameObject root)
    {
        PanelRoot = root;
    }
}
