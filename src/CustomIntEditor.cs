/*
 * Integer property editor that switches from a plain input field to a CustomDropdownControl when
 * the member has an Odin ValueDropdown attribute; the dropdown is filled with "0" plus the options
 * resolved against the parent object. A chosen option's text is mapped back to an int, either
 * through the cached ValueDropdownList or by parsing, and written inside a BeginEdit/EndEdit pair.
 * For members accepted by MODHelper.SheetDataMemberCheck, each typed or selected value is checked
 * against AllKeys, and on a match the label turns red with a conflict suffix. The editor also
 * offers a list-element mode with a delete button, a right-click context menu and paste handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Battlehub.RTEditor;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomIntEditor : IntEditor
{
    /// <summary>
    /// Set from the member's attribute in SetInputField or from the list's attribute in
    /// SetEditorListEleModel. While it is null, GetLimtBindData returns only "0".
    /// </summary>
    private ValueDropdownAttribute m_bindAttr;
    /// <summary>
    /// Cached only when the attribute resolves to a ValueDropdownList&lt;int&gt;. OnBindValueChange
    /// then uses it to map display text back to a value.
    /// </summary>
    private ValueDropdownList<int> m_bindValues;
    // 设置序列dorpdown
    public Transform DelTrs;
    public Button DelBtn;
    public Transform LabelTrs;
    public CustomDropdownControl DropdownCtrl;
    /// <summary>
    /// When true, GetParentObj takes the parent object from GetListParentFunc instead of from the
    /// target accessor.
    /// </summary>
    public bool IsListLimt;
    public Func<object> GetListParentFunc;
    public List<string> AllKeys = new List<string>();

    /// <summary>
    /// Keeps the label text without the conflict suffix, so OnTarKeyChanged can restore it.
    /// </summary>
    private string _orginLabel;
    
    protected override void AwakeOverride()
    {
        base.AwakeOverride();
        DelBtn.onClick.AddListener(OnClickDel);
        // The dropdown calls GetLimtBindData each time it opens and OnBindValueChange on each item
        // click.
        DropdownCtrl.TarBindFunc += GetLimtBindData;
        DropdownCtrl.SelectFunc += OnBindValueChange;
    }

    protected override void OnDestroyOverride()
    {
        base.OnDestroyOverride();

        // The same check guards the subscriptions in InitOverride, so these removals match those
        // additions.
        if (MODHelper.SheetDataMemberCheck((CustomTypeFieldAccessor<object>)SelfValue))
        {
            m_input.onValueChanged.RemoveListener(OnTarKeyChanged);
            m_input.onEndEdit.RemoveListener(OnTarKeyChanged);
            DropdownCtrl.SelectFunc -= OnTarKeyChanged;
        }

        if (DelBtn != null)
        {
            DelBtn.onClick.RemoveAllListeners();
        }

        if (DropdownCtrl != null)
        {
            DropdownCtrl.TarBindFunc -= GetLimtBindData;
            DropdownCtrl.SelectFunc -= OnBindValueChange;
        }
        

    }

    protected override void InitOverride(object[] target, object[] accessor, MemberInfo memberInfo, Action<object, object> eraseTargetCallback = null, string label = null)
    {
        base.InitOverride(target, accessor, memberInfo, eraseTargetCallback, label);
        if (MODHelper.SheetDataMemberCheck((CustomTypeFieldAccessor<object>)SelfValue))
        {
            m_input.onValueChanged.AddListener(OnTarKeyChanged);
            m_input.onEndEdit.AddListener(OnTarKeyChanged);
            DropdownCtrl.SelectFunc += OnTarKeyChanged;

            // The keys are collected once per initialization and are not refreshed after later
            // edits.
            AllKeys = MODHelper.GetAllKeys((CustomTypeFieldAccessor<object>)SelfValue, GetValue().ToString());
        }
    }

    protected override void SetInputField(int value)
    {
        base.SetInputField(value);
        
        // Without a target no attributes can be read, so only the base field display is updated.
        if (Target == null)
        {
            return;
        }
        TextAreaAttribute textAreaAttr = null;
        ValueDropdownAttribute dropdownAttr = null;
        var tarField = Target as CustomTypeFieldAccessor<object>;
        if (tarField != null)
        {
            dropdownAttr = tarField.GetCustomAttribute<ValueDropdownAttribute>();
            textAreaAttr = tarField.GetCustomAttribute<TextAreaAttribute>();
            var labelAttr = tarField.GetCustomAttribute<LabelTextAttribute>();
            if (labelAttr != null)
            {
                _orginLabel = labelAttr.Text;
                Label.text = labelAttr.Text;
                CreatorHelper.SetLocalizationText(Label, labelAttr.Text);
            }
        }
        else
        {
            textAreaAttr = MemberInfo.GetCustomAttribute<TextAreaAttribute>();
            dropdownAttr = MemberInfo.GetCustomAttribute<ValueDropdownAttribute>();
            var labelAttr = MemberInfo.GetCustomAttribute<LabelTextAttribute>();
            if (labelAttr != null)
            {
                _orginLabel = labelAttr.Text;
                Label.text = labelAttr.Text;
                CreatorHelper.SetLocalizationText(Label, labelAttr.Text);
            }
        }

        // A ValueDropdown attribute puts the editor into dropdown mode every time the field is
        // refreshed.
        if (dropdownAttr != null)
        {
            m_bindAttr = dropdownAttr;
            SetDisplayLimitModel(value);
        }

        if (textAreaAttr != null)
        {
            Mod_TypeReflectionManager.SetTextAreaHeight(this, textAreaAttr);
            return;
        }
    }
    protected override void OnValueChanged(string value)
    {
        base.OnValueChanged(value);
    }


    /// <summary>
    /// 输入框或选择框值变化
    /// </summary>
    /// <param name="value"></param>
    public void OnTarKeyChanged(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        // Only the first run of digits is compared: "id12x34" gives "12", and text with no digits
        // gives an empty string.
        var convertInt = _ExtractNumbers(value);
        
        // When there is no conflict, the plain white label comes back. When the value is found,
        // the label turns red and the localized conflict text is appended in parentheses.
        if (!AllKeys.Contains(convertInt))
        {
            Label.color = Color.white;
            Label.text = _orginLabel;
            return;
        }
        Label.color = Color.red;
        LocalizationKeyData key = new LocalizationKeyData()
        {
            TargetKey = "标识冲突",
            InputText = "标识冲突"
        };
        Label.text = _orginLabel + $"({key.GetValue()})";
    }

    /// <summary>
    /// 数字符串转换int
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    private string _ExtractNumbers(string input)
    {
        var match = System.Text.RegularExpressions.Regex.Match(input, @"\d+");
        if (match.Success)
        {
            return match.Value;
        }

        return string.Empty;
    }
    /// <summary>
    /// 选择框值变化
    /// </summary>
    /// <param name="selectStr"></param>
    public void OnBindValueChange(string selectStr)
    {
        string selectEnum = "";
        selectEnum = selectStr;
        // 把表中数据绑入
        int intValue = 0;
        // With a cached list, the last entry whose Text equals the selection wins, and no match
        // leaves 0. Otherwise the text is parsed: "7" gives 7, and "abc" gives 0.
        if (m_bindValues != null && m_bindValues.Count > 0)
        {
            for (int i = 0; i < m_bindValues.Count; i++)
            {
                if (m_bindValues[i].Text == selectEnum)
                {
                    intValue = m_bindValues[i].Value;
                }
            }
        }
        else
        {
            if (string.IsNullOrEmpty(selectEnum) || !int.TryParse(selectEnum,out intValue))
            {
                intValue = 0;
            }
            
        }

        BeginEdit();
        SetValue(intValue);
        // The child refresh runs before EndEdit, so rows that depend on this value update inside
        // the same edit session.
        if (IsShowIfProperty && m_ChildRefreshCallBack != null)
        {
            m_ChildRefreshCallBack();
        }
        EndEdit();
        
        // The dropdown label shows the numeric value, not the option text.
        DropdownCtrl.Label.text = intValue.ToString();
    }

    /// <summary>
    /// 获取绑定列数据
    /// </summary>
    /// <returns></returns>
    public List<string> GetLimtBindData()
    {
        List<string> bindVaues = new List<string>();
        // "0" always comes first. This keeps the list non-empty with a non-empty first entry,
        // which CustomDropdownControl's filter requires before it shows anything.
        bindVaues.Add("0");
        if (m_bindAttr == null)
        {
            return bindVaues;
        }
        // 先拿绑定参数值，如果存在对应值的话，则把对应属性赋过去
        object parObj = GetParentObj();
    
        
        if (parObj == null)
        {
            return bindVaues;
        }
        var tempList = new List<object>();
        
        var orginBindData =  Mod_TypeReflectionManager.GetOrginBindData(m_bindAttr, parObj);
        // 如果采用了这种写法，则列表里面需保存值才行
        if (orginBindData != null && orginBindData is ValueDropdownList<int>)
        {
            // 采用了 ValueDropdownList
            var bindData = orginBindData as ValueDropdownList<int>;
            m_bindValues = bindData;
            for (int i = 0; i < bindData.Count; i++)
            {
                bindVaues.Add(bindData[i].Text);
            }
            return bindVaues;
        }
        tempList =  Mod_TypeReflectionManager.GetBindData(m_bindAttr, parObj);
        if (tempList.Count > 0)
        {
            for (int i = 0; i < tempList.Count; i++)
            {
                var bindValue = tempList[i].ToString();
                if (!string.IsNullOrEmpty(bindValue))
                {
                    bindVaues.Add(bindValue);
                }
            }
        }
        
        return bindVaues;
    }

    private object GetParentObj()
    {
        // 先拿到 如果是list元素下的
        object parObj = null;
        // List-element mode uses the callback given to SetEditorListEleModel. Otherwise the parent
        // is the accessor's ParentValue, or the target itself when it is not a
        // CustomTypeFieldAccessor.
        if (IsListLimt)
        {
            parObj = GetListParentFunc();
        }
        else
        {
            var tarAccessor = Target as CustomTypeFieldAccessor<object>;
            if (tarAccessor != null)
            {
                parObj = tarAccessor.ParentValue;
            }
            else
            {
                parObj = Target;
            }
        }

        return parObj;
    }
    private void SetDisplayLimitModel(int tarValue)
    {
        // 选择框模式
        m_input.gameObject.SetActive(false);
        DropdownCtrl.gameObject.SetActive(true);
        if (m_input != null)
        {
            m_input.onValueChanged.RemoveAllListeners();
            m_input.onEndEdit.RemoveAllListeners();
        }
        DropdownCtrl.Label.text = tarValue.ToString();
    }

    public override void OnPointClick(object sendContainer, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointClick(sendContainer, eventData);
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Debug.Log("点击鼠标左键");
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            // A right-click opens the project context menu with the current value, passing string
            // as the type.
            MonoSingleton<CreatorProjectManager>.Instance.OpenContextMenu(this, GetValue(), typeof(string));
        }
    }

    public override void OnPasteFunc(object pasteData)
    {
        base.OnPasteFunc(pasteData);

        int tarValue = 0;
        // Pasted data that is not an integer, such as "3.5", is ignored. Otherwise the value is
        // stored, the field is redrawn and the editor reloads.
        if (!int.TryParse(pasteData.ToString(), out tarValue))
        {
            return;
        }
        BeginEdit();
        SetValue(tarValue);
        SetInputField(tarValue);
        EndEdit();
        Reload();

    }

    public void OnClickDel()
    {
        GameHelper.MyDebug($"点击删除按钮TargeType: {Target.GetType().Name}");
        // Deletion works only when the target is a list-element accessor whose editor is a
        // CustomListEditor; that editor removes the element at this index.
        var tarList = Target as IListElementAccessor;
        if (tarList == null)
        {
            return;
        }
        var tarEditor = tarList.Editor as CustomListEditor;
        if (tarEditor == null)
        {
            return;
        }

        tarEditor.OnClickDel(tarList.Index);
    }

    /// <summary>
    /// 设置为列表元素模式
    /// </summary>
    /// <param name="listLimitAttr"></param>
    /// <param name="getParFunc"></param>
    public void SetEditorListEleModel(ValueDropdownAttribute listLimitAttr, Func<object> getParFunc)
    {
        // The delete button is shown either way. With an attribute, the label is hidden and the
        // dropdown shows the current value. Without one, the dropdown is hidden and the plain
        // input remains.
        DelTrs.gameObject.SetActive(true);
        if (listLimitAttr != null)
        {
            IsListLimt = true;
            LabelTrs.gameObject.SetActive(false);
            m_bindAttr = listLimitAttr;
            GetListParentFunc = getParFunc;
            int index = GetValue();
            SetDisplayLimitModel(index);
            return;
            
        }
        DropdownCtrl.gameObject.SetActive(false);
    }
}
