/*
 * Builds a runtime inspector for a component that honours Odin-style attributes. Members are
 * filtered by HideInInspector and ShowIf, OnInspectorInit methods run before their editors are
 * built, TabGroup members are gathered into tabs with pooled buttons, and parameterless Button
 * methods become clickable buttons. The descriptor-based BuildEditor compares the incoming
 * descriptors with _cacheActiveProperty and rebuilds only when visibility would change; a rebuild
 * first tears everything down through DestroyEditor. InitEditor records each new editor in
 * _allChildEditors and in its tab group, which OpenGroupStyel and OnClickGroup then show or hide.
 * A value change runs the member's OnValueChanged handler and reloads every child editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a tab label, localized when a translation exists, with the editors shown under that tab.
/// </summary>
public class RunTimeTableGroupData
{
    public string GroupName;
    public List<PropertyEditor> ChildEditors;
}
public class CustomComponentEditor : Battlehub.RTEditor.ComponentEditor
{
    /// <summary>
    /// Tab groups collected during one build. They are kept only when there are two or more, and
    /// CloseGroupStyel clears them.
    /// </summary>
    private List<RunTimeTableGroupData> GroupDatas = new List<RunTimeTableGroupData>();



    [SerializeField]
    protected Transform TableGroupPanel;

    [SerializeField]
    public List<Button> BtnEles = new List<Button>();
    [SerializeField]
    protected FastPrefabPool BtnPool;

    [SerializeField]
    protected FastPrefabPool CustomGroupPool;
    /// <summary>
    /// Pooled container for the generated method buttons. It is allocated on the first button and
    /// recycled by ClearAllCustomBtn.
    /// </summary>
    private Transform CustomCreatPanel;

    /// <summary>
    /// Every editor created in the current build; all of them are reloaded after an OnValueChanged
    /// handler runs.
    /// </summary>
    private List<PropertyEditor> _allChildEditors = new List<PropertyEditor>();


    /// <summary>
    /// 记录editor上一次加载传入的属性数据
    /// </summary>
    private List<PropertyDescriptor> _cacheActiveProperty = new List<PropertyDescriptor>();
    /// <summary>
    /// The first child of EditorsPanel is only hidden while the rest are destroyed, and
    /// OpenGroupStyel reactivates it. Buttons, tabs and the property cache are reset as well, so
    /// the next build treats every property as new.
    /// </summary>
    protected override void DestroyEditor()
    {
        DestroyGizmos();
        if (EditorsPanel != null)
        {
            if (EditorsPanel.childCount > 0)
            {
                int childCount = EditorsPanel.childCount;

                if (childCount > 0)
                {
                    EditorsPanel.GetChild(0).gameObject.SetActive(false);
                    for (int i = 1; i < childCount; ++i)
                    {
                        Destroy(EditorsPanel.GetChild(i).gameObject);
                    }
                }
            }
        }
        ClearAllCustomBtn();
        CloseGroupStyel();
        _cacheActiveProperty.Clear();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void BuildEditor()
    {
        base.BuildEditor();
    }

    /// <summary>
    /// The enabled flag and HideInInspector members are never shown. A ShowIf condition is
    /// evaluated against the first component, and a member without one is shown. If reading the
    /// ShowIf attribute throws, the error is logged and the member is treated as having no
    /// condition.
    /// </summary>
    public bool CheckPropertyShow(PropertyDescriptor descriptor)
    {
        if (descriptor.MemberInfo == EnabledProperty)
        {
            return false;
        }

        if (descriptor.MemberInfo.GetCustomAttribute<HideInInspector>() != null)
        {
            return false;
        }

        ShowIfAttribute tarShowIf = null;
        try
        {
            tarShowIf = descriptor.MemberInfo.GetCustomAttribute<ShowIfAttribute>();
        }
        catch (Exception e)
        {
            Debug.LogError(descriptor.MemberType.Name);
            Debug.LogError(e);
        }


        if (tarShowIf != null)
        {
            return Mod_TypeReflectionManager.GetShowIfResult(tarShowIf, Components[0]);
        }

        return true;
    }


    /// <summary>
    /// The OnInspectorInit action is looked up by name on the component type, public or not,
    /// instance or static, and invoked with no arguments on the first component. A name that
    /// matches no method is ignored.
    /// </summary>
    public void CheckPropertyInit(PropertyDescriptor descriptor)
    {
        if (descriptor.MemberInfo == EnabledProperty)
        {
            return;
        }

       
        var tarInit = descriptor.MemberInfo.GetCustomAttribute<OnInspectorInitAttribute>();
      


        if (tarInit==null|| string.IsNullOrEmpty(tarInit.Action))
        {
            return;
        }

        string action = tarInit.Action;
        MethodInfo method = ComponentType.GetMethod(action, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        if (method != null)
        {
            method.Invoke(Components[0], new object[] { });
        }
    }

    protected override void BuildEditor(IComponentDescriptor componentDescriptor, PropertyDescriptor[] descriptors)
    {
        bool isNeedUpdateEditor = false;
        // A cached property that is now hidden, or an uncached one that is now shown, triggers a
        // full rebuild; otherwise the existing editors stay. For example, if field B's ShowIf
        // flips to true, B is not in the cache and now shows, so everything is rebuilt.
        for (int i = 0; i < descriptors.Length; ++i)
        {
            var curr_property = descriptors[i];
            //先判断参数是否已经存在
            if (_cacheActiveProperty.Contains(curr_property))
            {
                if (CheckPropertyShow(curr_property))
                {
                    continue;
                }
                else
                {
                    isNeedUpdateEditor = true;
                    break;
                }
            }
            else
            {
                if (CheckPropertyShow(curr_property))
                {
                    isNeedUpdateEditor = true;
                    break;
                }
            }
           
        }
        if (!isNeedUpdateEditor)
        {
            return;
        }

        DestroyEditor();

        TryCreateGizmos(componentDescriptor);

        CloseGroupStyel();

        //防止子项之间形成Observe依赖发生闪烁情况，降低属性面板刷新性能

        _isShowIfLimt = CheckAddShowifCallBack(descriptors);

        // InitEditor refills _allChildEditors for each editor built below.
        _allChildEditors.Clear();
        for (int i = 0; i < descriptors.Length; ++i)
        {
            var descriptor = descriptors[i];


            //判断当前属性是否使用了隐藏属性方法
            if (!CheckPropertyShow(descriptor))
            {
                continue;
            }

          

            //只针对公开成员和被标记为缓存属性的字段或是方法进行显示
            MemberInfo member = descriptor.MemberInfo;
            // Properties are skipped unless marked ShowInInspector, while fields pass.
            if (member is PropertyInfo && member.GetCustomAttribute<ShowInInspectorAttribute>()==null)
            {
                continue;
            }

            CheckPropertyInit(descriptor);
            
            // The cached descriptors are what the next call compares against to decide whether to
            // rebuild.
            _cacheActiveProperty.Add(descriptor);

            // Each built descriptor gets a callback that runs its member's OnValueChanged handler
            // whenever the value changes.
            descriptor.ValueChangedCallback += () =>
            {
                RunOnChangeValueFunc(descriptor.MemberInfo);
            };


            BuildPropertyEditor(descriptor);
        }

        // A single group gets no tab bar, so its data is dropped and all its editors stay visible.
        if (GroupDatas.Count>1)
        {
            OpenGroupStyel();
        }
        else
        {
            GroupDatas.Clear();
        }
       

        // Method buttons are drawn after all property editors exist.
        DrawCustomButton(this.ComponentType);
    }

    /// <summary>
    /// Editors are kept expanded when OnStateUpdate is found on the member's declared field or
    /// property type. Only when the type lacks it is the member itself checked.
    /// </summary>
    protected override void InitEditor(PropertyEditor editor, PropertyDescriptor descriptor)
    {
        base.InitEditor(editor, descriptor);
        CreatGroupData(editor,descriptor);

        _allChildEditors.Add(editor);

        OnStateUpdateAttribute updateState = null;
        FieldInfo fieldInfo = descriptor.MemberInfo as FieldInfo;
        if (fieldInfo != null)
        {
            updateState = fieldInfo.FieldType.GetCustomAttribute<OnStateUpdateAttribute>();
        }

        PropertyInfo propertyInfo = descriptor.MemberInfo as PropertyInfo;
        if (propertyInfo != null)
        {
            updateState = propertyInfo.PropertyType.GetCustomAttribute<OnStateUpdateAttribute>();
        }

        if (updateState != null)
        {
            editor.SetPanelKeepExpand();
            return;
        }

        updateState = descriptor.MemberInfo.GetCustomAttribute<OnStateUpdateAttribute>();
        if (updateState != null)
        {
            editor.SetPanelKeepExpand();
        }
    }


    /// <summary>
    /// Group names are compared after localization, using the translated TabId when
    /// LocalizationHandler returns a non-empty value and the raw TabId otherwise. Members that
    /// share a TabId therefore land in one group. Editors without TabGroup belong to no group, so
    /// OnClickGroup never hides them.
    /// </summary>
    public void CreatGroupData(PropertyEditor editor, PropertyDescriptor descriptor)
    {
        var tarTableGroup = descriptor.MemberInfo.GetCustomAttribute<TabGroupAttribute>();

        if (tarTableGroup==null)
        {
            return;
        }
        bool isNew = true;
        RunTimeTableGroupData tarGroupData = null;
        for (int i = 0; i < GroupDatas.Count; ++i)
        {
            string tarId = tarTableGroup.TabId;
            string lekStr = Singleton<LocalizationHandler>.Instance.GetValue(tarTableGroup.TabId, "");
            if (!string.IsNullOrEmpty(lekStr))
            {
                tarId = lekStr;
            }

            if (GroupDatas[i].GroupName == tarId)
            {
                tarGroupData = GroupDatas[i];
                isNew = false;
                break;
            }
        }

        if (tarGroupData == null)
        {
            tarGroupData = new RunTimeTableGroupData();
            tarGroupData.GroupName = tarTableGroup.TabId;


            string lekStr = Singleton<LocalizationHandler>.Instance.GetValue(tarTableGroup.TabId, "");
            if (!string.IsNullOrEmpty(lekStr))
            {
                tarGroupData.GroupName = lekStr;
            }
        }

        if (tarGroupData.ChildEditors==null)
        {
            tarGroupData.ChildEditors = new List<PropertyEditor>();
        }
        
        tarGroupData.ChildEditors.Add(editor);


        if (isNew)
        {
            GroupDatas.Add(tarGroupData);
        }
    }

    /// <summary>
    /// The tab button currently highlighted; clicking it again changes nothing.
    /// </summary>
    GameObject _selectGroupBtn;
    /// <summary>
    /// Image index 1 marks the selected tab and 0 the previous one. Editors in the chosen group are
    /// activated and those in every other group deactivated, matching groups by name.
    /// </summary>
    public void OnClickGroup(RunTimeTableGroupData selectData, GameObject btnObj)
    {
        if (btnObj == null|| selectData == null)
        {
            return;
        }
        UIImageSwitch img = btnObj.GetComponent<UIImageSwitch>();
        if (img!=null)
        {
            if (_selectGroupBtn==null)
            {
                _selectGroupBtn = btnObj;
                img.SetImage(1);

            }
            else
            {
                if (_selectGroupBtn== btnObj)
                {
                    return;
                }
                _selectGroupBtn.GetComponent<UIImageSwitch>().SetImage(0);
                _selectGroupBtn = btnObj;
                img.SetImage(1);
            }
        }

        for (int i = 0; i < GroupDatas.Count; ++i)
        {
            var curr_groupdata = GroupDatas[i];
            bool isShow = curr_groupdata.GroupName == selectData.GroupName;
            curr_groupdata.ChildEditors.ForEach(o =>
            {
                o.gameObject.SetActive(isShow);
            });
        }
    }


    /// <summary>
    /// Also clears GroupDatas, so BuildEditor calls it before InitEditor starts collecting groups.
    /// Tab buttons go back to the pool with their highlight reset, and the tab panel is hidden.
    /// </summary>
    public void CloseGroupStyel()
    {
        GroupDatas.Clear();
        _selectGroupBtn = null;
        for (int i = 0; i < BtnEles.Count;++i)
        {
            UIImageSwitch img = BtnEles[i].GetComponent<UIImageSwitch>();

            if (img!=null)
            {
                img.SetImage(0);
            }
            BtnPool.Recycle(BtnEles[i].transform);
        }
        BtnEles.Clear();
        TableGroupPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pooled buttons get their old listeners removed before the new one is added. Each closure
    /// captures that iteration's own group and button. The method needs at least one group, and
    /// BuildEditor calls it only with two or more.
    /// </summary>
    public void OpenGroupStyel()
    {
        TableGroupPanel.gameObject.SetActive(true);
        for (int i = 0; i < GroupDatas.Count; ++i)
        {
           
            var tmpData = GroupDatas[i];
            Button groupBtn = BtnPool.Alloc<Button>(null);
            

            groupBtn.GetComponentInChildren<TextMeshProUGUI>().text = tmpData.GroupName;
            groupBtn.onClick.RemoveAllListeners();
            groupBtn.onClick.AddListener(() =>
            {
                OnClickGroup(tmpData, groupBtn.gameObject);
            }); 
            BtnEles.Add(groupBtn);
        }

       // The first group starts selected, which hides the editors of all other groups.
       OnClickGroup(GroupDatas[0], BtnEles[0].gameObject);

        if (EditorsPanel!=null&&EditorsPanel.childCount>0)
        {
            if (EditorsPanel.childCount>0)
            {
                EditorsPanel.GetChild(0).gameObject.SetActive(true);
            }
           
        }
    }

    /// <summary>
    /// GetMethods returns the type's public methods, including inherited ones. Those marked Button
    /// become buttons unless a ShowIf on them evaluates false against the component. Methods with
    /// parameters are logged and skipped.
    /// </summary>
    public void DrawCustomButton(Type tarType)
    {
        var btnMethods = tarType.GetMethods();
        for (int i = 0; i < btnMethods.Length; ++i)
        {
            var btnMethod = btnMethods[i];
            var btnAttr = btnMethod.GetCustomAttribute<ButtonAttribute>();

            if (btnAttr!=null)
            {
                var showIfAttr = btnMethod.GetCustomAttribute<ShowIfAttribute>();
                if (showIfAttr!=null)
                {
                    //如果不成立，不生成按钮
                    if (!Mod_TypeReflectionManager.GetShowIfResult(showIfAttr, Component))
                    {
                        continue;
                    }
                }


               //填写的这个按钮绑定的方法不带参数
                if (btnMethod.GetParameters().Length == 0)
                {
                    CreatButtonLabelUI(btnAttr, btnMethod);
                }
                else
                {
                    GameHelper.MyDebug("有参数的绑定方法，暂时无法处理 ：" + btnMethod.Name, 5);
                }
                
            }
        }

    }

    /// <summary>
    /// The button prefab is loaded from Resources and labelled with the attribute's Name,
    /// localized. A click pulses the label and background to 1.05 scale and back, as two 0.2-second
    /// yoyo loops, then invokes the method on the first component.
    /// </summary>
    void CreatButtonLabelUI(ButtonAttribute buttonAttr,MethodInfo btnMethod)
    {
        if (CustomCreatPanel == null)
        {
            CustomCreatPanel = CustomGroupPool.Alloc<Transform>(null);
        }

     
        

        var tarPrefabPath = "RTE/Prefabs/Button_CustomBtn";

        tarPrefabPath = "RTE/Prefabs/Button_CustomBtn";


        Button button = (GameObject.Instantiate(Resources.Load<GameObject>(tarPrefabPath), CustomCreatPanel).GetComponent<Button>());


        TextMeshProUGUI textMesh = button.transform.Find("Text_BtnLabel").GetComponent<TextMeshProUGUI>();
        textMesh.text = buttonAttr.Name;
        CreatorHelper.SetLocalizationText(textMesh, buttonAttr.Name);


        Image showBgImg = button.transform.Find("Image_ShowImg").GetComponent<Image>();
        if (button != null)
        {

            button.onClick.AddListener(() =>
            {
                textMesh.transform.DOScale(Vector3.one * 1.05f, 0.2f).SetLoops(2, LoopType.Yoyo);
                showBgImg.transform.DOScale(Vector3.one * 1.05f, 0.2f).SetLoops(2, LoopType.Yoyo);

                object subject = this.Components[0];

                btnMethod.Invoke(subject, new object[] { });


            }); ;
        }
    }
    /// <summary>
    /// Children are destroyed from the last index down. The panel is then recycled and nulled, so
    /// the next button allocates a fresh container.
    /// </summary>
    private void ClearAllCustomBtn()
    {
        if (CustomCreatPanel!=null)
        {
            for (int i = CustomCreatPanel.childCount - 1; i >= 0; --i)
            {
                GameObject.Destroy(CustomCreatPanel.GetChild(i).gameObject);
            }
            CustomGroupPool.Recycle(CustomCreatPanel);
            CustomCreatPanel = null;
        }
    }



    #region 改成检查所有属性，如何含有showif属性的成员改变，刷新整个属性面板

    bool _isShowIfLimt = false;
    /// <summary>
    /// Returns true when any descriptor carries ShowIf; this result gates
    /// RegisterShowIfChangeCallBack.
    /// </summary>
    bool CheckAddShowifCallBack(PropertyDescriptor[] descriptors)
    {
        for (int i = 0; i < descriptors.Length; ++i)
        {

            var p = descriptors[i];
            var showIfAttr = p.MemberInfo.GetCustomAttribute<ShowIfAttribute>();
            if (showIfAttr != null)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// When enabled, the editor is flagged and given a callback that rebuilds the whole component
    /// editor through the parameterless BuildEditor.
    /// </summary>
    public void RegisterShowIfChangeCallBack(PropertyEditor editor, MemberInfo memberInfo)
    {
        if (!_isShowIfLimt)
        {
            return;
        }

        editor.IsShowIfProperty = true;
        editor.m_ChildRefreshCallBack = OnChildValueChangeRefresh;
    }

    public void OnChildValueChangeRefresh()
    {
        BuildEditor();
    }


    /// <summary>
    /// Members without OnValueChanged do nothing. Otherwise the handler runs against the first
    /// component, then every child editor reloads so values changed by the handler are shown.
    /// </summary>
    public void RunOnChangeValueFunc(MemberInfo memberInfo)
    {
        if (memberInfo == null)
        {
            return;
        }

        var showIfAttr = memberInfo.GetCustomAttribute<OnValueChangedAttribute>();
        if (showIfAttr==null)
        {
            return;
        }

        object subject = this.Components[0];

        Mod_TypeReflectionManager.RunValueChangeAttrFunc(showIfAttr, subject);

        for (int i = 0; i < _allChildEditors.Count; ++i)
        {
            Debug.Log(222);
            _allChildEditors[i].Reload(false);
        }
    }
    #endregion


    /// <summary>
    /// Saves only when the component is a MOD_Data_Room; any other component is left alone.
    /// </summary>
    public void KeyClickSaveRoom()
    {
        MOD_Data_Room data_room = this.Component as MOD_Data_Room;
        
        if (data_room!=null)
        {
            GameHelper.MyDebug("保存房间", 0);
            data_room.Save();
        }
    }
}
