/*
 * Shows one element of a collection owned by a parent UIDrawTypeElement, in one of two modes. In
 * the first mode it is a label with a button that expands the element's fields into child
 * UIDrawTypeElement rows. In the second it is an input box that edits a simple value in place. The
 * parent allocates this row from its pool and picks the mode by calling one of the two Fresh
 * overloads. Awake must already have resolved the UI references. Edits are written back into the
 * parent collection at ShowIndex, and a delete is passed to the parent's OnClickDelElement, which
 * rebuilds every row. Expanded children come from this row's own pool and are handed back through
 * ClearElement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 容器节点元素
/// </summary>
public class UIDrawContainerElement : MonoBehaviour
{
    #region 数据
    /// <summary>
    /// 父-绘制节点
    /// </summary>
    public UIDrawTypeElement ParentElement;
    /// <summary>
    /// 对应显示值
    /// </summary>
    public object ShowValue;
    /// <summary>
    /// 显示索引
    /// </summary>
    public int ShowIndex;
    #endregion
    
    #region 界面组件

    /// <summary>
    /// Pool for the field rows created when an object element is expanded; Awake fills it from a
    /// child of this object.
    /// </summary>
    public FastPrefabPool Pool_DrawTypePool;
    public Transform Trans_InputMode;
    public Text Text_TypeName;
    public InputField InputField_TypeInput;
    public Button Button_OpenEleBtn;
    public Button Button_DelBtn;
    public Transform Trans_GroupTrans;
    
    #endregion
    
    #region 流程方法

    /// <summary>
    /// 刷新数据-列表形式数据
    /// </summary>
    public void Fresh(object value,int index,UIDrawTypeElement parEle)
    {
        // ShowIndex is the element's position in the parent collection and becomes the label
        // prefix, e.g. index 2 of a type labelled "Gold" shows "2--Gold".
        ShowValue = value;
        ShowIndex = index;
        ParentElement = parEle;
        
        //设置数据
        LabelTextAttribute valueText = Mod_TypeReflectionManager.GetLabelText(ShowValue.GetType());
        // The label comes from the element's runtime type, not the declared element type, and
        // falls back to the bare type name.
        if (valueText != null)
        {
            Text_TypeName.text = index + "--" + valueText.Text;
        }
        else
        {
            Text_TypeName.text = index + "--" + value.GetType().Name;
        }

        // Object elements are viewed by expanding, so the input box is hidden in this mode.
        Button_OpenEleBtn.gameObject.SetActive(true);
        InputField_TypeInput.gameObject.SetActive(false);
        
        // Rows are pooled and get Fresh again on reuse, so old listeners are dropped first;
        // otherwise one click would fire once per past reuse.
        Button_OpenEleBtn.onClick.RemoveAllListeners();
        Button_OpenEleBtn.onClick.AddListener(OnClickShowEle);
        
        Button_DelBtn.onClick.RemoveAllListeners();
        Button_DelBtn.onClick.AddListener(OnClickDelEle);
        
        Button_OpenEleBtn.transform.GetComponentInChildren<Text>().text = "查看";
    }
    /// <summary>
    /// 刷新数据-基础类型数据
    /// </summary>
    public void Fresh(object value,int index,object parentValue,UIDrawTypeElement parEle)
    {
        ShowValue = value;
        ShowIndex = index;
        // The collection is kept because value-type and string elements are copies, so assigning
        // to ShowValue would not change the list; OnChangeTypeValue writes through _parentObj by
        // index instead.
        _parentObj = parentValue;
        ParentElement = parEle;
        
        Button_OpenEleBtn.gameObject.SetActive(false);
        InputField_TypeInput.gameObject.SetActive(true);
        
        Button_DelBtn.onClick.RemoveAllListeners();
        Button_DelBtn.onClick.AddListener(OnClickDelEle);
        
        // The old handler is removed before the text is set below, and the new one is added only
        // afterwards, so filling the box does not write back into the list.
        InputField_TypeInput.onValueChanged.RemoveAllListeners();
        
        Text_TypeName.text = index.ToString();
        Button_OpenEleBtn.transform.GetComponentInChildren<Text>().text = "查看";

        //对应类型是输入类型
        switch (Mod_TypeReflectionManager.GetFieldEnmuType(ShowValue.GetType()))
        {
            case EFieldValueType.Int:
                InputField_TypeInput.contentType = InputField.ContentType.IntegerNumber;
                break;
            case EFieldValueType.Float:
                InputField_TypeInput.contentType = InputField.ContentType.DecimalNumber;
                break;
            case EFieldValueType.String:
                InputField_TypeInput.contentType = InputField.ContentType.Standard;
                break;
        }
        InputField_TypeInput.text = value.ToString();
        InputField_TypeInput.onValueChanged.AddListener(OnChangeTypeValue);
    }

    #endregion
    
    #region 触发方法

    /// <summary>
    /// Acts as a toggle. The second click returns the children to the pool. The first click
    /// allocates one child row per field description of ShowValue. If there are no fields, the row
    /// is still marked open but has no children.
    /// </summary>
    public void OnClickShowEle()
    {
        //关闭
        if (_isShow)
        {
            _isShow = false;
            Button_OpenEleBtn.transform.GetComponentInChildren<Text>().text = "查看";
            ClearElement();
            return;
        }
        Button_OpenEleBtn.transform.GetComponentInChildren<Text>().text = "关闭";
        _isShow = true;
        List<TypeDrawElementData> datas = Mod_TypeReflectionManager.GetDrawTypeField(ShowValue);
        if(datas == null || datas.Count <= 0)
            return;
        for (int i = 0; i < datas.Count; i++)
        {
            //生成节点
            UIDrawTypeElement go = Pool_DrawTypePool.Alloc<UIDrawTypeElement>();
            TypeDrawElementData drawData = datas[i];
            go.Fresh(drawData);
            //添加到缓存容器
            _drawElements.Add(go);
        }
    }
    
    
    public void OnClickDelEle()
    {
        // The parent removes the entry and redraws all of its element rows, and that redraw
        // recycles this row.
        ParentElement.OnClickDelElement(this);
    }

    public void OnChangeTypeValue(string inputStr)
    {
        // Text that does not parse, e.g. "12a" for an Int element, is ignored and the list keeps
        // its previous value; String input is written on every keystroke.
        var curType = Mod_TypeReflectionManager.GetFieldEnmuType(ShowValue.GetType());
        IList curIList = _parentObj as IList;
        switch (curType)
        {
            case EFieldValueType.Int:
                int setInt;
                if (int.TryParse(inputStr, out setInt))
                    curIList[ShowIndex] = setInt;
                break;
                
            case EFieldValueType.String:
                curIList[ShowIndex] = inputStr;
                break;
            
            case EFieldValueType.Float:
                float setFloat;
                if (float.TryParse(inputStr, out setFloat))
                    curIList[ShowIndex] = setFloat;
                break;
        }
    }

    
    #endregion
    

    #region 工具

    /// <summary>
    /// 清除子项显示
    /// </summary>
    public void ClearElement()
    {
        // Each child clears its own element rows and field rows first, so nested rows go back to
        // their pools before the child itself is recycled.
        for (int i = 0; i < _drawElements.Count; i++)
        {
            _drawElements[i].ClearContainerElement();
            _drawElements[i].ClearElement();
            Pool_DrawTypePool.Recycle(_drawElements[i].transform);
        }
        _drawElements.Clear();
    }
    
    #endregion
    
    
    #region 数据

    private List<UIDrawTypeElement> _drawElements = new List<UIDrawTypeElement>();
    /// <summary>
    /// True while the element's fields are expanded; OnClickShowEle flips it.
    /// </summary>
    private bool _isShow = false;
    #endregion

    private object _parentObj;
    /// <summary>
    /// References are found by child path under this object, so renaming or moving a child in the
    /// prefab makes the lookup fail.
    /// </summary>
    public void Awake()
    {
        Pool_DrawTypePool = this.gameObject.transform.Find("Pool_DrawTypePool").GetComponent<FastPrefabPool>();
        Trans_InputMode = this.gameObject.transform.Find("Trans_InputMode").GetComponent<Transform>();
        Text_TypeName = this.gameObject.transform.Find("Trans_InputMode/Text_TypeName").GetComponent<Text>();
        InputField_TypeInput = this.gameObject.transform.Find("Trans_InputMode/InputField_TypeInput").GetComponent<InputField>();
        Button_OpenEleBtn = this.gameObject.transform.Find("Trans_InputMode/Button_OpenEleBtn").GetComponent<Button>();
        Button_DelBtn = this.gameObject.transform.Find("Trans_InputMode/Button_DelBtn").GetComponent<Button>();
        Trans_GroupTrans = this.gameObject.transform.Find("Trans_GroupTrans").GetComponent<Transform>();
    }
}
