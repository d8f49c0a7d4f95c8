/*
 * Foldable UI row that edits either a reflected field or one list element, and builds its child
 * editors only while it is expanded. The two Fresh overloads choose the mode. OnClickFold switches
 * between folded and expanded, has UIVisualElementPool draw the children, and records the state
 * through UIVEContainerHeleper. Edits from children come back through OnChangeListValue,
 * OnClickAddEleData and DelContainerFunc, which write into the live IList from _GetThisListValue
 * and then redraw. Clear resets the row and recycles it into Pool_ContentFold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_VE_Accordion_Fold : MonoBehaviour,I_VEComponent,I_VEContainer
{
    public Button Button_FoldBtn;
    public Text Text_Title;
    public Button Button_DelBtn;
    public Button Button_AddBtn;
    
    /// <summary>
    /// Chooses where the displayed value comes from. ReflectFold reads ElementData's field from its
    /// parent object, and ListContainer uses ContainerObj directly.
    /// </summary>
    public EAEFoldMode FoldMode;
    public TypeDrawElementData ElementData;
    public bool IsFold;
    
    //对象所处容器
    private I_VEContainer _parentContainer;
    
    
    /// <summary>
    /// Kind of the list's element type. It stays None until a list is expanded or an element is
    /// added, and it decides how OnChangeListValue parses text and what OnClickAddEleData appends.
    /// </summary>
    public EFieldValueType ContainerValueType;
    public object ContainerObj;
    public int ContainerIndex;
   
    
    public UnityAction<int> DelAction;
    List<I_VEComponent> _childEles=new List<I_VEComponent>();
   
    
    
    /// <summary>
    /// Sets up a field row that starts folded. The add button is shown only for fields classified
    /// as List; for other fields its active state is left as Clear set it.
    /// </summary>
    public void Fresh(TypeDrawElementData data)
    {
       
        _RestContainerData();
        FoldMode=EAEFoldMode.ReflectFold;
        ElementData = data;
        Text_Title.text =Mod_TypeReflectionManager.GetLabName(data.FieldInfo);
        Button_FoldBtn.onClick.RemoveAllListeners();
        Button_FoldBtn.onClick.AddListener(OnClickFold);
        IsFold = true;
        if (Mod_TypeReflectionManager.GetFieldEnmuType(ElementData.FieldInfo.FieldType) == EFieldValueType.List)
        {
            Button_AddBtn.gameObject.SetActive(true);
            Button_AddBtn.onClick.RemoveAllListeners();
            Button_AddBtn.onClick.AddListener(OnClickAddEleData);
        }
        UpdateDelBtnState(FoldMode);
    }

    /// <summary>
    /// Sets up a list-element row. The title uses the type's label text if one is found, otherwise
    /// the type name; for example, index 2 of an unlabelled Foo gives "Index:2  Foo". tarObj must
    /// be non-null, since GetType is called on it.
    /// </summary>
    public void Fresh(object tarObj, int containerIndex, UnityAction<int> delCallBack)
    {
       
        _RestContainerData();
        FoldMode = EAEFoldMode.ListContainer;
        var attri = Mod_TypeReflectionManager.GetLabelText(tarObj.GetType());
        if (attri!=null)
        {
            Text_Title.text ="Index:"+containerIndex.ToString()+"  "+ attri.Text;
        }
        else
        {
            Text_Title.text = "Index:" + containerIndex.ToString()+ "  "+tarObj.GetType().Name;
        }

        ContainerObj = tarObj;
        ContainerIndex = containerIndex;
        IsFold = true;
        DelAction = delCallBack;
        Button_FoldBtn.onClick.RemoveAllListeners();
        Button_FoldBtn.onClick.AddListener(OnClickFold);
        UpdateDelBtnState(FoldMode);
    }

    /// <summary>
    /// Expanding resolves the value for the current FoldMode and then draws children according to
    /// the value's kind. Dict and Array values expand without any children. Collapsing releases all
    /// children.
    /// </summary>
    public void OnClickFold()
    {
        if (IsFold)
        {
            IsFold = false;
            Button_FoldBtn.transform.localRotation = Quaternion.Euler(0,0,-90);
            UIVEContainerHeleper.SetFoldState(this,IsFold);
            EFieldValueType valueType = EFieldValueType.None;
            object valueObj = null;
         
            switch (FoldMode)
            {
                case EAEFoldMode.ReflectFold:
                    object resultObj = ElementData.FieldInfo.GetValue(ElementData.ParentValue);
                    valueType = Mod_TypeReflectionManager.GetFieldEnmuType(ElementData.FieldInfo.FieldType);
                    valueObj = resultObj;
                    break;
                case EAEFoldMode.ListContainer:
                    valueType = Mod_TypeReflectionManager.GetFieldEnmuType(ContainerObj.GetType());
                    valueObj = ContainerObj;
                    break;
            }
            switch (valueType)
            {
                case EFieldValueType.List:
                    // The element type is the first generic argument, so List<int> gives int.
                    // Elements judged to be value types get inline editors that report text. Other
                    // element types get nested rows with callbacks for delete, replace and add.
                    Type tarType = valueObj.GetType().GenericTypeArguments[0];
                    ContainerValueType = Mod_TypeReflectionManager.GetFieldEnmuType(tarType);
                    
                    var listObj = valueObj as System.Collections.IList;
                    
                    if (Mod_TypeReflectionManager.CheckTypeIsValueType(tarType))
                    {
                        _childEles = PrefabSingleton<UIVisualElementPool>.Instance.DrawListContainerEles(listObj,ContainerValueType, OnChangeListValue,
                            this.transform);
                    }
                    else
                    {
                     
                        _childEles = PrefabSingleton<UIVisualElementPool>.Instance.DrawClassListEles(listObj,this.transform,DelContainerFunc,
                            OnChangeListValue,OnCreatEle);
                    }
                    
                    // Children are given this fold's own parent container, not the fold itself.
                    UIVEContainerHeleper.SetEleContainerParent(_childEles,_parentContainer);
                    
                    break;
                case EFieldValueType.Dict:
                    break;
                case EFieldValueType.Array:
                    break;
                default:
                    // The pool may report more elements later through this callback. Each one is
                    // appended, and the parent is reapplied to the whole list so the late child is
                    // included.
                    _childEles= PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI(valueObj,
                        this.transform,o =>
                        {
                            _childEles.Add(o);
                            UIVEContainerHeleper.SetEleContainerParent(_childEles,_parentContainer);
                        });
                    UIVEContainerHeleper.SetEleContainerParent(_childEles,_parentContainer);
                    
                    break;
            }
            
        }
        else
        {
            ClearChildEle();
            IsFold = true;
            Button_FoldBtn.transform.localRotation = Quaternion.identity;
            UIVEContainerHeleper.SetFoldState(this,IsFold);
        }
    }


    /// <summary>
    /// Only ClassContainer and ListContainer modes show a delete button. Every other mode hides it
    /// and drops its listeners, so a reused row keeps no old handler.
    /// </summary>
    public void UpdateDelBtnState(EAEFoldMode tarMode)
    {
        switch (tarMode)
        {
            case EAEFoldMode.ClassContainer:
            case EAEFoldMode.ListContainer:
                
                Button_DelBtn.gameObject.SetActive(true);
                Button_DelBtn.onClick.RemoveAllListeners();
                Button_DelBtn.onClick.AddListener(OnClickDelBtn);
                break;
            default:
                Button_DelBtn.gameObject.SetActive(false);
                Button_DelBtn.onClick.RemoveAllListeners();
                break;
        }
    }

    public void OnClickDelBtn()
    {
        DelAction.Invoke(ContainerIndex);
    }
    /// <summary>
    /// Removes the element at tarIndex from the live list and rebuilds every child. For example,
    /// deleting index 1 from [a,b,c] leaves [a,c] and draws two rows.
    /// </summary>
    public void DelContainerFunc(int tarIndex)
    {
        System.Collections.IList listObj = _GetThisListValue();
        if (listObj == null)
        {
            Debug.LogError("删除容器内容失败");
            return;
        }
        
        listObj.RemoveAt(tarIndex);
        
        
        UpdateChildEle(listObj);
    }

    /// <summary>
    /// Rebuilds from scratch; the value-type branch depends on ContainerValueType having been set
    /// already.
    /// </summary>
    public void UpdateChildEle(System.Collections.IList tarObj)
    {
        ClearChildEle();
        if (Mod_TypeReflectionManager.CheckTypeIsValueType(tarObj.GetType().GenericTypeArguments[0]))
        {
            _childEles = PrefabSingleton<UIVisualElementPool>.Instance.DrawListContainerEles(tarObj,ContainerValueType, OnChangeListValue,
                this.transform);
        }
        else
        {
                     
            _childEles = PrefabSingleton<UIVisualElementPool>.Instance.DrawClassListEles(tarObj,this.transform,DelContainerFunc,
                OnChangeListValue,OnCreatEle);
        }
        UIVEContainerHeleper.SetEleContainerParent(_childEles,_parentContainer);
    }

    /// <summary>
    /// Each child is cleared before it is handed to ClearTarEle. The list is emptied afterwards so
    /// the next expand starts with no children.
    /// </summary>
    public void ClearChildEle()
    {
        for (int i = 0; i < _childEles.Count; i++)
        {
            _childEles[i].Clear();
            PrefabSingleton<UIVisualElementPool>.Instance.ClearTarEle(_childEles[i]);
            
        }
        
        _childEles.Clear();
    }
    private void _RestContainerData()
    {
        ContainerObj = null;
        ContainerIndex = 0;
            
        ContainerValueType = EFieldValueType.None;
    }
    
    /// <summary>
    /// Restores the folded, empty state that the next Fresh expects, detaches the row from its
    /// parent and releases its children before recycling it.
    /// </summary>
    public void Clear()
    {
        _RestContainerData();
        IsFold = true;
        Button_AddBtn.gameObject.SetActive(false);
        Button_AddBtn.onClick.RemoveAllListeners();
        Button_DelBtn.onClick.RemoveAllListeners();
        Button_FoldBtn.transform.localRotation = Quaternion.identity;
        _parentContainer = null;
        
        ClearChildEle();
        //签底Pool回收
        PrefabSingleton<UIVisualElementPool>.Instance.Pool_ContentFold.Recycle(transform);
    }
    public Transform GetEleTrs() {return transform;}
    /// <summary>
    /// Text from an inline editor is converted according to ContainerValueType and stored at
    /// tarIndex. Kinds other than Int, UInt, Float and String are ignored, and nothing happens if
    /// no list can be resolved.
    /// </summary>
    public void OnChangeListValue(int tarIndex,string inputStr)
    {
        System.Collections.IList listValue = _GetThisListValue();
        if (listValue == null)
        {
            return;
        }
        switch (ContainerValueType)
        {

            case EFieldValueType.Int:
                int resultInt = Mod_TypeReflectionManager.ObjectRangeInt(inputStr);
                listValue[tarIndex] = resultInt;
                break;
            case EFieldValueType.UInt:
                uint resultUInt =Mod_TypeReflectionManager.ObjectRangeUInt(inputStr);
                listValue[tarIndex] = resultUInt;
                break;
            case EFieldValueType.Float:
                float resultFloat =Mod_TypeReflectionManager.ObjectToFloat(inputStr);
                listValue[tarIndex] = resultFloat;
                break;
            case EFieldValueType.String:
                listValue[tarIndex] = inputStr;
                break;
           
          
        }
        
    }

    public void OnChangeListValue(int tarIndex, object tarObj)
    {
        System.Collections.IList listValue = _GetThisListValue();
        if (listValue == null)
        {
            return;
        }

        listValue[tarIndex] = tarObj;

    }

    public void OnCreatEle(I_VEComponent childerEle)
    {
        _childEles.Add(childerEle);
    }
    /// <summary>
    /// Appends a default element: 0, 0u, 0f or an empty string for the simple kinds, and null
    /// otherwise, so List&lt;int&gt; [3,5] becomes [3,5,0]. If ContainerValueType is still None, it
    /// is derived from the element type first. A folded row is then expanded, and an open row is
    /// redrawn.
    /// </summary>
    public void OnClickAddEleData()
    {
       
        System.Collections.IList listValue = _GetThisListValue();
        if (listValue == null)
        {
            return;
        }
        if (ContainerValueType == EFieldValueType.None)
        {
            Type elementType = listValue.GetType().GenericTypeArguments[0];
            if (Mod_TypeReflectionManager.CheckTypeIsValueType(elementType))
            {
                ContainerValueType = Mod_TypeReflectionManager.GetFieldEnmuType(elementType);
            }
        }
        switch (ContainerValueType)
        {

            case EFieldValueType.Int:
                int resultInt = 0;
                listValue.Add(resultInt);
                break;
            case EFieldValueType.UInt:
                uint resultUInt =0;
                listValue.Add(resultUInt);
                break;
            case EFieldValueType.Float:
                float resultFloat =0;
                listValue.Add(resultFloat);
                break;
            case EFieldValueType.String:
                string str = string.Empty;
                listValue.Add(str);
                break;
            case EFieldValueType.None:
                Type _childerenType = listValue.GetType().GenericTypeArguments[0];
                if (_childerenType != null)
                {
                    listValue.Add(null);
                }
                else
                {
                    return;
                }
                break;
            
        }
        
        if (IsFold)
        {
            OnClickFold();
        }
        else
        {
            UpdateChildEle(listValue);
        }

    }
    /// <summary>
    /// Uses ContainerObj when it is set and otherwise reads the field from ElementData's parent.
    /// The result is null if the value is not an IList.
    /// </summary>
    private System.Collections.IList _GetThisListValue()
    {
        System.Collections.IList listValue =null;
        if (ContainerObj != null)
        {
            listValue = ContainerObj as System.Collections.IList;
        }
        else
        {
            listValue = ElementData.FieldInfo.GetValue(ElementData.ParentValue) as System.Collections.IList;
        }

        return listValue;
    }
    public string GetEleName()
    {
        string eleName =string.Empty;
        switch (FoldMode)
        {
            case EAEFoldMode.ReflectFold:
                eleName = ElementData.FieldInfo.Name;
                break;
            case EAEFoldMode.ListContainer:
                eleName =ContainerIndex.ToString();
                break;
            
        }
        return eleName;
    }

    /// <summary>
    /// This only opens rows. If the row is folded but UIVEContainerHeleper reports it as expanded,
    /// OnClickFold rebuilds its children.
    /// </summary>
    public void UpdateFoldState()
    {
        bool state = UIVEContainerHeleper.GetFoldState(this);
        if (IsFold == true)
        {
            if (state == false)
            {
                //展开
               
                OnClickFold();
            }
        }
    }
    public I_VEContainer GetParentContainer() { return _parentContainer;}
    /// <summary>
    /// The parent must be stored before UpdateFoldState, because expanding passes _parentContainer
    /// on to the new children.
    /// </summary>
    public void SetParentContainer(I_VEContainer parent)
    {
        _parentContainer = parent;
        UpdateFoldState();
        
        
    }

    /// <summary>
    /// Controls are found by exact child name, so the prefab must use these names.
    /// </summary>
    public void Awake()
    {
        Button_FoldBtn = transform.Find("Button_FoldBtn").GetComponent<Button>();
        Text_Title = transform.Find("Text_Title").GetComponent<Text>();
        Button_DelBtn = transform.Find("Button_DelBtn").GetComponent<Button>();
        Button_AddBtn = transform.Find("Button_AddBtn").GetComponent<Button>();
    }
}
