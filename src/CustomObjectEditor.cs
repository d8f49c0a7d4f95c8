/*
 * Adds a delete button and attribute-driven label text to the runtime inspector's object field
 * editor. When the edited target is a CustomTypeFieldAccessor, the label text comes from that
 * accessor's LabelText attribute; otherwise it comes from the reflected MemberInfo. A delete click
 * finds the target's list element accessor and asks the owning CustomListEditor to remove the
 * element at that index. SetEditorListEleModel shows the delete row only when the editor currently
 * holds a non-null value.
 */
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;
using System.Reflection;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using UnityEngine.UI;
using TMPro;
using Sirenix.Serialization;
using System;
using Battlehub.RTEditor.ViewModels;
using DG.Tweening;
using Button = UnityEngine.UI.Button;
using Dropdown = UnityEngine.UI.Dropdown;
using Component = UnityEngine.Component;
using Newtonsoft.Json;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;
using Image = UnityEngine.UI.Image;
using Slider = UnityEngine.UI.Slider;
using Toggle = UnityEngine.UI.Toggle;


public class CustomObjectEditor : ObjectEditor
{
    public Transform DelTrs;
    public Button DelBtn;
    protected override void AwakeOverride()
    {
        base.AwakeOverride();
        // The listener is attached once here and removed in OnDestroyOverride, so DelBtn must be
        // assigned on the prefab before Awake runs.
        DelBtn.onClick.AddListener(OnClickDel);
    }

    protected override void OnDestroyOverride()
    {
        base.OnDestroyOverride();
        if (DelBtn != null)
        {
            DelBtn.onClick.RemoveAllListeners();
        }
    }

    public void SetInput()
    {
    }

    protected override void SetInputField(UnityEngine.Object value)
    {
        base.SetInputField(value);
        if (Target == null)
        {
            return;
        }
        // The as-cast gives null for every other target type, which sends the attribute lookup
        // down the MemberInfo branch instead.
        CustomTypeFieldAccessor<object> tarAccessor = Target as CustomTypeFieldAccessor<object>;
        if (tarAccessor != null)
        {
            // If there is no LabelText attribute, the label keeps whatever text the base
            // SetInputField gave it.
            LabelTextAttribute attr = tarAccessor.GetCustomAttribute<LabelTextAttribute>();
            if (attr != null)
            {
                Label.text = attr.Text;
                CreatorHelper.SetLocalizationText(Label,attr.Text);
            }
        }
        else
        {
            LabelTextAttribute attr = MemberInfo.GetCustomAttribute<LabelTextAttribute>();
            if (attr != null)
            {
                Label.text = attr.Text;
                CreatorHelper.SetLocalizationText(Label,attr.Text);
            }
        }
       
      
    }

   


    public void OnClickDel()
    {
        GameHelper.MyDebug("点击删除按钮TargeType: " + Target.GetType().Name);
        // Only list elements expose an IListElementAccessor, so a click on any other field is
        // ignored.
        IListElementAccessor tarAccessor =  Target as IListElementAccessor;
        if (tarAccessor == null)
        {
            return;
        }
       CustomListEditor eidtor =  tarAccessor.Editor as CustomListEditor;
       if (eidtor == null)
       {
           return;
       }
       // Removal is delegated by index, so the list editor does the deletion rather than this
       // field.
       eidtor.OnClickDel(tarAccessor.Index);
    }

    /// <summary>
    /// 编辑器节点区分自定义列表
    /// </summary>
    public void SetEditorListEleModel()
    {
        // A null value leaves the delete row in its current state, so an empty element gets no
        // delete button from this call.
        var val = GetValue();
        if (val == null)
        {
            return;
        }
        DelTrs.gameObject.SetActive(true);
    }
}
