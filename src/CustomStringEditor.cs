/*
 * Extends the runtime inspector's string field editor with three display modes chosen from the
 * member's attributes. A single-line input is the default; a TextArea attribute switches to a
 * multi-line field, and a ValueDropdown attribute or list-limit mode switches to a dropdown.
 * GetBindData fills the dropdown by resolving the owning object and asking
 * Mod_TypeReflectionManager for the bound values, with "None" at the top mapped back to an empty
 * string when picked. For members that MODHelper.SheetDataMemberCheck accepts, typed text is
 * compared with AllKeys collected at init, and the label turns red on a match. It also handles
 * right-click context menus, paste, and a delete button that forwards to the owning
 * CustomListEditor.
 */
using System.Collections.Generic;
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


public class CustomStringEditor : StringEditor
{
    public TMP_InputField TextAreaInputField;
    /// <summary>
    /// Kept between refreshes. SetInputField overwrites it only when the member has its own
    /// ValueDropdown, so an attribute given by SetEditorListEleModel is not lost.
    /// </summary>
    private ValueDropdownAttribute m_bindAttr;
    private OnValueChangedAttribute m_changeAttr;

  
    

    public CustomDropdownControl DropdownCtrl;
    public Transform Trans_Right;
    public Transform DelTrs;
    public Button DelBtn;
    public Transform LabelTrs;
    private RectTransform RectTrans;


    /// <summary>
    /// Set only by SetEditorListEleModel; when true, the dropdown's owner comes from
    /// GetListParentFunc instead of the target.
    /// </summary>
    public bool IsListLimt = false;
    public Func<object> GetListParentFunc;
    /// <summary>
    /// Holds the label text before any conflict suffix, so OnTarKeyChanged can restore it.
    /// </summary>
    private string _orginLabel;
    public List<string> AllKeys = new List<string>();


    protected override void AwakeOverride()
    {
        base.AwakeOverride();
        DelBtn.onClick.AddListener(OnClickDel);
        DropdownCtrl.TarBindFunc += GetBindData;
        DropdownCtrl.SelectFunc += OnBindValueChange;
        RectTrans = gameObject.GetComponent<RectTransform>();
        TextAreaInputField.onValueChanged.AddListener(OnValueChanged);
        TextAreaInputField.onEndEdit.AddListener(OnEndEdit);
        
    }

    protected override void OnDestroyOverride()
    {
        base.OnDestroyOverride();
        // This is the same check InitOverride uses, so only the key listeners it added are removed
        // here.
        if (MODHelper.SheetDataMemberCheck(SelfValue))
        {
            m_input.onValueChanged.RemoveListener(OnTarKeyChanged);
            m_input.onEndEdit.RemoveListener(OnTarKeyChanged);
        }
        if (DropdownCtrl !=null)
        {
            DropdownCtrl.TarBindFunc -= GetBindData;
            DropdownCtrl.SelectFunc -= OnBindValueChange;
        }
        if (DelBtn != null)
        {
            DelBtn.onClick.RemoveAllListeners();
        }
        TextAreaInputField.onValueChanged.RemoveListener(OnValueChanged);
        TextAreaInputField.onEndEdit.RemoveListener(OnEndEdit);
    }
    
    protected override void InitOverride(object[] target, object[] accessor, MemberInfo memberInfo, Action<object, object> eraseTargetCallback = null,string label = null)
    {
        
        base.InitOverride(target, accessor, memberInfo, eraseTargetCallback,label);
        if (MODHelper.SheetDataMemberCheck(SelfValue))
        {
            m_input.onValueChanged.AddListener(OnTarKeyChanged);
            m_input.onEndEdit.AddListener(OnTarKeyChanged);
            // AllKeys is filled only here, so the conflict check compares against the keys
            // collected at init.
            AllKeys =  MODHelper.GetAllKeys(SelfValue, GetValue());
        }
    }
    


