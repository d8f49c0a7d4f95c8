/*
 * Builds and tracks the pooled widgets of a reflection-driven visual editor, plus a shared store
 * for fold and tab state. UIVEContainerHeleper keys fold state by a path of container names joined
 * with '|', and keys tab selection by a type's name, both held in one static record until
 * ClearFoldData. UIVisualElementPool takes each widget from a FastPrefabPool child found in Awake,
 * refreshes it, and adds it to AllVEEles so Clear can release them together. DrawTypeUI reads an
 * object's fields through Mod_TypeReflectionManager and turns each into an input, switch, enum
 * box, bound combobox, fold, type picker or tab group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public static class UIVEContainerHeleper
{
    public static VisualEditorFoldRecord EditorFoldData = new VisualEditorFoldRecord();//用来记录当前编辑器的Flag信息

    /// <summary>
    /// Points every component that also carries an I_VEContainer at tarParent; components without
    /// one are skipped. The parent link set here is what GetContainerFlaginfoStr later walks to
    /// build fold keys.
    /// </summary>
    public static void SetEleContainerParent(List<I_VEComponent> components, I_VEContainer tarParent)
    {
        for (int i = 0; i < components.Count; i++)
        {
            I_VEContainer veContainer = components[i].GetEleTrs().GetComponent<I_VEContainer>();
            if (veContainer != null)
            {
                veContainer.SetParentContainer(tarParent);
            }
        }
    }

    /// <summary>
    /// Builds a key by prepending ancestor names with '|'. A container C under B under A gives "C",
    /// then "B|C", then "A|B|C". The walk stops at the first null parent.
    /// </summary>
    public static string GetContainerFlaginfoStr(I_VEContainer container)
    {
        string flagInfo = string.Empty;
        flagInfo = container.GetEleName();
        I_VEContainer parentCon = container.GetParentContainer();
        I_VEContainer beforeVe = null;
        while (parentCon != null)
        {
            flagInfo = parentCon.GetEleName() + "|" + flagInfo;
            parentCon = parentCon.GetParentContainer();
            // Each new parent is compared with the one reached in the step before. A container
            // that returns itself as its parent therefore ends the walk with an error log instead
            // of looping, and its name then appears more than once in the key.
            if (beforeVe != null)
            {
                if (beforeVe == parentCon)
                {
                    Debug.LogError("出现重复的父级信息"+container.GetEleName());
                    break;
                }
            }

            beforeVe = parentCon;
        }

        return flagInfo;
    }

    /// <summary>
    /// Because the key is the full name path, two containers with the same name under different
    /// parents keep separate fold states.
    /// </summary>
    public static bool GetFoldState(I_VEContainer container)
    {
        string flagInfo = GetContainerFlaginfoStr(container);
        return EditorFoldData.GetFoldState(flagInfo);
    }

    public static void SetFoldState(I_VEContainer container, bool foldState)
    {
        string flagInfo = GetContainerFlaginfoStr(container);
        EditorFoldData.SetFoldState(flagInfo, foldState);
    }

    /// <summary>
    /// A null type returns an empty string without touching the record. Selection is keyed by
    /// Type.Name only, so types with the same simple name in different namespaces share one entry.
    /// </summary>
    public static string GetTabSelectName(System.Type tarType)
    {
        string selectName = string.Empty;
        if (tarType == null)
        {
            return selectName;
        }

        selectName = tarType.Name;
        return EditorFoldData.GetTabSelectName(selectName);
    }

    public static void SetTabSelectName(System.Type tarType,string childTabName)
    {
     
        // A null type is ignored and nothing is stored.
        if (tarType == null)
        {
            return;
        }

        string selectName = tarType.Name;
        EditorFoldData.SetTabSelectName(selectName, childTabName);
    }


    public static void ClearFoldData()
    {
        EditorFoldData.Clear();
    }
}

[ResourceConfig("UI/Prefabs/VisualEditor/UIVisualElementPool", false)]
public class UIVisualElementPool : PrefabSingleton<UIVisualElementPool>
{
    public List<I_VEComponent> AllVEEles = new List<I_VEComponent>(); //用来存储所有的UIElement,并且统一回收的方法

    #region Generate

    public FastPrefabPool Pool_InputField;
    public FastPrefabPool Pool_Tabs;
    public FastPrefabPool Pool_Tabs_Child;
    public FastPrefabPool Pool_ComboboxEnum;
    public FastPrefabPool Pool_Accordion;
    public FastPrefabPool Pool_Switch;
    public FastPrefabPool Pool_ComboboxInputField;
    public FastPrefabPool Pool_DoubleField;
    public FastPrefabPool Pool_Button;
    public FastPrefabPool Pool_Head;
    public FastPrefabPool Pool_ContentFold;
    public FastPrefabPool Pool_Content;

    #endregion

    #region UI

    #region UI-Vector

    /// <summary>
    /// Adds a header and a double-input row bound to showTrs, and registers both for Clear. Nothing
    /// is returned, so callers can reach them only through AllVEEles.
    /// </summary>
    public void CreatVectorContent(Transform parnetTrs,Transform showTrs, string headName)
    {
        UI_VE_Accordion_Header headEle = this.Pool_Head.Alloc<UI_VE_Accordion_Header>(parnetTrs);
        headEle.Fresh(headName);
        AllVEEles.Add(headEle);
        UI_VE_DoubleInput doubleFiled = Pool_DoubleField.Alloc<UI_VE_DoubleInput>(parnetTrs);
        doubleFiled.Fresh(showTrs);
        AllVEEles.Add(doubleFiled);
    }

    #endregion

    #region UI

    public UI_VE_Accordion CreatFirstClassContent(Transform parent,string name,UnityAction<string> onChange)
    {
        UI_VE_Accordion accordion = Pool_Accordion.Alloc<UI_VE_Accordion>(parent);
        accordion.Fresh(name,onChange);
        AllVEEles.Add(accordion);
        return accordion;
    }

    public UI_VE_Accordion_Content CreatContent(Transform parent)
    {
        UI_VE_Accordion_Content content = Pool_Content.Alloc<UI_VE_Accordion_Content>(parent);
        AllVEEles.Add(content);
        return content;
    }

    public UI_VE_InputField CreateInputField(Transform parent,string value,UnityAction<string> onChange)
    {
        UI_VE_InputField inputField = Pool_InputField.Alloc<UI_VE_InputField>(parent);
        inputField.Fresh(value, onChange);
        AllVEEles.Add(inputField);
        return inputField;
    }
    
    #endregion

    #region Clear

    /// <summary>
    /// Every registered element is cleared before the list itself is emptied, so a second call
    /// finds nothing left to release.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < AllVEEles.Count; i++)
        {
            AllVEEles[i].Clear(); //清理会把其行为绑定的生成物也清理掉
        }

        AllVEEles.Clear();
    }

    /// <summary>
    /// Searches from the end and unregisters only the last matching entry, without calling its
    /// Clear. An element that is not in the list leaves AllVEEles unchanged.
    /// </summary>
    public void ClearTarEle(I_VEComponent vEComponent)
    {
        for (int i = AllVEEles.Count-1; i >= 0; i--)
        {
            if (AllVEEles[i] == vEComponent)
            {
                AllVEEles.RemoveAt(i); //调整中间会涉及相关的ALLelement
                return;
            }
        }
        
    }
    
    #endregion

    #region DrawType

    /// <summary>
    /// With no tab groups, every field is drawn flat. Otherwise the untabbed fields are drawn first
    /// and all named groups go into one UI_VE_Tabs element. The result then holds the untabbed
    /// elements followed by that tab element.
    /// </summary>
    public List<I_VEComponent> DrawTypeUI(object tarObj,Transform parent,UnityAction<I_VEComponent> onCreat=null)
    {
        List<I_VEComponent> drawEles = new List<I_VEComponent>();
        List<TypeDrawElementData> showData = Mod_TypeReflectionManager.GetDrawTypeField(tarObj);
        List<TabGroupSplitData> tabGroups = Mod_TypeReflectionManager.GetTabGroups(showData);
        if (tabGroups.Count <= 0)
        {
            drawEles = this.DrawTypeUI(showData,parent,onCreat);
        }
        else
        {
            // When an untabbed group exists it is drawn from tabGroups[0], so that group is
            // expected to come first in GetTabGroups' result.
            if (tabGroups.Find((o) => string.IsNullOrEmpty( o.TabName)) != null)
            {
                var noneTab = this.DrawTypeUI(tabGroups[0].DrawDatas, parent, onCreat);
                drawEles.AddRange(noneTab);
            }

            // DrawTab is called even when no named group remains, and then gets an empty list. The
            // object's runtime type is passed along with the groups.
            UI_VE_Tabs tabEle = DrawTab(parent, tabGroups.Where((o) => string.IsNullOrEmpty(o.TabName) == false).ToList(),tarObj.GetType());
            drawEles.Add(tabEle);
        }


        return drawEles;
    }

    /// <summary>
    /// Elements come back in the order of drawData, minus any field DrawEleData has no widget for.
    /// onCreat reaches only the type pickers made for null class fields.
    /// </summary>
    public List<I_VEComponent> DrawTypeUI(List<TypeDrawElementData> drawData,Transform parent, UnityAction<I_VEComponent> onCreat = null)
    {
        List<I_VEComponent> drawEles = new List<I_VEComponent>();
        for (int i = 0; i < drawData.Count; i++)
        {
            var data = drawData[i];
            I_VEComponent showEle =null;
            if (data.SearchInfo) //是类
            {
                // A null nested object gets a type picker; a non-null one gets a fold for its
                // contents.
                if (data.FieldInfo.GetValue(data.ParentValue) == null)
                {
                    showEle = this.DrawEmptyEle(data, parent,onCreat);
                }
                else
                {
                    showEle = this.DrawFoldEle(data, parent);
                }
            }
            else
            {
                showEle = this.DrawEleData(data, parent);
            }

            // Null means the field type has no widget, so nothing is added for that field.
            if (showEle != null)
            {
                drawEles.Add(showEle);
            }
        }
        return drawEles;
    }

    /// <summary>
    /// A RuntimeBindAttribute takes precedence over the field's value type: such fields always get
    /// a combobox whose choice is written back to the field. Without one, the value type selects an
    /// input field, an enum box or a switch. Any other type returns null and allocates nothing.
    /// </summary>
    public I_VEComponent DrawEleData(TypeDrawElementData drawData, Transform parent)
    {
        EFieldValueType fieldType = Mod_TypeReflectionManager.GetFieldEnmuType(drawData.FieldInfo.FieldType);

        RuntimeBindAttribute bindAttr = Mod_TypeReflectionManager.GetValueRuntimeBindAttribute(drawData.FieldInfo);
        if (bindAttr != null)
        {
            string showName =Mod_TypeReflectionManager.GetLabName(drawData.FieldInfo);
            object showValue = drawData.FieldInfo.GetValue(drawData.ParentValue);
            // A null current value is shown as an empty string.
            if (showValue == null)
            {
                showValue = string.Empty;
            }
            UI_VE_ComboboxInputField comboboxInputField = Pool_ComboboxInputField.Alloc<UI_VE_ComboboxInputField>(parent);
            if (bindAttr.BindResourceType == EValueDropdownType.Method)
            {
                // The method is looked up by name among the public methods of the parent object's
                // runtime type. It is handed to the combobox together with that object.
                MethodInfo bindFunc = drawData.ParentValue.GetType().GetMethod(bindAttr.BindAcitionName);
          
                comboboxInputField.Fresh(showName, showValue, (touchIndex, selectObj) =>
                {
                    Mod_TypeReflectionManager.SetReflectTypeValue(drawData.ParentValue,selectObj,drawData.FieldInfo);
                }, bindFunc, drawData.ParentValue,true);
            }
            else
            {
                // For the other source types, the option list is fetched from the attribute once,
                // when the widget is drawn.
                List<object> clickDatas = bindAttr.RuntimeGetBindData(bindAttr.BindResourceType);
                comboboxInputField.Fresh(showName, showValue, (touchIndex, selectObj) =>           {
                    Mod_TypeReflectionManager.SetReflectTypeValue(drawData.ParentValue,selectObj,drawData.FieldInfo);
                },clickDatas,true);
            }

            AllVEEles.Add(comboboxInputField);
            return comboboxInputField;
        }

        switch (fieldType)
        {
            case EFieldValueType.Int:
            case EFieldValueType.UInt:
            case EFieldValueType.Float:
            case EFieldValueType.String:
                UI_VE_InputField inputField = Pool_InputField.Alloc<UI_VE_InputField>(parent);
                AllVEEles.Add(inputField);
                inputField.Fresh(drawData,fieldType);
                return inputField;

            case EFieldValueType.Enum:
                return DrawEnumBoxEle(drawData, parent);
            case EFieldValueType.Bool:
                UI_VE_Switch switchEle = Pool_Switch.Alloc<UI_VE_Switch>(parent);
                AllVEEles.Add(switchEle);
                switchEle.Fresh(drawData,EFieldValueType.Bool);
                return switchEle;
            default:
                break;
        }

        return null;
    }

    public UI_VE_Accordion_Fold DrawFoldEle(TypeDrawElementData foldData,Transform parent)
    {
        // Used for non-null nested objects. The fold is refreshed from the field data and
        // registered for Clear.
        UI_VE_Accordion_Fold bottomEle = Pool_ContentFold.Alloc<UI_VE_Accordion_Fold>(parent);
        AllVEEles.Add(bottomEle);
        bottomEle.Fresh(foldData);
        return bottomEle;
    }

    /// <summary>
    /// Variant for list items: the fold gets the item itself, its index and the delete callback
    /// instead of field data.
    /// </summary>
    public UI_VE_Accordion_Fold DrawContainerFoldEle(object containerObj,int containerIndex,Transform parent,UnityAction<int>  delCallBack)
    {
        UI_VE_Accordion_Fold bottomEle = Pool_ContentFold.Alloc<UI_VE_Accordion_Fold>(parent);
        bottomEle.Fresh(containerObj,containerIndex, delCallBack);
        AllVEEles.Add(bottomEle);
        return bottomEle;
    }

    /// <summary>
    /// The picker lists every child type of the declared field type. Choosing one creates an
    /// instance with the parameterless constructor and stores it in the field. It then draws a fold
    /// for it under the picker's parent, reports the fold through onCreat, opens it, and hands its
    /// transform to the picker's ReplaceEle.
    /// </summary>
    public UI_VE_ComboboxInputField DrawEmptyEle(TypeDrawElementData emptyTypeData, Transform parent,UnityAction<I_VEComponent> onCreat)
    {
        UI_VE_ComboboxInputField boxEle = Pool_ComboboxInputField.Alloc<UI_VE_ComboboxInputField>(parent);
        AllVEEles.Add(boxEle);
        string boxlab = Mod_TypeReflectionManager.GetLabName(emptyTypeData.FieldInfo);
        var allChilds =Mod_TypeReflectionManager.GetAllChildTypes(emptyTypeData.FieldInfo.FieldType, true);
        var showCubox =Mod_TypeReflectionManager.GetTypeNameList(allChilds);
        boxEle.Fresh(boxlab, string.Empty, (touchIndex, selectObj) =>
        {
            // Options are offset by one against allChilds: option 1 creates allChilds[0], option 2
            // creates allChilds[1].
            Type showType = allChilds[touchIndex - 1];
            object tarObject = null;
            tarObject =Activator.CreateInstance(showType);
            Mod_TypeReflectionManager.SetReflectTypeValue(emptyTypeData.ParentValue, tarObject, emptyTypeData.FieldInfo);
            var showCon = this.DrawFoldEle(emptyTypeData, boxEle.transform.parent);
            Transform replaceTrs = showCon.GetEleTrs();
            if (onCreat != null)
            {
                onCreat(showCon);
            }
            showCon.OnClickFold();
            boxEle.ReplaceEle(replaceTrs);
        }, showCubox, true);
        return boxEle;
    }

    /// <summary>
    /// A choice writes the matching entry's FieldName back to the field through
    /// SetReflectTypeValue.
    /// </summary>
    public UI_VE_ComboboxInputField DrawEnumBoxEle(TypeDrawElementData drawData, Transform parent)
    {
        UI_VE_ComboboxInputField comboboxEnum = Pool_ComboboxInputField.Alloc<UI_VE_ComboboxInputField>(parent);
        AllVEEles.Add(comboboxEnum);
        string comboLab =Mod_TypeReflectionManager.GetLabName(drawData.FieldInfo);
        List<EnumReflectData> enumNameDatas = Mod_TypeReflectionManager.GetEnumNames(drawData.FieldInfo.FieldType); //查找Enum反射出来的结果
        List<object> clickDatas = new List<object>();
        string showValue = drawData.FieldInfo.GetValue(drawData.ParentValue).ToString();
        
        for (int i = 0; i < enumNameDatas.Count; i++)
        {
            clickDatas.Add(enumNameDatas[i].NameKey);
        }
        // Enum ToString yields the member name, so a value named A shows the NameKey of the entry
        // whose FieldName is A. A value with no matching entry keeps its ToString text.
        EnumReflectData valueShow = enumNameDatas.Find((o) => o.FieldName == showValue);
        showValue = valueShow == null ? showValue : valueShow.NameKey;
        comboboxEnum.Fresh(comboLab, showValue, (touchIndex, selectObj) =>
        {
            // Unlike the type pickers, touchIndex indexes enumNameDatas directly, because
            // clickDatas was built from it in the same order.
            var data = enumNameDatas[touchIndex];
            Mod_TypeReflectionManager.SetReflectTypeValue(drawData,EFieldValueType.Enum,data.FieldName);
        }, clickDatas, false);

        return comboboxEnum;
    }

    #endregion

    #region DrawComponent

    /// <summary>
    /// Draws one input field per item, each given its index so onChange can report which item
    /// changed. An empty list draws nothing.
    /// </summary>
    public List<I_VEComponent> DrawListContainerEles(System.Collections.IList listObj,EFieldValueType valueType, UnityAction<int, string> onChange, Transform parent)
    {
        List<I_VEComponent> eles = new List<I_VEComponent>();
        for (int i = 0; i < listObj.Count; i++)
        {
            UI_VE_InputField inputField = Pool_InputField.Alloc<UI_VE_InputField>(parent);
            inputField.Fresh(i, listObj[i], valueType, onChange);
            eles.Add(inputField);
            AllVEEles.Add(inputField);
        }

        return eles;
    }

    /// <summary>
    /// The element type comes from the list's first generic argument, so listObj must be a
    /// constructed generic list such as List&lt;T&gt;. Null items get a type picker labeled with
    /// their index. Other items get a fold through DrawContainerFoldEle, which registers it itself.
    /// </summary>
    public List<I_VEComponent> DrawClassListEles(System.Collections.IList listObj, Transform parent, UnityAction<int> delCallBack, UnityAction<int, object> onChange, UnityAction<I_VEComponent> onCreat)
    {
        List<I_VEComponent> eles = new List<I_VEComponent>();
        Type emptyType = listObj.GetType().GenericTypeArguments[0];
        for (int i = 0; i < listObj.Count; i++)
        {
            if (listObj[i] == null)
            {
           
                // The index is copied because the lambda below runs later, while all iterations
                // share the loop variable i; each picker needs its own index.
                int indexValue = i;
                UI_VE_ComboboxInputField boxEle = Pool_ComboboxInputField.Alloc<UI_VE_ComboboxInputField>(parent);
                string boxlab = "Index: " + indexValue.ToString();
                List<Type> childTypes = Mod_TypeReflectionManager.GetAllChildTypes(emptyType, true);
                List<object> showCubox = Mod_TypeReflectionManager.GetTypeNameList(childTypes);
                boxEle.Fresh(boxlab, string.Empty, (touchIndex, selectObj) =>
                {
                    object tarObject = null;
                    // As in DrawEmptyEle, option 1 maps to childTypes[0].
                    Type showType = childTypes[touchIndex - 1];
                    tarObject= Activator.CreateInstance(showType);
                    // onChange stores the new object at the index before the fold is drawn.
                    // onCreat is then called without a null check, so callers must pass one
                    // whenever the list can hold nulls.
                    onChange(indexValue,tarObject);
                    UI_VE_Accordion_Fold showCon = this.DrawContainerFoldEle(tarObject,indexValue, this.transform.parent,delCallBack);
                    onCreat(showCon);
                    showCon.OnClickFold();
                    boxEle.ReplaceEle(showCon.GetEleTrs());
                }, showCubox, true);

                eles.Add(boxEle);
                AllVEEles.Add(boxEle);
            }
            else
            {
                var element = this.DrawContainerFoldEle(listObj[i], i, parent, delCallBack);
                eles.Add(element);
            }
        }

        return eles;
    }

    public UI_VE_Button DrawBtnEle(string name,Transform parent,UnityAction callBack)
    {
        UI_VE_Button btnEle = this.Pool_Button.Alloc<UI_VE_Button>(parent);
        btnEle.Fresh(name, callBack);
        this.AllVEEles.Add(btnEle);
        return btnEle;
    }
    #endregion

    #region Tabs

    /// <summary>
    /// Allocates and registers a child tab without refreshing it, so the caller fills it.
    /// </summary>
    public UI_VE_Tabs_Child  DrawTabChild(Transform parent)
    {
        UI_VE_Tabs_Child childTab = Pool_Tabs_Child.Alloc<UI_VE_Tabs_Child>(parent);
        AllVEEles.Add(childTab);
        return childTab;
    }

    public UI_VE_Tabs DrawTab(Transform parent, List<TabGroupSplitData> showData,System.Type parentType)
    {
        UI_VE_Tabs tabEle = Pool_Tabs.Alloc<UI_VE_Tabs>(parent);
        tabEle.Fresh(showData,parent,parentType);
        AllVEEles.Add(tabEle);
        return tabEle;
    }

    #endregion
    #endregion

    #region Generate
    /// <summary>
    /// Looks up each pool by its child object's name. A missing child makes Find return null, and
    /// GetComponent then throws.
    /// </summary>
    public void Awake()
    {
        this.Pool_InputField = this.gameObject.transform.Find("Pool_InputField").GetComponent<FastPrefabPool>();
        this.Pool_Tabs = this.gameObject.transform.Find("Pool_Tabs").GetComponent<FastPrefabPool>();
        this.Pool_Tabs_Child = this.gameObject.transform.Find("Pool_Tabs_Child").GetComponent<FastPrefabPool>();
        this.Pool_ComboboxEnum = this.gameObject.transform.Find("Pool_ComboboxEnum").GetComponent<FastPrefabPool>();
        this.Pool_Accordion = this.gameObject.transform.Find("Pool_Accordion").GetComponent<FastPrefabPool>();
        this.Pool_Switch = this.gameObject.transform.Find("Pool_Switch").GetComponent<FastPrefabPool>();
        this.Pool_ComboboxInputField = this.gameObject.transform.Find("Pool_ComboboxInputField").GetComponent<FastPrefabPool>();
        this.Pool_DoubleField = this.gameObject.transform.Find("Pool_DoubleField").GetComponent<FastPrefabPool>();
        this.Pool_Button = this.gameObject.transform.Find("Pool_Button").GetComponent<FastPrefabPool>();
        this.Pool_Head = this.gameObject.transform.Find("Pool_Head").GetComponent<FastPrefabPool>();
        this.Pool_ContentFold = this.gameObject.transform.Find("Pool_ContentFold").GetComponent<FastPrefabPool>();
        this.Pool_Content = this.gameObject.transform.Find("Pool_Content").GetComponent<FastPrefabPool>();
    }

    #endregion
}
