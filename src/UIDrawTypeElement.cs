/*
 * Draws one reflected field of an object as an editable row. Int, Float and String fields get an
 * input box, Bool a toggle, Enum a dropdown, and lists, arrays, dictionaries and other class
 * values get an expand button. Fresh reads the field from the parent instance through its
 * FieldInfo, switches which widgets are visible, and wires handlers that write edits back through
 * Mod_TypeReflectionManager.SetReflectTypeValue. Expanding fills two caches from two pools:
 * UIDrawTypeElement rows for the fields of a class value and UIDrawContainerElement rows for
 * collection elements. ClearElement and ClearContainerElement recycle them. A create button
 * instantiates a null field or appends a list item, asking for a concrete type through a dropdown
 * when the list's item type belongs to the interlude check or option families.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数据绘制节点
/// </summary>
public class UIDrawTypeElement : MonoBehaviour
{
    #region 数据
    
    /// <summary>
    /// 绘制数据
    /// </summary>
    public TypeDrawElementData DrawData;
    /// <summary>
    /// 当前显示Field_Info
    /// </summary>
    public System.Reflection.FieldInfo ShowField;
    /// <summary>
    /// 对应实例对象
    /// </summary>
    public object PartenObj;
    /// <summary>
    /// Field类型
    /// </summary>
    public EFieldValueType FieldValueType;
    /// <summary>
    /// 当前类型实例值
    /// </summary>
    private object _thisValue;
    /// <summary>
    /// 选中的类型索引
    /// </summary>
    private int _selectTypeIndex;
    /// <summary>
    /// 可选择的类型列表
    /// </summary>
    private List<Type> _drawTypeList;
    
    /// <summary>
    /// 枚举数据集
    /// </summary>
    private List<EnumReflectData> _enumDatas;
    /// <summary>
    /// 子-绘制节点
    /// </summary>
    private List<UIDrawTypeElement> _childElements = new List<UIDrawTypeElement>();
    /// <summary>
    /// 容器Size-节点
    /// </summary>
    private List<UIDrawContainerElement> _containerElements = new List<UIDrawContainerElement>();

    /// <summary>
    /// 是否展开
    /// </summary>
    private bool _isOpen;
    #endregion

    #region 组件数据
    
    /// <summary>
    /// Pool for the rows showing the fields of an expanded class value.
    /// </summary>
    public FastPrefabPool Pool_DrawTypePool;
    /// <summary>
    /// Pool for the rows showing the elements of an expanded list or array.
    /// </summary>
    public FastPrefabPool Pool_DrawContainerPool;

    public Transform Trans_InputMode;
    public Text Text_TypeName;
    public InputField InputField_TypeInput;
    public Dropdown Dropdown_EnumDrop;
    public Toggle Toggle_BoolType;
    public Text Text_ClassName;
    public Button Button_OpenType;
    public Transform Trans_GroupTrans;
    /// <summary>
    /// Lists concrete types to create; OnClickCreatContainerValue also reads its visibility as a
    /// sign that a type choice is pending.
    /// </summary>
    public Dropdown Dropdown_OptDrop;
    public Button Button_CreatEleBtn;
    
    #endregion

    #region 流程方法

    public void Fresh(TypeDrawElementData drawData)
    {
        DrawData = drawData;
        PartenObj = drawData.ParentValue;
        ShowField = drawData.FieldInfo;
        // With no parent instance only the "name:None" label is set; no widget is switched and no
        // handler is wired, so a reused row keeps its previous widgets.
        if (PartenObj == null)
        {
            _SetNoneTypeName(ShowField);
            return;
        }
        FieldValueType = Mod_TypeReflectionManager.GetFieldEnmuType(ShowField.FieldType);
        //获得值
        _thisValue =  ShowField.GetValue(PartenObj);
        if (_thisValue == null)
        {
            //各类型默认值
            if (FieldValueType == EFieldValueType.String)
            {
                _thisValue = string.Empty;
            }
            else if (FieldValueType == EFieldValueType.Bool)
            {
                _thisValue = string.Empty;
            }
        }
        //根据数据显示UI
        SwitchFieldModeDisplay(FieldValueType);
        //刷新信息事件-基础类型刷新
        InputField_TypeInput.onValueChanged.RemoveAllListeners();
        // The input handler is replaced for every type, including those without an input box;
        // there OnChangeValue simply returns.
        InputField_TypeInput.onValueChanged.AddListener(OnChangeValue);
        //刷新展开按钮
        RefeshOpenBtnDisplay();
        switch (FieldValueType)
        {
            case EFieldValueType.Int:
                _SetFieldTypeName(ShowField);
                // The text is set after OnChangeValue is attached, so if the box held different
                // text the callback fires and writes the parsed, equal value back to the field.
                InputField_TypeInput.text = _thisValue.ToString();
                InputField_TypeInput.contentType = InputField.ContentType.IntegerNumber;
                break;
            
            case EFieldValueType.Float:
                _SetFieldTypeName(ShowField);
                InputField_TypeInput.text = _thisValue.ToString();
                InputField_TypeInput.contentType = InputField.ContentType.DecimalNumber;
                break;
            
            case EFieldValueType.String:
                _SetFieldTypeName(ShowField);
                InputField_TypeInput.text = _thisValue.ToString();
                InputField_TypeInput.contentType = InputField.ContentType.Standard;
                break;
            
            case EFieldValueType.Bool:
                _SetFieldTypeName(ShowField);
                // _thisValue here is either a boxed bool or the empty string set for null above,
                // and the empty string maps to off.
                bool isOn = false;
                if (_thisValue == null || string.IsNullOrEmpty(_thisValue.ToString()))
                {
                    isOn = false;
                }
                else
                {
                    isOn = Convert.ToBoolean(_thisValue);
                }
                Toggle_BoolType.isOn = isOn;
                Toggle_BoolType.onValueChanged.RemoveAllListeners();
                // The listener is added only after isOn is set, so showing the current value does
                // not write it back.
                Toggle_BoolType.onValueChanged.AddListener(OnChangeToggle);
                break;
                
            case EFieldValueType.Enum:
               //枚举处理
                _enumDatas = Mod_TypeReflectionManager.GetEnumNames(ShowField.FieldType);
               // Options are rebuilt from _enumDatas. Each shows its NameKey and is selected when
               // its FieldName equals the value's text, e.g. a value Idle selects the entry whose
               // FieldName is "Idle". SetValueWithoutNotify keeps this from writing; with no match
               // the dropdown keeps its previous index.
               Dropdown_EnumDrop.options.Clear();
               Dropdown_EnumDrop.onValueChanged.RemoveAllListeners();
               for (int i = 0; i < _enumDatas.Count; i++)
               {
                   var curEnumData = _enumDatas[i];
                   Dropdown.OptionData addData = new Dropdown.OptionData();
                   addData.text = curEnumData.NameKey;
                   Dropdown_EnumDrop.options.Add(addData);
                   if (curEnumData.FieldName == _thisValue.ToString())
                   {
                       Dropdown_EnumDrop.SetValueWithoutNotify(i);
                   }
               }
               Dropdown_EnumDrop.RefreshShownValue();
               
               Dropdown_EnumDrop.onValueChanged.AddListener(OnChangeValueDrop);
               // Enum rows show "label:value" in the class-name text rather than in the type-name
               // text.
               _SetFieldTypeName(ShowField,_thisValue.ToString());
               break;
            //容器类型
            case EFieldValueType.List:
            case EFieldValueType.Dict:
            case EFieldValueType.Array:
                //如果当前值为空,可以对应实例
                if (_thisValue == null)
                {
                    // Either check hides the expand button; since _GetContainerNum returns 0 for
                    // null, an empty and a missing collection look the same, and only the create
                    // button remains.
                    Button_OpenType.gameObject.SetActive(false);
                }
                
                //如果容器里面没有数据,属性显示为空,无法进行展开观看
                if (_GetContainerNum(_thisValue) <= 0)
                {
                    Button_OpenType.gameObject.SetActive(false);  
                }
            
                Button_OpenType.onClick.RemoveAllListeners();
                Button_OpenType.onClick.AddListener(OnClickOpenBtn);
                // For containers the create button stays visible whether or not the value exists,
                // to instantiate it or to append.
                Button_CreatEleBtn.gameObject.SetActive(true);
                Button_CreatEleBtn.onClick.RemoveAllListeners();
                Button_CreatEleBtn.onClick.AddListener(OnClickCreatContainerValue);
                
                _SetFieldTypeClassName(ShowField); ;
                break;
            
            //其他类型 基础类型
            default:
                // Class values: SwitchFieldModeDisplay has already shown the create button only
                // when the value is null.
                Button_OpenType.onClick.RemoveAllListeners();
                Button_OpenType.onClick.AddListener(OnClickOpenBtn);
                
                Button_CreatEleBtn.onClick.RemoveAllListeners();
                Button_CreatEleBtn.onClick.AddListener(OnClickCreatContainerValue);
                
                _SetFieldTypeClassName(ShowField); ;
                break;
        }
    }

    #endregion
    
    #region 触发方法

    /// <summary>
    /// Parses by field type; text that fails, e.g. "-" while typing a negative number, returns
    /// without writing, and Enum, UInt, Bool and other types never write here.
    /// </summary>
    public void OnChangeValue(string inputStr)
    {
        object value = null;
        //类型转化
        switch (FieldValueType)
        {
            case EFieldValueType.Int:
                int intValue;
                if (!Int32.TryParse(inputStr, out intValue))
                    return;
                value = intValue;
                break;
            case EFieldValueType.Float:
                float floatValue;
                if (!float.TryParse(inputStr, out floatValue))
                    return;
                value = floatValue;
                break;
            case EFieldValueType.String:
                value = inputStr;
                break;
            case EFieldValueType.Enum:
            case EFieldValueType.UInt:
                return;

            case EFieldValueType.Bool:
                return;
            default:
                return;
        }
        
        Mod_TypeReflectionManager.SetReflectTypeValue(PartenObj, value, ShowField);
    }
    
    
    public void OnChangeValueDrop(int selectIndex)
    {
        Debug.Log("当前选择： " + selectIndex);
        // The chosen option's text is matched back to an entry's NameKey, and that entry's
        // FieldName is parsed into the enum; if several entries share a NameKey, each is written
        // in turn and the last wins.
        var curOptData = Dropdown_EnumDrop.options[selectIndex];
        for (int i = 0; i < _enumDatas.Count; i++)
        {
            EnumReflectData screchData = _enumDatas[i];
            if (screchData.NameKey == curOptData.text)
            {
                Mod_TypeReflectionManager.SetReflectTypeValue(PartenObj,Enum.Parse(ShowField.FieldType, screchData.FieldName), ShowField);
            }
        }
    }
    
    public void OnChangeTypeChoose(int selectIndex)
    {
        Debug.Log("当前选择类型");
        // Only records the choice; the next create click reads _drawTypeList at this index.
        _selectTypeIndex = selectIndex;
    }
    
    
    
    public void OnChangeToggle(bool isOn)
    {
        // The toggle's state is written straight to the field; no parsing is needed.
        Mod_TypeReflectionManager.SetReflectTypeValue(PartenObj,isOn, ShowField);
    }
    


    public void OnClickOpenBtn()
    {
        // Closing recycles both kinds of child rows and hides the group, the create button and the
        // type dropdown; opening draws element rows for collections and field rows otherwise.
        if (_isOpen)
        {
            _isOpen = false;
            ClearElement();
            ClearContainerElement();
            Trans_GroupTrans.gameObject.SetActive(false);
            Button_OpenType.transform.GetComponentInChildren<Text>().text = "展开";
            Button_CreatEleBtn.gameObject.SetActive(false);
            Dropdown_OptDrop.gameObject.SetActive(false);
            return;
        }
        _isOpen = true;
        Button_OpenType.transform.GetComponentInChildren<Text>().text = "关闭";
        Trans_GroupTrans.gameObject.SetActive(true);
        switch (FieldValueType)
        {
            case EFieldValueType.Array:
            case EFieldValueType.List:
            case EFieldValueType.Dict:
                _DrawContainerElement();
                // Closing hid the create button, so it is shown again for collections.
                Button_CreatEleBtn.gameObject.SetActive(true);
                break;
            default:
                _DrawChildType();
                break;
        }
    }

    public void RefeshOpenBtnDisplay()
    {
        if (_isOpen)
        {
            Button_OpenType.transform.GetComponentInChildren<Text>().text = "关闭";
        }
        else
        {
            Button_OpenType.transform.GetComponentInChildren<Text>().text = "展开";
        }
    }

    public void OnClickDelElement(UIDrawContainerElement element)
    {
        // Dictionaries are left unchanged and not redrawn.
        if (FieldValueType == EFieldValueType.Dict)
            return;

        int delIndex = element.ShowIndex;

        // For a list, RemoveAt shifts every later item down by one.
        if (FieldValueType == EFieldValueType.List)
        {
            IList curIList = _thisValue as IList;
            curIList.RemoveAt(delIndex);
        }
        else if (FieldValueType == EFieldValueType.Array)
        {
            Array curArray = _thisValue as Array;
            // An array keeps its length, so later slots move left and the last becomes null:
            // [a,b,c] deleting 0 gives i=0 null at 0, i=1 b to 0, i=2 c to 1 and null at 2, i.e.
            // [b,c,null].
            for (int i = delIndex; i < curArray.Length; i++)
            {
                if (i > delIndex)
                {
                    object curValue = curArray.GetValue(i);
                    curArray.SetValue(curValue, i - 1);
                }

                if (i == delIndex || i == curArray.Length - 1)
                {
                    curArray.SetValue(null, i);
                }
            }
        }
        
        // All rows are rebuilt because every later element's ShowIndex has shifted.
        ClearContainerElement();
        _DrawContainerElement();
    }

    /// <summary>
    /// 点击创建新数据
    /// </summary>
    public void OnClickCreatContainerValue()
    {
        Debug.Log("点击新建按钮");
        Button_OpenType.gameObject.SetActive(true);
        // A null field is created first and stored into the parent; otherwise the existing
        // collection is appended to.
        if (_thisValue == null)
        {
            if (PartenObj == null || ShowField == null)
            {
                Debug.LogError("父级节点为空，无法进行创建");
                return;
            }
            
            // Array types cannot be made through a parameterless constructor, so arrays start with
            // length 0; other types go through Activator.CreateInstance.
            var createValue = ShowField.FieldType.IsArray
                ? Array.CreateInstance(ShowField.FieldType.GetElementType(), 0)
                : Activator.CreateInstance(ShowField.FieldType);
            Mod_TypeReflectionManager.SetReflectTypeValue(PartenObj,createValue, ShowField);
            _thisValue = createValue;
            Button_CreatEleBtn.gameObject.SetActive(false);
            // Opens the new value straight away; the create button is hidden just before, and for
            // collections opening shows it again.
            OnClickOpenBtn();
        }
        else
        {
            switch (FieldValueType)
            {
                case EFieldValueType.List:
                    //List
                    var curGenericTypeArguments = _thisValue.GetType().GenericTypeArguments[0];
                    IList curIList = _thisValue as IList;
                    // Strings are handled inside this branch because Activator cannot construct a
                    // string, so an empty string is added instead.
                    if (Mod_TypeReflectionManager.CheckTypeIsValueType(curGenericTypeArguments))
                    {
                        //如果是值类型,进行基础类型判定
                        if (curGenericTypeArguments == typeof(string))
                        {
                            curIList.Add(string.Empty);
                        }
                        else
                        {
                            // Any value-type element other than string is added as its type's default value.
                            curIList.Add(Activator.CreateInstance(curGenericTypeArguments));
                        }
                    }
                    else
                    {
                        //如果是列表元素类型-，需要进行选择界面
                        if (_CheckInterludeCheck(curGenericTypeArguments))
                        {
                            //条件基类-判断
                            if (!Dropdown_OptDrop.gameObject.activeSelf)
                            {
                                _CreatChooseTypeDrop(typeof(InterludeEvent.BaseCheck));
                                return;
                            }
                        }
                        else if (_CheckInterludeOpt(curGenericTypeArguments))
                        {
                            //操作基类-判断
                            if (!Dropdown_OptDrop.gameObject.activeSelf)
                            {
                                _CreatChooseTypeDrop(typeof(InterludeEvent.InterludeBaseOption));
                                return;
                            }
                        }

                        // With the dropdown shown but no derived types found, _drawTypeList is
                        // null and the declared item type is created instead.
                        if (Dropdown_OptDrop.gameObject.activeSelf && _drawTypeList != null)
                        {
                            // _selectTypeIndex holds the last value from OnChangeTypeChoose,
                            // starting at 0, and is not reset when the dropdown is rebuilt.
                            object createTypeObj = Activator.CreateInstance(_drawTypeList[_selectTypeIndex]);
                            curIList.Add(createTypeObj);
                        }
                        else
                        {
                            //实例化对象
                            var createTypeObj = Activator.CreateInstance(curGenericTypeArguments);
                            //添加到列表
                            curIList.Add(createTypeObj);
                        }
                        //无选择类型可以创建
                        Dropdown_OptDrop.gameObject.SetActive(false);
                        // Hiding the dropdown and dropping the list makes the next add ask for a
                        // type again.
                        _drawTypeList = null;
                       
                    }
                    //刷新界面
                    OnClickOpenBtn();
                    // Two toggles redraw an open row with the new item, since closing recycles the
                    // rows and opening rebuilds them; a closed row opens and then closes again.
                    OnClickOpenBtn();
                    break;
                case EFieldValueType.Dict:
                    // Dictionaries and arrays only log an error and add nothing.
                    Debug.LogError("字典暂时未实装新建功能");
                    break;
                case EFieldValueType.Array:
                    Debug.LogError("数组暂时未实装新建功能");
                    break;
                default:
                    Debug.LogError("其他类型-新建功能错误");
                    break;
            }
        }
    }
    #endregion
    
    #region 绘制方法

    /// <summary>
    /// 绘制实例类型
    /// </summary>
    private void _DrawChildType()
    {
        //根据 FieldData 获取实例化对象
        //获取对象的成员对象，包括自定义回合数据
        if (this.DrawData == null || _thisValue == null)
        {
            GameHelper.MyDebug("空值-无法进行展开");
            return;
        }
        // Each child row reads its value from _thisValue, so child edits are written into that
        // instance.
        List<TypeDrawElementData> datas = Mod_TypeReflectionManager.GetDrawTypeField(_thisValue);
        if(datas == null || datas.Count <= 0)
            return;
        for (int i = 0; i < datas.Count; i++)
        {
            //生成节点
            UIDrawTypeElement go = Pool_DrawTypePool.Alloc<UIDrawTypeElement>();
            TypeDrawElementData drawData = datas[i];
            go.Fresh(drawData);
            //添加到缓存容器
            _childElements.Add(go);
        }
    }

    /// <summary>
    /// 绘制容器类型
    /// </summary>
    private void _DrawContainerElement()
    {
        switch (FieldValueType)
        {
            case EFieldValueType.List:
                //List
                
                var curGenericTypeArguments = _thisValue.GetType().GenericTypeArguments[0];
                // Value-type items use input rows given the list itself, so edits go in by index;
                // other items use expandable rows.
                IList curIList = _thisValue as IList;
                
                if (Mod_TypeReflectionManager.CheckTypeIsValueType(curGenericTypeArguments))
                {
                    //如果是基础类型
                    for (int i = 0; i < curIList.Count; i++)
                    {
                        //生成节点
                        UIDrawContainerElement element = Pool_DrawContainerPool.Alloc<UIDrawContainerElement>();
                        element.Fresh(curIList[i],i,_thisValue,this);
                        //添加到缓存容器
                        _containerElements.Add(element);
                    }
                    return;
                }
                //实例化对象类型
                for (int i = 0; i < curIList.Count; i++)
                {
                    //生成节点
                    UIDrawContainerElement element = Pool_DrawContainerPool.Alloc<UIDrawContainerElement>();
                    element.Fresh(curIList[i],i,this);
                    //添加到缓存容器
                    _containerElements.Add(element);
                }
                
                break;
            case EFieldValueType.Array:
                Array curArray = _thisValue as Array;
                for (int i = 0; i < curArray.Length; i++)
                {
                    // Null slots, such as those left by a delete, are skipped but keep their
                    // index, so [b,c,null] gives rows 0 and 1.
                    object curArrayElementValue = curArray.GetValue(i);
                    if (curArrayElementValue == null)
                    {
                        continue;
                    }
                    //生成节点
                    UIDrawContainerElement element = Pool_DrawContainerPool.Alloc<UIDrawContainerElement>();
                    element.Fresh(curArrayElementValue,i,this);
                    //添加到缓存容器
                    _containerElements.Add(element);
                }
                
                break;
            
            case EFieldValueType.Dict:
                // Dictionaries draw no element rows.
                Debug.Log("字典不进行处理");
                break;
        }
    }
    
    #endregion

    #region 显示设置方法
    

    /// <summary>
    /// 设置显示字段
    /// </summary>
    private void _SetFieldTypeName(System.Reflection.FieldInfo tarField)
    {
        // Writes the label into the type-name text used by the input, toggle and enum rows.
        LabelTextAttribute valueText = Mod_TypeReflectionManager.GetLabelText(tarField);
        if (valueText != null)
        {
            Text_TypeName.text = valueText.Text;
        }
        else
        {
            Text_TypeName.text = tarField.Name ;
        }
    }
    
    /// <summary>
    /// 设置显示字段
    /// </summary>
    private void _SetFieldTypeName(System.Reflection.FieldInfo tarField,string showText)
    {
        // The two-argument form writes "label:value" into the class-name text instead.
        LabelTextAttribute valueText = Mod_TypeReflectionManager.GetLabelText(tarField);
        if (valueText != null)
        {
            Text_ClassName.text = valueText.Text + ":" + showText;
        }
        else
        {
            Text_ClassName.text = tarField.Name + ":" + showText;
        }
    }

    /// <summary>
    /// 设置显示字段-类
    /// </summary>
    private void _SetFieldTypeClassName(System.Reflection.FieldInfo tarField)
    {
        // Used by container and class rows, whose label sits in the class-name text.
        LabelTextAttribute valueText = Mod_TypeReflectionManager.GetLabelText(tarField);
        if (valueText != null)
        {
            Text_ClassName.text = valueText.Text;
        }
        else
        {
            Text_ClassName.text = tarField.Name;
        }
    }
    
    /// <summary>
    /// 设置显示字段-类
    /// </summary>
    private void _SetNoneTypeName(System.Reflection.FieldInfo tarField)
    {
        LabelTextAttribute valueText = Mod_TypeReflectionManager.GetLabelText(tarField);
        if (valueText != null)
        {
            // Falls back from the attribute label to the field name, then to a fixed text when
            // there is no field at all.
            Text_ClassName.text = valueText.Text + ":None";
        }
        else if(tarField != null)
        {
            Text_ClassName.text = tarField.Name + ":None";
        }
        else
        {
            Text_ClassName.text = "无数据";
        }
    }

    /// <summary>
    /// 进行显示节点切换
    /// </summary>
    public void SwitchFieldModeDisplay(EFieldValueType fieldValueType)
    {
        //关闭所有UI显示
        _CloseAllUI();
            
        //获取当前类型枚举值
        switch (fieldValueType)
        {
            //输入框-基础类型
            case EFieldValueType.Int:
            case EFieldValueType.Float:
            case EFieldValueType.String:
                // _CloseAllUI runs first so widgets left from a previous field type on a pooled
                // row do not stay visible; Int, Float and String share the label and input box.
                Text_TypeName.gameObject.SetActive(true);
                InputField_TypeInput.gameObject.SetActive(true);
                break;
            //开关
            case EFieldValueType.Bool:
                Text_TypeName.gameObject.SetActive(true);
                Toggle_BoolType.gameObject.SetActive(true);
                break;
            //下拉菜单
            case EFieldValueType.Enum:
                Text_ClassName.gameObject.SetActive(true);
                Dropdown_EnumDrop.gameObject.SetActive(true);
                break;
            //容器类型
            case EFieldValueType.List:
            case EFieldValueType.Dict:
            case EFieldValueType.Array:
                Text_ClassName.gameObject.SetActive(true);
                Button_OpenType.gameObject.SetActive(true);
                //如果当前值为空，为容器类型初始化
                if (_thisValue == null)
                {
                    // A null collection hides the expand button and returns; Fresh then shows the
                    // create button.
                    Button_OpenType.gameObject.SetActive(false);
                    return;
                }
               
                break;
            
            //实例类型展开
            default:
                Text_ClassName.gameObject.SetActive(true);
                Button_OpenType.gameObject.SetActive(true);
                //如果当前值为空，进行实例化对象展开
                if (_thisValue == null)
                {
                    // A null class value swaps the expand button for the create button.
                    Button_OpenType.gameObject.SetActive(false);
                    Button_CreatEleBtn.gameObject.SetActive(true);
                }
                break;
        }
    }


    /// <summary>
    /// 获取容器类型的数量 - 未细分类型，会出现空值
    /// </summary>
    private int _GetContainerNum(object tarValue)
    {
        if (tarValue == null)
        {
            return 0;
        }
        //以List类型为例
        IList curIList = tarValue as IList;
        // Arrays implement IList, so they return here with their length; the Array branch below
        // only catches arrays that fail this cast.
        if (curIList != null)
        {
            return curIList.Count;
        }
        //以Array类型为例
        Array curArray = tarValue as Array;
        if (curArray != null)
        {
            return curArray.Length;
        }
        //以Dictionary类型为例
        IDictionary curIDict = tarValue as IDictionary;
        // Dictionaries are counted through IDictionary; any other type counts as 0.
        if (curIDict != null)
        {
            return curIDict.Count;
        }
        return 0;
    }
    
    /// <summary>
    /// 关闭所有节点元素
    /// </summary>
    private void _CloseAllUI()
    {
        // Trans_InputMode itself is left active; only the widgets inside it and the row's other
        // widgets are hidden.
        Text_TypeName.gameObject.SetActive(false);
        InputField_TypeInput.gameObject.SetActive(false);
        Text_ClassName.gameObject.SetActive(false);
        Dropdown_EnumDrop.gameObject.SetActive(false);
        Toggle_BoolType.gameObject.SetActive(false);
        Button_OpenType.gameObject.SetActive(false);
        Trans_GroupTrans.gameObject.SetActive(false);
        Button_CreatEleBtn.gameObject.SetActive(false);
        Dropdown_OptDrop.gameObject.SetActive(false);
    }
    
    #endregion

    #region 工具
    

    /// <summary>
    /// 清除子项显示
    /// </summary>
    public void ClearElement()
    {
        for (int i = 0; i < _childElements.Count; i++)
        {
            // Each child's own field rows are cleared before it is recycled; only ClearElement is
            // called on it here, not ClearContainerElement.
            _childElements[i].ClearElement();
            Pool_DrawTypePool.Recycle(_childElements[i].transform);
        }
        _childElements.Clear();
    }
    
    /// <summary>
    /// 清除子项显示
    /// </summary>
    public void ClearContainerElement()
    {
        for (int i = 0; i < _containerElements.Count; i++)
        {
            // Each element row first recycles any field rows it has expanded.
            _containerElements[i].ClearElement();
            Pool_DrawContainerPool.Recycle(_containerElements[i].transform);
        }
        _containerElements.Clear();
    }

    #endregion

    #region 工具方法


    /// <summary>
    /// 检测是否是-列表元素类型
    /// </summary>
    private bool _CheckInterludeCheck(Type checkType)
    {
        Type checkBaseType = typeof(InterludeEvent.IInterludeBranchCheck);
            
        // True when checkType can be assigned to IInterludeBranchCheck, i.e. it is that type or
        // implements or derives from it.
        bool isSubClass = checkBaseType.IsAssignableFrom(checkType);
        if (isSubClass)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测是否是-选项类型
    /// </summary>
    private bool _CheckInterludeOpt(Type tarType)
    {
        Type baseType = typeof(InterludeEvent.InterludeBaseOption);
        // True only when tarType is InterludeBaseOption itself or one of the classes it derives
        // from, per the direction of IsSubclassOf.
        if (baseType.IsSubclassOf(tarType) || (baseType.Equals(tarType)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 创建选择类型节点
    /// </summary>
    private void _CreatChooseTypeDrop(Type baseType)
    {
        // The dropdown is made visible before the search, so if no derived types exist it stays
        // visible with _drawTypeList null.
        Dropdown_OptDrop.gameObject.SetActive(true);
        //检测剧本分支条件
        List<Type> resultTypes = Mod_TypeReflectionManager.GetAllDerivedTypes(baseType);

        if (resultTypes.Count <= 0)
        {
            Debug.LogError("未找寻到对应子类");
            return;
        }
        _drawTypeList = resultTypes;
        //设置选项列表
            
        Dropdown_OptDrop.options.Clear();
        Dropdown_OptDrop.onValueChanged.RemoveAllListeners();
            
        for (int i = 0; i < resultTypes.Count; i++)
        {
            //获取命名
            var opetionData = new Dropdown.OptionData();
            // Options are added in the order of _drawTypeList, so a dropdown index maps straight
            // to a type; names come from LabelText or else the type name.
            LabelTextAttribute valueText = Mod_TypeReflectionManager.GetLabelText(resultTypes[i]);
            if (valueText != null)
            {
                opetionData.text = valueText.Text;
            }
            else
            {
                opetionData.text = resultTypes[i].Name ;
            }
            Dropdown_OptDrop.options.Add(opetionData);
        }
        // The handler is added after the options are filled; if the user never changes the
        // dropdown it does not fire and _selectTypeIndex keeps its earlier value.
        Dropdown_OptDrop.onValueChanged.AddListener(OnChangeTypeChoose);
    }
    
    #endregion

    public void Awake()
    {
        // References are found by child path under this object, so Fresh depends on Awake having
        // run and on the prefab keeping these names.
        Pool_DrawTypePool = this.gameObject.transform.Find("Pool_DrawTypePool").GetComponent<FastPrefabPool>();
        Pool_DrawContainerPool = this.gameObject.transform.Find("Pool_DrawContainerPool").GetComponent<FastPrefabPool>();
        Trans_InputMode = this.gameObject.transform.Find("Trans_InputMode").GetComponent<Transform>();
        Text_TypeName = this.gameObject.transform.Find("Trans_InputMode/Text_TypeName").GetComponent<Text>();
        InputField_TypeInput = this.gameObject.transform.Find("Trans_InputMode/InputField_TypeInput").GetComponent<InputField>();
        Dropdown_EnumDrop = this.gameObject.transform.Find("Trans_InputMode/Dropdown_EnumDrop").GetComponent<Dropdown>();
        Toggle_BoolType = this.gameObject.transform.Find("Trans_InputMode/Toggle_BoolType").GetComponent<Toggle>();
        Text_ClassName = this.gameObject.transform.Find("Text_ClassName").GetComponent<Text>();
        Button_OpenType = this.gameObject.transform.Find("Button_OpenType").GetComponent<Button>();
        Trans_GroupTrans = this.gameObject.transform.Find("Trans_GroupTrans").GetComponent<Transform>();
        Dropdown_OptDrop = this.gameObject.transform.Find("Dropdown_OptDrop").GetComponent<Dropdown>();
        Button_CreatEleBtn = this.gameObject.transform.Find("Button_CreatEleBtn").GetComponent<Button>();
    }
}