    protected override void SetInputField(string value)
    {
        // SetTextWithoutNotify fills both fields without firing onValueChanged, so a refresh does
        // not write the value back through the edit path.
        m_input.SetTextWithoutNotify(value);
        TextAreaInputField.SetTextWithoutNotify(value);
        if (Target == null)
        {
            Debug.Log("目标空");
            return;
        }

        ValueDropdownAttribute tempBindAttr = null;
        TextAreaAttribute tempTextAttribute = null;
        CustomTypeFieldAccessor<object> tarAccessor = Target as CustomTypeFieldAccessor<object>;
        if (tarAccessor !=null)
        {
            LabelTextAttribute attr = tarAccessor.GetCustomAttribute<LabelTextAttribute>();
            tempTextAttribute = tarAccessor.GetCustomAttribute<TextAreaAttribute>();
            tempBindAttr = tarAccessor.GetCustomAttribute<ValueDropdownAttribute>();
            m_changeAttr = tarAccessor.GetCustomAttribute<OnValueChangedAttribute>();
            if (attr != null)
            {
                _orginLabel = attr.Text;
                Label.text = attr.Text;
                CreatorHelper.SetLocalizationText(Label,attr.Text);
            }
        }
        else
        {
            LabelTextAttribute attr = MemberInfo.GetCustomAttribute<LabelTextAttribute>();

            tempTextAttribute = MemberInfo.GetCustomAttribute<TextAreaAttribute>();
            tempBindAttr = MemberInfo.GetCustomAttribute<ValueDropdownAttribute>();
            m_changeAttr = MemberInfo.GetCustomAttribute<OnValueChangedAttribute>();
            if (attr != null)
            {
                _orginLabel = attr.Text;
                Label.text = attr.Text;
                CreatorHelper.SetLocalizationText(Label,attr.Text);

            }
        }

        // Dropdown mode applies when the member has a ValueDropdown attribute or the editor is a
        // list-limit element.
        if (tempBindAttr != null || IsListLimt)
        {
            if (tempBindAttr != null)
            {
                m_bindAttr = tempBindAttr;
            }
           
            if (string.IsNullOrEmpty(value))
            {
                DropdownCtrl.Label.text = "None";
            }
            else
            {
                DropdownCtrl.Label.text = value;
            }
            SetDisplayLimitModel(value);
        }

        // A TextArea attribute replaces the right-hand input with the multi-line field. The label
        // row is hidden in text-area mode and in list-limit mode.
        bool isTextArea = tempTextAttribute != null;
        
        LabelTrs.gameObject.SetActive(!isTextArea && !IsListLimt);
        TextAreaInputField.gameObject.SetActive(isTextArea);
        Trans_Right.gameObject.SetActive(!isTextArea);
    }
    
    
    protected override void SetIndent(float indent)
    {

    }


    public void OnTarKeyChanged(string value)
    {
        // List.Contains is an exact, case-sensitive match. A clash only changes the label's colour
        // and text, adding the localized conflict text in brackets.
        if (AllKeys.Contains(value))
        {
            Label.color = Color.red;
            LocalizationKeyData tempMediaData = new LocalizationKeyData() { TargetKey = "标识冲突", InputText = "标识冲突" };
            Label.text = _orginLabel + string.Format("({0})", tempMediaData.GetValue());
            return;
        }
        Label.color = Color.white;
        Label.text = _orginLabel;
        
        
    }

    protected override void OnValueChanged(string value)
    {
        base.OnValueChanged(value);
        if (!string.IsNullOrEmpty(value))
        {
            // The layout is rebuilt at once, so a growing text area resizes in the same frame;
            // empty text skips the rebuild.
            LayoutRebuilder.ForceRebuildLayoutImmediate(RectTrans);
        }
    }

    public void OnBindValueChange(string selectStr)
    {
        string value = "";
        value = selectStr;
        // "None" is the placeholder entry that GetBindData always adds, and it is stored as an
        // empty string.
        if (value == "None")
        {
            value = string.Empty;
        }
        // The value is written inside BeginEdit/EndEdit, and ShowIf-dependent children are
        // refreshed before the edit closes.
        BeginEdit();
        SetValue(value);
        if (IsShowIfProperty && m_ChildRefreshCallBack != null)
        {
            m_ChildRefreshCallBack();
        }
        EndEdit();
        DropdownCtrl.Label.text = value;
    }

    public List<string> GetBindData()
    {
        List<string> tempResult = new List<string>();
        // "None" is added first, even when there is no binding or no owner, so the dropdown always
        // offers at least one entry.
        tempResult.Add("None");
        if (m_bindAttr == null)
        {
            return tempResult;
        }
        
        var parentObj = GetParentObj();

        if (parentObj == null)
        {
            return tempResult;
        }
        List<object> allObjList = null;

        allObjList = Mod_TypeReflectionManager.GetBindData(m_bindAttr, parentObj);;

        // Null items and items whose ToString is empty are dropped. For example, ["A", null, ""]
        // gives ["None", "A"].
        for (int i = 0; i < allObjList.Count; i++)
        {
            if (allObjList[i] != null)
            {
                var tempStr = allObjList[i].ToString();
                if (!string.IsNullOrEmpty(tempStr))
                {
                    tempResult.Add(tempStr);
                }
            }
        }

        return tempResult;
    }

    private object GetParentObj()
    {
        object parentObj = null;
        // In list-limit mode the owner comes from the list editor's callback. A custom accessor
        // gives its ParentValue, and any other target is used as the owner itself.
        if (IsListLimt)
        {
            parentObj = GetListParentFunc.Invoke();
            return parentObj;
        }
        CustomTypeFieldAccessor<object>  tarAccessor =  Target as CustomTypeFieldAccessor<object>;
        if (tarAccessor != null)
        {
            parentObj = tarAccessor.ParentValue;
        }
        else
        {
            parentObj = Target;
        }
        return parentObj;
    }

    private void SetDisplayLimitModel(string value)
    {
        // The single-line input is hidden, and all listeners added to it in code are removed,
        // including the key-conflict ones from InitOverride.
        m_input.gameObject.SetActive(false);
        DropdownCtrl.gameObject.SetActive(true);
        if (m_input != null)
        {
            m_input.onValueChanged.RemoveAllListeners();
            m_input.onEndEdit.RemoveAllListeners();
        }

      
        if (string.IsNullOrEmpty(value))
        {
            DropdownCtrl.Label.text = "None";
            return;
        }
        DropdownCtrl.Label.text = value;
    }
    
    public override void OnPointClick(object sendContainer, PointerEventData eventData)
    {
        base.OnPointClick(sendContainer, eventData);
        if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
        {
            Debug.Log("点击鼠标左键");
        }
        if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Right)
        {
            Debug.Log("点击鼠标右键");
            // The context menu opens only when an InspectorViewModel is registered; a null value
            // is passed as an empty string of type string.
            if (Battlehub.RTCommon.IOC.Resolve<InspectorViewModel>() != null)
            {
                
                var val = GetValue();
                if (val != null)
                {
                    MonoSingleton<CreatorProjectManager>.Instance.OpenContextMenu(this, val,typeof(string));
                    return;
                }
                MonoSingleton<CreatorProjectManager>.Instance.OpenContextMenu(this, string.Empty,typeof(string));

            }
            
        }

    }


    public override void OnPasteFunc(object pasteData)
    {
        base.OnPasteFunc(pasteData);
        // The pasted object's ToString is stored, both input fields are refreshed without events,
        // and Reload then redraws the editor.
        BeginEdit();
        SetValue(pasteData.ToString());
        SetInputField(pasteData.ToString());
        EndEdit();
        Reload();
    }
    
    
    
    
    public void OnClickDel()
    {
        GameHelper.MyDebug("点击删除按钮TargeType: " + Target.GetType().Name);
        // Only list elements expose an IListElementAccessor; for other fields the click does
        // nothing.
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
        eidtor.OnClickDel(tarAccessor.Index);
    }
    
    /// <summary>
    /// 编辑器节点区分自定义列表
    /// </summary>
    public void SetEditorListEleModel(ValueDropdownAttribute listLimitAttr,Func<object> getParFunc)
    {
        // Puts the editor into list-element mode: the delete row is shown and the label and
        // dropdown are hidden. With a limit attribute, it also switches to dropdown mode and keeps
        // the parent getter that GetBindData uses.
        DropdownCtrl.gameObject.SetActive(false);
        DelTrs.gameObject.SetActive(true);
        LabelTrs.gameObject.SetActive(false);
        if (listLimitAttr != null)
        {
            IsListLimt = true;
            m_bindAttr = listLimitAttr;
            GetListParentFunc = getParFunc;
          
            var value = GetValue();
            SetDisplayLimitModel(value);
        }

    }
}
