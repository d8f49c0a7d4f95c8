/*
 * Builds a runtime inspector panel for one object-valued field or list element. It reads the
 * value's serializable fields and its ShowInInspector properties, orders them, and filters them
 * through HideInInspector and ShowIf. It then creates one child property editor per member that
 * passes. Members tagged with TabGroup are gathered into GroupDatas, whose pooled tab buttons
 * switch which child editors are active. Public methods tagged with Button become buttons that
 * invoke them on the current value. When the value is null, a dropdown offers concrete subtypes of
 * the declared type, and picking one creates an instance and rebuilds the panel. GroupDatas,
 * BtnEles, _allChildEditors and _cacheActiveMembers are shared by the build, regroup and refresh
 * paths. In list-element mode, delete, drag and hover handling are passed to the owning list
 * editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Battlehub.Utils;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using TMPro;

/// <summary>
/// 处理数据的编辑器
/// </summary>
public class MyCustomTypeEditor : CustomTypeEditor
{
    //表格容器
    [SerializeField]
    protected Transform TableGroupPanel;
    /// <summary>
    /// Pool for the tab buttons: OpenGroupStyel allocates one per group and CloseGroupStyel returns
    /// them.
    /// </summary>
    [SerializeField]
    protected FastPrefabPool BtnPool;
    //功能按钮生成父物体
    [SerializeField]
    protected FastPrefabPool CustomGroup;
    /// <summary>
    /// Holder of the subtype dropdown; SetInputField shows it only while the value is null.
    /// </summary>
    [SerializeField]
    protected Transform DropParTrs;
    /// <summary>
    /// Background hidden for null values, for keep-expanded editors, and whenever KeepExpanState is
    /// set.
    /// </summary>
    [SerializeField]
    protected Transform BackgroundTrs;

    /// <summary>
    /// One entry per distinct tab name, in the order members were first met, so index 0 is the
    /// default tab. CreateElementEditors and CloseGroupStyel both clear it.
    /// </summary>
    private List<RunTimeTableGroupData> GroupDatas = new List<RunTimeTableGroupData>();
    /// <summary>
    /// Tab buttons in the same order as GroupDatas, so BtnEles[i] selects GroupDatas[i].
    /// </summary>
    public List<Button> BtnEles = new List<Button>();
    public CustomDropdownControl DropdownCtrl;
    public Transform LabTrs;
    public Transform DragTipTrs;
    public Transform InfoLabTrs;
    public Transform DelTrs;
    public Transform ButtonTrs;
    public Transform Trans_Help;
    public Button DragBtn;
    public Button DelBtn;
    public Button HelpBtn;
    public TextMeshProUGUI InfoLabelTxt;
    /// <summary>
    /// Resolved by SetInputField; for RoleModelData and CustomSpriteConfigData it decides whether
    /// this editor is registered on CreatorProjectManager.
    /// </summary>
    public Type CurEditoType;
    public bool IsValueNull;
    /// <summary>
    /// Set by SetEditorListEleModel; it routes paste through the owning list editor and suppresses
    /// the divider.
    /// </summary>
    public bool IsListChild;
    /// <summary>
    /// Once SetPanelKeepExpand sets this, SetInputField keeps the background hidden on every later
    /// value change.
    /// </summary>
    public bool KeepExpanState;
    public Image Img_Divider;
    public Image Img_TypeBg;

    //子类型的反射类型列表
    private List<TypeReflectData> m_ChildTypeDatas = new List<TypeReflectData>();

    /// <summary>
    /// Every child editor created since the last CreateElementEditors; RunOnChangeValueFunc reloads
    /// all of them.
    /// </summary>
    private List<PropertyEditor> _allChildEditors = new List<PropertyEditor>();

    /// <summary>
    /// Fields that passed the visibility check at the last build; properties are never added.
    /// OnChildValueChangeRefresh compares against this to detect ShowIf changes.
    /// </summary>
    private List<MemberInfo> _cacheActiveMembers = new List<MemberInfo>();

    /// <summary>
    /// True when any field or property of the shown type has ShowIf, so child editors must report
    /// value changes back.
    /// </summary>
    private bool IsAddShowIfCallBack = false;

    /// <summary>
    /// Declared type whose subtypes fill the dropdown; it is set only while the value is null.
    /// </summary>
    private Type m_showType;//显示类型
    [SerializeField]
    private Transform CustomCreatPanel;

    /// <summary>
    /// Name of the selected tab; DefaultOnClickGroup uses it to restore the selection after a
    /// rebuild, and CloseGroupStyel clears it.
    /// </summary>
    private string _curSelectGroupName = string.Empty;
    private GameObject _selectGroupBtn;

    public ListElementDragCtrl DragEleCtrl;
    private ListDragCtrl DragCtrl;
    /// <summary>
    /// The divider shows only for an expanded, non-null value that is not a list element.
    /// </summary>
    public bool IsNeedDivider => Expander.isOn && !IsListChild && !IsValueNull;

    public ListElementPointer UpPointer;
    public ListElementPointer DownPointer;
    public ListElementPointer BgPointer;

    /// <summary>
    /// Guards RegisterDragEvent so repeated SetEditorListEleModel calls subscribe the handlers only
    /// once.
    /// </summary>
    private bool IsRegisterDragEvent;

    /// <summary>
    /// Wires the buttons and dropdown delegates and makes the panel's visibility follow the
    /// expander. Collapsing discards the tab bar. Expanding with zero or one group clears
    /// GroupDatas, so a single group gets no tab bar; with more groups it rebuilds the buttons.
    /// </summary>
    protected override void AwakeOverride()
    {
        base.AwakeOverride();
        DelBtn.onClick.AddListener(OnClickDel);
        HelpBtn.onClick.AddListener(OnClickHelp);
        DropdownCtrl.TarBindFunc += GetBindData;
        // SelectFunc is assigned, replacing any earlier handler, while TarBindFunc is combined
        // with +=.
        DropdownCtrl.SelectFunc = OnBindValueChange;
        Panel.gameObject.SetActive(Expander.isOn);
        Img_Divider.gameObject.SetActive(IsNeedDivider);
        Expander.onValueChanged.AddListener((bool isExpander) =>
        {
            Img_Divider.gameObject.SetActive(IsNeedDivider);
            if (!isExpander)
            {
                CloseGroupStyel();
            }
            else
            {
                // Groups are only turned into tabs when there are at least two; one group would
                // just hide nothing.
                if (GroupDatas.Count <= 1)
                {
                    GroupDatas.Clear();
                }
                else
                {
                    OpenGroupStyel();
                }
            }
        });
    }

    /// <summary>
    /// Mirrors the setup: it drops listeners and recycles the tab buttons. If SetInputField
    /// registered this editor as the current role or extra-animation editor, it clears that slot on
    /// CreatorProjectManager.
    /// </summary>
    protected override void OnDestroyOverride()
    {
        base.OnDestroyOverride();
        if (Expander != null)
        {
            Expander.onValueChanged.RemoveAllListeners();
        }

        if (DelBtn != null)
        {
            DelBtn.onClick.RemoveAllListeners();
        }

        if (HelpBtn != null)
        {
            HelpBtn.onClick.RemoveAllListeners();
        }
        if (DropdownCtrl != null)
        {
            DropdownCtrl.TarBindFunc -= GetBindData;
            DropdownCtrl.SelectFunc -= OnBindValueChange;
        }
        CloseGroupStyel();
        //remove project character data in list
        if (CurEditoType != null)
        {
            if (CurEditoType.Equals(typeof(RoleModelData)))
            {
                MonoSingleton<CreatorProjectManager>.Instance.CurEditorRole = null;
            }
            else if (CurEditoType.Equals(typeof(CustomSpriteConfigData)))
            {
                MonoSingleton<CreatorProjectManager>.Instance.CurEditorExtraAnim = null;
            }
        }

        UnRegisterDragEvent();
    }

    public void ReloadDestoryAllChild()
    {
        DestoryAllChild();
    }

    /// <summary>
    /// Destroys every child of Panel and resets the member cache, so the next visibility comparison
    /// starts from an empty set. GroupDatas and _allChildEditors are left for the caller to reset.
    /// </summary>
    protected override void DestoryAllChild()
    {
        if (Panel != null && Panel.childCount > 0)
        {
            int childCount = Panel.childCount;
            if (childCount > 0)
            {
                List<Transform> childTrs = new List<Transform>();
                // Walks from the last index down; Unity destroys objects at the end of the frame,
                // so the indices stay valid during the loop.
                for (int i = childCount - 1; i >= 0; i--)
                {
                    Object.Destroy(Panel.GetChild(i).gameObject);
                }

                childTrs.Clear();
            }
        }

        _cacheActiveMembers.Clear();
    }

    /// <summary>
    /// Resolves the label attribute and CurEditoType, then switches the UI between the value layout
    /// and the null dropdown layout. The label is looked up on the accessor's member, then the
    /// accessor's type; for a list element, on the runtime value's type; then on MemberInfo; and
    /// last on the value's type. The first one found wins.
    /// </summary>
    protected override void SetInputField(object value)
    {
        LabelTextAttribute customAttribute = null;
        CustomTypeFieldAccessor<object> tarAccessor = Target as CustomTypeFieldAccessor<object>;
        if (tarAccessor != null)
        {
            customAttribute = tarAccessor.GetCustomAttribute<LabelTextAttribute>();
            if (customAttribute == null)
            {
                customAttribute = tarAccessor.Type.GetCustomAttribute<LabelTextAttribute>();
            }

            CurEditoType = tarAccessor.Type;
        }
        else
        {
            IListElementAccessor tmpEleAccessor = Target as IListElementAccessor;
            if (tmpEleAccessor != null)
            {
                object curValue = tmpEleAccessor.Value;
                if (curValue != null)
                {
                    // A list element uses the runtime type of its value, so an element holding a
                    // subclass shows that subclass's label and fields.
                    customAttribute = curValue.GetType().GetCustomAttribute<LabelTextAttribute>();
                    CurEditoType = curValue.GetType();
                }
                else
                {
                    CurEditoType = tmpEleAccessor.Type;
                }
            }
        }

        if (customAttribute == null)
        {
            customAttribute = MemberInfo.GetCustomAttribute<LabelTextAttribute>();
            if (customAttribute == null && value != null)
            {
                customAttribute = value.GetType().GetCustomAttribute<LabelTextAttribute>();
                CurEditoType = value.GetType();
            }
        }

        // When no accessor supplied a type, as can happen for list fields, the declared field type
        // is used instead.
        if (CurEditoType == null && MemberInfo != null)
        {
            //列表类型可能无法获取 先通过记录数据获取
            FieldInfo tmpFieldInfo = MemberInfo as FieldInfo;
            if (tmpFieldInfo != null)
            {
                CurEditoType = tmpFieldInfo.FieldType;
            }
        }

        if (CurEditoType == null)
        {
            Debug.LogError("类型信息无法获取");
        }
        else
        {
            // Registers this editor on CreatorProjectManager for the two special types;
            // OnDestroyOverride undoes this.
            if (CurEditoType.Equals(typeof(RoleModelData)))
            {
                MonoSingleton<CreatorProjectManager>.Instance.CurEditorRole = this;
            }
            else if (CurEditoType.Equals(typeof(CustomSpriteConfigData)))
            {
                MonoSingleton<CreatorProjectManager>.Instance.CurEditorExtraAnim = this;
            }
        }

        if (value != null)
        {
            if (customAttribute == null)
            {
                // Without a label attribute, the text comes from GetAccessorsStr with an empty
                // prefix and false; with one, the attribute text is passed with true and the
                // result is localized.
                InfoLabelTxt.text = Label.text = CreatorHelper.GetAccessorsStr(value, "", false);
            }
            else
            {
                string tmpStr = CreatorHelper.GetAccessorsStr(value, customAttribute.Text, true);
                string tmpLangStr = LocalizationHandler.Instance.GetValue(tmpStr);
                // An empty localization result falls back to the unlocalized string, so the label
                // is never blank because of a missing translation.
                if (!string.IsNullOrEmpty(tmpLangStr))
                {
                    InfoLabelTxt.text = Label.text = tmpLangStr;
                }
                else
                {
                    InfoLabelTxt.text = Label.text = tmpStr;
                }
            }
        }

        // A null value hides the value visuals and shows the subtype dropdown. It also records the
        // declared type (the accessor's type, or MemberInfoType) that GetBindData will list
        // subtypes of.
        IsValueNull = value == null;
        if (value == null)
        {
            Img_TypeBg.gameObject.SetActive(false);
            Img_Divider.gameObject.SetActive(false);
            BackgroundTrs.gameObject.SetActive(false);
            DragTipTrs.gameObject.SetActive(false);
            DropParTrs.gameObject.SetActive(true);

            Type curType = null;
            if (tarAccessor != null)
            {
                curType = tarAccessor.Type;
                GameHelper.MyDebug("当前显示的类型: " + curType.Name);
            }
            else
            {
                curType = MemberInfoType;
                GameHelper.MyDebug("当前显示的类型: " + curType.Name);
            }

            m_showType = curType;
            // The dropdown caption is reset to the localized "未定义" until a subtype is picked.
            DropdownCtrl.Label.text = LocalizationHandler.Instance.GetValue("未定义");
        }
        else
        {
            Img_TypeBg.gameObject.SetActive(true);
            BackgroundTrs.gameObject.SetActive(true);
            DragTipTrs.gameObject.SetActive(true);
            DropParTrs.gameObject.SetActive(false);
        }

        if (KeepExpanState)
        {
            BackgroundTrs.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates one child editor for a member. Interface types are first mapped to a concrete class
    /// by CheckInterfaceCanReflect; other types must be enabled in EditorsMap. One accessor is made
    /// per target. When ChildDescriptors exists, only members that have a descriptor get an editor,
    /// using the descriptor's member and label.
    /// </summary>
    protected override void CreateElementEditor(MemberInfo memberInfo, Type type)
    {
        if (type.IsInterface)
        {
            bool isCanGenerate = false;
            Type tarType = CheckInterfaceCanReflect(type, out isCanGenerate);
            if (!isCanGenerate)
            {
                return;
            }

            type = tarType;
        }
        else
        {
            if (EditorsMap.IsPropertyEditorEnabled(type) == false)
            {
                return;
            }
        }

        GameObject propEditorPrefab = EditorsMap.GetPropertyEditor(type);
        if (propEditorPrefab == null)
        {
            return;
        }

        List<CustomTypeFieldAccessor> memberInfos = new List<CustomTypeFieldAccessor>();
        int targetsCount = Targets.Length;
        if (ChildDescriptors == null)
        {
            for (int i = 0; i < targetsCount; ++i)
            {
                memberInfos.Add(new CustomTypeFieldAccessor<object>(this, i, memberInfo, memberInfo.Name));
            }
        }
        else
        {
            PropertyDescriptor pd;
            // A member missing from ChildDescriptors leaves memberInfos empty, so no editor is
            // created for it.
            if (ChildDescriptors.TryGetValue(memberInfo, out pd))
            {
                for (int i = 0; i < targetsCount; ++i)
                {
                    memberInfos.Add(new CustomTypeFieldAccessor<object>(this, i, pd.MemberInfo, pd.Label));
                }
            }
        }

        if (memberInfos.Count > 0)
        {
            PropertyEditor editor = Instantiate(propEditorPrefab).GetComponent<PropertyEditor>();
            if (editor == null)
            {
                return;
            }

            editor.transform.SetParent(Panel, false);

            // The value-changed callback runs the member's OnValueChanged handler and then reloads
            // every sibling editor, through RunOnChangeValueFunc.
            editor.Init(memberInfos.ToArray(), Strong.MemberInfo((CustomTypeFieldAccessor<object> x) => x.Value), memberInfos[0].Name, false, OnBeginRecordValue, OnEndRecordValue, null, null, null, null,
                () =>
                {
                    RunOnChangeValueFunc(memberInfo);
                }, null, null);
            // After Init, the editor is added to its tab group, hooked for ShowIf refresh, tracked
            // for reloads, and possibly forced open.
            CreatGroupData(editor, memberInfo);
            RegisterShowIfChangeCallBack(editor, memberInfo);
            _allChildEditors.Add(editor);
            CheckAndSetEditorExpand(editor, memberInfo);
        }
    }

    /// <summary>
    /// Copy and paste use a deep copy from GameHelper.Clone rather than the base duplication.
    /// </summary>
    public override object Duplicate(object value)
    {
        return GameHelper.Clone(value);
    }

    /// <summary>
    /// Uses the runtime type when there is a value, so a subclass instance shows its own fields;
    /// otherwise it uses the declared MemberInfoType.
    /// </summary>
    public Type GetMemberInfoType(object value)
    {
        if (value == null)
        {
            return MemberInfoType;
        }

        return value.GetType();
    }

    public bool CheckMemberShow(object value, FieldInfo field)
    {
        MemberInfo memberInfo = field;
        Type curParentType = GetMemberInfoType(value);
        return CheckTypeCanShow(memberInfo, curParentType, value);
    }

    /// <summary>
    /// Main build. It resets groups and the editor list, gathers and orders the members, and
    /// creates editors for visible fields and then for ShowInInspector properties. It then draws
    /// the method buttons and finally restores the tab selection.
    /// </summary>
    public override void CreateElementEditors(object value)
    {
        GroupDatas.Clear();
        _allChildEditors.Clear();
        Type tmpType = GetMemberInfoType(value);
        FieldInfo[] fields = Battlehub.Reflection.GetSerializableFields(tmpType, false);
        PropertyInfo[] properties = Battlehub.Reflection.GetSerializableProperties(tmpType, false);
        // Fields are reordered by declaring-class level and PropertyOrder before editors are
        // created, so the panel follows that order.
        FieldInfo[] tarFieldArray = SortFieldArray(tmpType, fields);

        IsAddShowIfCallBack = CheckAddShowifCallBack(fields, properties);

        //是否添加帮助按钮
        if (value != null)
        {
            // The help button shows only when the value's runtime type carries HelpLinkAttribute;
            // for a null value its state is left unchanged.
            Attribute attr = Attribute.GetCustomAttribute(value.GetType(), typeof(HelpLinkAttribute));
            Trans_Help.gameObject.SetActive(attr != null);
        }
        // Visible fields run their OnInspectorInit action, are recorded in _cacheActiveMembers,
        // and then get their editor, in that order.
        foreach (var item in tarFieldArray)
        {
            if (CheckMemberShow(value, item))
            {
                CheckPropertyInit(item, value);
                Type memberType = item.FieldType;
                _cacheActiveMembers.Add(item);
                CreateElementEditor(item, memberType);
            }
        }

        // Only properties with ShowInInspector are shown, and they are not cached, so
        // OnChildValueChangeRefresh does not track their visibility.
        foreach (PropertyInfo property in properties)
        {
            ShowInInspectorAttribute showProperty = property.GetCustomAttribute<ShowInInspectorAttribute>();
            if (showProperty != null)
            {
                Type type = property.PropertyType;
                if (CheckTypeCanShow(property, tmpType, value))
                {
                    CheckPropertyInit(property, value);
                    CreateElementEditor(property, type);
                }
            }
        }
        DrawCustomButton(tmpType, value);
        // When the expander is off, the editors just built are destroyed at once, so a collapsed
        // editor keeps no child objects.
        if (!Expander.isOn)
        {
            DestoryAllChild();
        }

        //根据当前的group，设置对应的编辑器显示
        if (BtnEles != null && BtnEles.Count > 0 && GroupDatas.Count > 0)
        {
            HideAllGropEditor();
            DefaultOnClickGroup(GroupDatas[0], BtnEles[0].gameObject, true);
        }
    }

    /// <summary>
    /// 计算从子类型到基类型的层级深度
    /// </summary>
    /// <param name="derivedType">子类</param>
    /// <param name="baseType">基类</param>
    /// <returns>层级数</returns>
    int GetHierarchyDepth(Type derivedType, Type baseType)
    {
        // 层级从1开始
        int depth = 1;
        // 向上遍历类继承链直至基类
        while (derivedType != null && derivedType != baseType)
        {
            depth++;
            derivedType = derivedType.BaseType;
        }

        return depth;
    }

    /// <summary>
    /// 排序属性数组
    /// </summary>
    /// <param name="curType">目标类型的</param>
    /// <param name="fields">目标属性数组</param>
    /// <returns></returns>
    private FieldInfo[] SortFieldArray(Type curType, FieldInfo[] fields)
    {
        // Buckets fields by the level of their declaring type, computing each type's level once.
        // It then emits buckets from maxLevel down to 1, keeping reflection order inside a bucket.
        // Finally PropertyOrder fields are moved to the front. Example with C : B : A: fields of A
        // (level 3), then B (level 2), then C (level 1).
        Dictionary<int, List<FieldInfo>> tmpDic = new Dictionary<int, List<FieldInfo>>();
        Dictionary<Type, int> cacheTypeLevels = new Dictionary<Type, int>();

        int maxLevel = 0;
        for (int i = 0; i < fields.Length; i++)
        {
            FieldInfo tmpFieldInfo = fields[i];
            int tmpInt = 0;
            Type tmpFieldType = fields[i].DeclaringType;
            if (!cacheTypeLevels.ContainsKey(tmpFieldType))
            {
                // The direct base class is fixed at level 2, so it always sits just before the
                // shown type's own fields.
                if (curType.BaseType != null && curType.BaseType.Equals(tmpFieldType))
                {
                    tmpInt = 2;
                }
                else
                {
                    tmpInt = GetHierarchyDepth(tmpFieldType, curType);
                }

                if (tmpInt > maxLevel)
                {
                    maxLevel = tmpInt;
                }

                cacheTypeLevels.Add(tmpFieldType, tmpInt);
            }
            else
            {
                tmpInt = cacheTypeLevels[tmpFieldType];
            }

            if (!tmpDic.ContainsKey(tmpInt))
            {
                List<FieldInfo> tmpList = new List<FieldInfo>();
                tmpList.Add(tmpFieldInfo);
                tmpDic[tmpInt] = tmpList;
            }
            else
            {
                tmpDic[tmpInt].Add(tmpFieldInfo);
            }
        }

        List<FieldInfo> fieldInfos = new List<FieldInfo>();
        // Only levels from 1 up are emitted; levels with no fields are skipped.
        for (int i = maxLevel; i >= 1; i--)
        {
            if (tmpDic.ContainsKey(i))
            {
                fieldInfos.AddRange(tmpDic[i]);
            }
        }
        SortPropertyOrderField(fieldInfos);
        return fieldInfos.ToArray();
    }

    /// <summary>
    /// 对指定了排序顺序的变量进行排序
    /// </summary>
    /// <param name="tarFields"></param>
    private void SortPropertyOrderField(List<FieldInfo> tarFields)
    {
        List<FieldInfo> tmpPropertyOrderFields = new List<FieldInfo>();
        for (int i = tarFields.Count - 1; i >= 0; i--)
        {
            FieldInfo tmpField = tarFields[i];
            if (tmpField.GetCustomAttribute<PropertyOrderAttribute>() != null)
            {
                // Inserting at index 0 while walking backwards keeps the pulled fields in their
                // original relative order.
                tmpPropertyOrderFields.Insert(0, tmpField);
                tarFields.RemoveAt(i);
            }
        }

        if (tmpPropertyOrderFields.Count <= 0)
        {
            return;
        }
        //按配置好的顺序排好
        tmpPropertyOrderFields.Sort((fieldUp, fieldNext) =>
        {
            PropertyOrderAttribute t_UpOrder = fieldUp.GetCustomAttribute<PropertyOrderAttribute>();
            PropertyOrderAttribute t_NextOrder = fieldNext.GetCustomAttribute<PropertyOrderAttribute>();
            if (t_UpOrder.Order > t_NextOrder.Order)
            {
                return 1;
            }
            if (t_UpOrder.Order == t_NextOrder.Order)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });

        //从后往前插入到列表前面去
        for (int i = tmpPropertyOrderFields.Count - 1; i >= 0; i--)
        {
            tarFields.Insert(0, tmpPropertyOrderFields[i]);
        }
    }

    /// <summary>
    /// A list element delegates the replacement to its list editor at its own index. Otherwise the
    /// value is set inside a BeginEdit/EndEdit pair, the label is refreshed from the pasted data,
    /// and the panel reloads.
    /// </summary>
    public override void OnPasteFunc(object pasteData)
    {
        //对当前的数据进行替换
        base.OnPasteFunc(pasteData);
        if (IsListChild)
        {
            IListElementAccessor ele = Target as IListElementAccessor;
            if (ele == null)
            {
                return;
            }

            CustomListEditor tmpListEditor = ele.Editor as CustomListEditor;
            if (tmpListEditor == null)
            {
                return;
            }

            tmpListEditor.PasteReplaceFunc(pasteData, ele.Index);
        }
        else
        {
            BeginEdit();
            SetValue(pasteData);
            SetInputField(pasteData);
            EndEdit();
            Reload();
        }
    }

    /// <summary>
    /// Adds a "改变类型" context-menu entry that is always enabled.
    /// </summary>
    public void CustomAddMenuBtn(object model, ContextMenuEventArgs args)
    {
        MenuItemViewModel tmpItem = new MenuItemViewModel();
        tmpItem.Path = "改变类型";
        tmpItem.Action = ChangeTypeContextMenuCmd;
        tmpItem.Validate = ChangeTypeValidateContextMenuCmd;
        args.MenuItems.Add(tmpItem);
    }

    private void ChangeTypeValidateContextMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        args.IsValid = true;
    }

    /// <summary>
    /// Clearing the value to null sends SetInputField down the dropdown path, so the user can pick
    /// a different subtype.
    /// </summary>
    private void ChangeTypeContextMenuCmd(string arg)
    {
        //清除所有东西
        DestoryAllChild();
        BeginEdit();
        SetValue(null);
        SetInputField(null);
        EndEdit();
        Reload();
    }

    /// <summary>
    /// 生成TableGroup 数据
    /// </summary>
    /// <param name="editor"></param>
    /// <param name="memberInfo"></param>
    public void CreatGroupData(PropertyEditor editor, MemberInfo memberInfo)
    {
        TabGroupAttribute tmpAttr = memberInfo.GetCustomAttribute<TabGroupAttribute>();
        if (tmpAttr == null)
        {
            return;
        }

        bool IsNew = true;
        RunTimeTableGroupData tmpGroupData = null;
        for (int i = 0; i < GroupDatas.Count; i++)
        {
            // The localized name is recomputed for every candidate, so groups are compared by
            // display text, not by raw TabId.
            string tmpName = tmpAttr.TabId;
            string tmpLangStr = LocalizationHandler.Instance.GetValue(tmpAttr.TabId);
            if (!string.IsNullOrEmpty(tmpLangStr))
            {
                tmpName = tmpLangStr;
            }

            if (GroupDatas[i].GroupName == tmpName)
            {
                tmpGroupData = GroupDatas[i];
                IsNew = false;
                break;
            }
        }

        // A new group takes the localized name when there is one and otherwise the raw TabId. It
        // is added to GroupDatas only after its first editor is attached.
        if (tmpGroupData == null)
        {
            tmpGroupData = new RunTimeTableGroupData();
            tmpGroupData.GroupName = tmpAttr.TabId; //如果本地化 后续进行处理
            string tmpLangStr = LocalizationHandler.Instance.GetValue(tmpAttr.TabId);
            if (!string.IsNullOrEmpty(tmpLangStr))
            {
                tmpGroupData.GroupName = tmpLangStr;
            }
        }

        if (tmpGroupData.ChildEditors == null)
        {
            tmpGroupData.ChildEditors = new List<PropertyEditor>();
        }

        tmpGroupData.ChildEditors.Add(editor);
        if (IsNew)
        {
            GroupDatas.Add(tmpGroupData);
        }
    }

    /// <summary>
    /// 改变group 显示
    /// </summary>
    public void OnClickGroup(RunTimeTableGroupData selectData, GameObject btnObj, bool isForceUpdate = false)
    {
        if (btnObj == null || selectData == null)
        {
            return;
        }

        UIImageSwitch tmpSwitcher = btnObj.GetComponent<UIImageSwitch>();
        if (tmpSwitcher != null)
        {
            if (_selectGroupBtn == null)
            {
                _selectGroupBtn = btnObj;
                tmpSwitcher.SetImage(1);
            }
            else
            {
                if (_selectGroupBtn == btnObj && !isForceUpdate)
                {
                    return;
                }

                _selectGroupBtn.GetComponent<UIImageSwitch>().SetImage(0);
                _selectGroupBtn = btnObj;
                tmpSwitcher.SetImage(1);
            }

            _curSelectGroupName = selectData.GroupName;
        }

        for (int i = 0; i < GroupDatas.Count; i++)
        {
            RunTimeTableGroupData curData = GroupDatas[i];
            bool isShow = curData.GroupName == selectData.GroupName;
            curData.ChildEditors.ForEach(o => o.gameObject.SetActive(isShow));
        }
    }

    /// <summary>
    /// 默认点击 ,如果有上一次点击的 就简隐藏点击其他的
    /// </summary>
    /// <param name="selectData"></param>
    /// <param name="btnObj"></param>
    /// <param name="isForceUpdate"></param>
    public void DefaultOnClickGroup(RunTimeTableGroupData selectData, GameObject btnObj, bool isForceUpdate = false)
    {
        if (string.IsNullOrEmpty(_curSelectGroupName))
        {
            OnClickGroup(selectData, btnObj, isForceUpdate);
        }
        else
        {
            bool isContain = false;
            for (int i = 0; i < GroupDatas.Count; i++)
            {
                isContain = GroupDatas[i].GroupName == selectData.GroupName;
                if (isContain)
                {
                    break;
                }
            }

            if (isContain)
            {
                for (int i = 0; i < GroupDatas.Count; i++)
                {
                    RunTimeTableGroupData curData = GroupDatas[i];
                    bool isShow = curData.GroupName == _curSelectGroupName;
                    curData.ChildEditors.ForEach(o => o.gameObject.SetActive(isShow));
                }
            }
            else
            {
                OnClickGroup(selectData, btnObj, isForceUpdate);
            }
        }
    }

    //关闭所有编辑器
    private void HideAllGropEditor()
    {
        if (GroupDatas == null || GroupDatas.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < GroupDatas.Count; i++)
        {
            GroupDatas[i].ChildEditors.ForEach(o => o.gameObject.SetActive(false));
        }
    }

    /// <summary>
    /// Resets highlights, returns every tab button to BtnPool and hides the tab bar. Clearing the
    /// remembered name makes the next default selection pick the first group.
    /// </summary>
    public void CloseGroupStyel()
    {
        GroupDatas.Clear();
        _selectGroupBtn = null;
        for (int i = 0; i < BtnEles.Count; i++)
        {
            UIImageSwitch tmpSwitcher = BtnEles[i].GetComponent<UIImageSwitch>();
            if (tmpSwitcher != null)
            {
                tmpSwitcher.SetImage(0);
            }

            BtnPool.Recycle(BtnEles[i].transform);
        }

        BtnEles.Clear();
        TableGroupPanel.gameObject.SetActive(false);
        _curSelectGroupName = string.Empty;
    }

    /// <summary>
    /// Allocates one pooled button per group in GroupDatas order and selects the first group. It
    /// appends to BtnEles; CloseGroupStyel is what empties it.
    /// </summary>
    public void OpenGroupStyel()
    {
        if (GroupDatas == null || GroupDatas.Count <= 0)
        {
            return;
        }

        TableGroupPanel.gameObject.SetActive(true);
        for (int i = 0; i < GroupDatas.Count; i++)
        {
            RunTimeTableGroupData tmpData = GroupDatas[i];
            Button groupBtn = BtnPool.Alloc<Button>();
            groupBtn.GetComponentInChildren<TextMeshProUGUI>().text = tmpData.GroupName;
            groupBtn.onClick.RemoveAllListeners();
            // tmpData and groupBtn are declared inside the loop, so each listener captures its own
            // group and button.
            groupBtn.onClick.AddListener(() => OnClickGroup(tmpData, groupBtn.gameObject));
            BtnEles.Add(groupBtn);
        }

        OnClickGroup(GroupDatas[0], BtnEles[0].gameObject);
    }

    /// <summary>
    /// When the shown type uses ShowIf, each child editor calls OnChildValueChangeRefresh after its
    /// value changes.
    /// </summary>
    public void RegisterShowIfChangeCallBack(PropertyEditor editor, MemberInfo memberInfo)
    {
        if (!IsAddShowIfCallBack)
        {
            return;
        }

        editor.IsShowIfProperty = true;
        editor.m_ChildRefreshCallBack = OnChildValueChangeRefresh;
    }

    /// <summary>
    /// 检查属性是否可以显示
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <param name="parentType">父类型</param>
    /// <param name="parentValue">父值</param>
    /// <returns></returns>
    private bool CheckTypeCanShow(MemberInfo memberInfo, Type parentType, object parentValue)
    {
        HideInInspector tmpHideAttr = memberInfo.GetCustomAttribute<HideInInspector>();
        if (tmpHideAttr != null)
        {
            return false;
        }

        ShowIfAttribute tmpAttr = memberInfo.GetCustomAttribute<ShowIfAttribute>();
        if (tmpAttr == null || parentValue == null)
        {
            return true;
        }

        return Mod_TypeReflectionManager.GetShowIfResult(tmpAttr, parentValue);
    }

    /// <summary>
    /// Returns true at the first ShowIf found on any field or property.
    /// </summary>
    private bool CheckAddShowifCallBack(FieldInfo[] tarFieldArray, PropertyInfo[] tarProperyArray)
    {
        for (int i = 0; i < tarFieldArray.Length; i++)
        {
            if (tarFieldArray[i].GetCustomAttribute<ShowIfAttribute>() != null)
            {
                return true;
            }
        }

        for (int i = 0; i < tarProperyArray.Length; i++)
        {
            if (tarProperyArray[i].GetCustomAttribute<ShowIfAttribute>() != null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 检查关联属性值有没有发生改变 如果改变了 就需要刷新显示
    /// </summary>
    public void OnChildValueChangeRefresh()
    {
        //先获取当前的值
        CurrentValue = GetValue();
        bool isNeedRefresh = false;
        FieldInfo[] tarFieldArray = Battlehub.Reflection.GetSerializableFields(GetMemberInfoType(CurrentValue), false);
        for (int i = 0; i < tarFieldArray.Length; i++)
        {
            if (_cacheActiveMembers.Contains(tarFieldArray[i]))
            {
                //当前是开启显示的  判断是否关闭显示
                if (!CheckMemberShow(CurrentValue, tarFieldArray[i]))
                {
                    isNeedRefresh = true;
                    break;
                }
            }
            else
            {
                //当前是关闭显示的  判断是否需要改为开启显示
                if (CheckMemberShow(CurrentValue, tarFieldArray[i]))
                {
                    isNeedRefresh = true;
                    break;
                }
            }
        }

        if (!isNeedRefresh)
        {
            //不用进行刷新，但是如果有分组显示，需要重新排序显示 应该只有在这边
            if (BtnEles != null && BtnEles.Count > 0)
            {
                HideAllGropEditor();
                DefaultOnClickGroup(GroupDatas[0], BtnEles[0].gameObject, true);
            }
            else
            {
                OpenGroupStyel();
            }
        }
        else
        {
            // The tab bar is torn down before the rebuild so its buttons return to the pool. The
            // button container is destroyed and nulled so DrawCustomButton allocates a fresh one.
            CloseGroupStyel();
            DestoryAllChild();
            if (CustomCreatPanel != null)
            {
                Destroy(CustomCreatPanel.gameObject);
            }

            CustomCreatPanel = null;
            CreateElementEditors(CurrentValue);
            // As in the expander handler, a tab bar appears only for two or more groups.
            if (GroupDatas.Count > 1)
            {
                OpenGroupStyel();
            }
        }
    }

    /// <summary>
    /// 加载自定义按钮
    /// </summary>
    /// <param name="tarType"></param>
    public void DrawCustomButton(Type tarType, object parentValue)
    {
        if (CustomCreatPanel == null)
        {
            CustomCreatPanel = CustomGroup.Alloc<Transform>();
        }

        for (int i = CustomCreatPanel.childCount - 1; i >= 0; i--)
        {
            CustomCreatPanel.GetChild(i).Recycle(true);
        }

        // GetMethods() with no flags returns public instance and static methods, including
        // inherited ones.
        MethodInfo[] methodInfos = tarType.GetMethods();
        foreach (MethodInfo method in methodInfos)
        {
            ButtonAttribute btnAttr =
                Attribute.GetCustomAttribute(method, typeof(ButtonAttribute)) as ButtonAttribute;
            if (btnAttr != null)
            {
                //判断是否允许绑定
                try
                {
                    bool IsIgnore = false;
                    IEnumerable<ShowIfAttribute> tmpShowAttrs = method.GetCustomAttributes<ShowIfAttribute>();
                    if (tmpShowAttrs != null)
                    {
                        foreach (ShowIfAttribute tmpTypeAttr in tmpShowAttrs)
                        {
                            if (tmpTypeAttr != null)
                            {
                                bool tmpResult = Mod_TypeReflectionManager.GetShowIfResult(tmpTypeAttr, parentValue);
                                if (!tmpResult)
                                {
                                    IsIgnore = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (IsIgnore)
                    {
                        continue;
                    }
                }
                catch (Exception)
                {
                    Debug.LogError("ShowIf属性重复" + method.Name);
                }

                ParameterInfo[] tmpParams = method.GetParameters();
                if (tmpParams.Length == 0)
                {
                    CreatButtonLabelUI(btnAttr, method);
                }
                else
                {
                    GameHelper.MyDebug("有参数的绑定方法，暂时无法处理 ：" + method.Name, 4);
                }
            }
        }
        ButtonTrs.gameObject.SetActive(CustomCreatPanel.childCount > 0);
    }

    /// <summary>
    /// Instantiates the button prefab from Resources into the container and labels it with the
    /// localized name. A click pulses the label and background to 1.05 scale over 0.2 s and back
    /// (two yoyo loops). It then reads the current value at click time, records this editor as
    /// CurClickEditor, and invokes the method on that value.
    /// </summary>
    private void CreatButtonLabelUI(ButtonAttribute buttonAttr, MethodInfo btnMethod)
    {
        Button curBtn = Instantiate(Resources.Load<GameObject>("RTE/Prefabs/Button_CustomBtn"), CustomCreatPanel).
            GetComponent<Button>();
        TextMeshProUGUI textMesh = curBtn.transform.Find("Text_BtnLabel").GetComponent<TextMeshProUGUI>();
        textMesh.text = buttonAttr.Name;
        CreatorHelper.SetLocalizationText(textMesh, buttonAttr.Name);
        Image showBgImg = curBtn.transform.Find("Image_ShowImg").GetComponent<Image>();
        if (curBtn != null)
        {
            curBtn.onClick.AddListener(() =>
            {
                textMesh.transform.DOScale(Vector3.one * 1.05f, 0.2f).SetLoops(2, LoopType.Yoyo);
                showBgImg.transform.DOScale(Vector3.one * 1.05f, 0.2f).SetLoops(2, LoopType.Yoyo);

                object curTarValue = GetValue();
                MonoSingleton<CreatorProjectManager>.Instance.CurClickEditor = this;
                btnMethod.Invoke(curTarValue, new object[0]);
            });
        }
    }

    /// <summary>
    /// Runs the member's OnValueChanged handler against the current parent value, then reloads
    /// every child editor so values changed by the handler appear.
    /// </summary>
    public void RunOnChangeValueFunc(MemberInfo memberInfo)
    {
        if (memberInfo == null)
        {
            return;
        }

        OnValueChangedAttribute tmpChangeFuncAttr = memberInfo.GetCustomAttribute<OnValueChangedAttribute>();
        if (tmpChangeFuncAttr == null)
        {
            return;
        }

        object curValue = GetValue();
        Mod_TypeReflectionManager.RunValueChangeAttrFunc(tmpChangeFuncAttr, curValue);
        //自动刷新显示
        for (int i = 0; i < _allChildEditors.Count; i++)
        {
            _allChildEditors[i].Reload(false);
        }
    }

    /// <summary>
    /// 根据接口类型，确定哪个创建类型 如果有AA接口的创建类型有两个类
    /// </summary>
    /// <param name="interfaceType"></param>
    /// <param name="isSuc"></param>
    /// <returns></returns>
    private Type CheckInterfaceCanReflect(Type interfaceType, out bool isSuc)
    {
        isSuc = false;
        Type curTarType = null;
        Type baseOptionType = typeof(GamePlayEvent.BaseOption);
        Type[] baseOptionInterfaces = baseOptionType.GetInterfaces();
        foreach (var item in baseOptionInterfaces)
        {
            if (item.Equals(interfaceType))
            {
                isSuc = true;
                return baseOptionType;
            }
        }

        Type baseBranchCheckType = typeof(BaseBranchCheck);
        Type[] baseBranchCheckInterfaces = baseBranchCheckType.GetInterfaces();
        foreach (var item in baseBranchCheckInterfaces)
        {
            if (item.Equals(interfaceType))
            {
                isSuc = true;
                return baseBranchCheckType;
            }
        }

        return curTarType;
    }

    /// <summary>
    /// 获取绑定下拉菜单的选择
    /// </summary>
    /// <returns></returns>
    public List<string> GetBindData()
    {
        List<string> tmpStrLi = new List<string>();
        tmpStrLi.Add("None");
        if (m_showType == null)
        {
            return tmpStrLi;
        }

        object tmpValue = null;
        CustomTypeFieldAccessor<object> tarAccessor = Target as CustomTypeFieldAccessor<object>;
        if (tarAccessor != null)
        {
            //判断是否需要添加show是否可选择
            tmpValue = tarAccessor.ParentValue;
        }
        else
        {
            tmpValue = Target;
        }

        m_ChildTypeDatas.Clear();
        if (tmpValue == null)
        {
            return tmpStrLi;
        }

        List<Type> tmpChildShowLis = Mod_TypeReflectionManager.GetAllChildTypes(m_showType, true);
        for (int i = 0; i < tmpChildShowLis.Count; i++)
        {
            TypeReflectData tmpChildTypeData = new TypeReflectData();
            Type chidlType = tmpChildShowLis[i];
            tmpChildTypeData.ThisType = chidlType;
            tmpChildTypeData.TypeName = chidlType.Name;
            LabelTextAttribute labelTextAttribute = Mod_TypeReflectionManager.GetLabelText(chidlType);
            if (labelTextAttribute != null)
            {
                tmpChildTypeData.LableName = labelTextAttribute.Text;
                string tmpLangStr = LocalizationHandler.Instance.GetValue(labelTextAttribute.Text);
                if (!string.IsNullOrEmpty(tmpLangStr))
                {
                    tmpChildTypeData.LableName = tmpLangStr;
                }
            }
            else
            {
                tmpChildTypeData.LableName = chidlType.Name;
            }

            m_ChildTypeDatas.Add(tmpChildTypeData);
            tmpStrLi.Add(tmpChildTypeData.LableName);
        }

        return tmpStrLi;
    }

    /// <summary>
    /// Finds the first subtype whose label equals the selection, so duplicate labels resolve to the
    /// earliest type. "None" or an unknown label stores null. Otherwise it stores a fresh instance,
    /// and Activator.CreateInstance needs a public parameterless constructor. The panel reloads
    /// only when an instance was created.
    /// </summary>
    public void OnBindValueChange(string selectStr)
    {
        TypeReflectData tmpReflectData = null;
        for (int i = 0; i < m_ChildTypeDatas.Count; i++)
        {
            TypeReflectData curData = m_ChildTypeDatas[i];
            if (curData.LableName == selectStr)
            {
                tmpReflectData = curData;
                break;
            }
        }

        BeginEdit();
        // The value layout is switched on before SetInputField, which switches back to the
        // dropdown layout when the value is null.
        BackgroundTrs.gameObject.SetActive(true);
        DropParTrs.gameObject.SetActive(false);
        DragTipTrs.gameObject.SetActive(true);
        bool isNeedReload = false;
        if (selectStr == "None" || tmpReflectData == null)
        {
            SetValue(null);
            SetInputField(null);
        }
        else
        {
            object tmpSetValue = Activator.CreateInstance(tmpReflectData.ThisType);
            SetValue(tmpSetValue);
            SetInputField(tmpSetValue);
            isNeedReload = true;
        }

        EndEdit();
        if (isNeedReload)
        {
            Reload();
        }
    }

    /// <summary>
    /// Only list elements can delete themselves; the list editor removes the entry at this
    /// element's index.
    /// </summary>
    public void OnClickDel()
    {
        GameHelper.MyDebug("点击删除按钮TargeType: " + Target.GetType().Name);
        IListElementAccessor ele = Target as IListElementAccessor;
        if (ele == null)
        {
            return;
        }

        CustomListEditor tmpListEditor = ele.Editor as CustomListEditor;
        if (tmpListEditor == null)
        {
            return;
        }

        tmpListEditor.OnClickDel(ele.Index);
    }

    /// <summary>
    /// Opens the link from HelpLinkAttribute on the current value's runtime type;
    /// CreateElementEditors shows this button only when that attribute exists.
    /// </summary>
    public void OnClickHelp()
    {
        HelpLinkAttribute linkAttribute =
            (HelpLinkAttribute)Attribute.GetCustomAttribute(CurrentValue.GetType(), typeof(HelpLinkAttribute));
        if (linkAttribute != null)
        {
            Application.OpenURL(linkAttribute.HttpStr);
        }
    }

    /// <summary>
    /// Marks the editor as a list element even when empty, so paste goes through the list editor.
    /// Only a non-null value switches to the compact row with the given name, delete button and
    /// drag support.
    /// </summary>
    public void SetEditorListEleModel(string name)
    {
        IsListChild = true;
        //如果是空的
        if (GetValue() == null)
        {
            return;
        }

        Img_TypeBg.gameObject.SetActive(false);
        LabTrs.gameObject.SetActive(false);
        DragTipTrs.gameObject.SetActive(true);
        InfoLabTrs.gameObject.SetActive(true);
        DelTrs.gameObject.SetActive(true);
        InfoLabelTxt.text = Label.text = name;
        GetDragInfo();
        if (DragEleCtrl != null)
        {
            DragEleCtrl.DragEnable = true;
        }
    }

    /// <summary>
    /// Forces the panel open and then removes all expander listeners, so the group handler from
    /// AwakeOverride no longer runs. Setting isOn first lets that handler react to the change
    /// before removal.
    /// </summary>
    public override void SetPanelKeepExpand()
    {
        base.SetPanelKeepExpand();
        KeepExpanState = true;
        //不显示TypeBg
        Expander.isOn = true;
        BackgroundTrs.gameObject.SetActive(false);
        Expander.onValueChanged.RemoveAllListeners();
    }

    /// <summary>
    /// 检查当前界面是否需要跟随属性变化
    /// </summary>
    /// <param name="memberInfo"></param>
    protected void CheckAndSetEditorExpand(PropertyEditor editor, MemberInfo memberInfo)
    {
        Type editorValueType = null;
        FieldInfo tmpFieldInfo = memberInfo as FieldInfo;
        if (tmpFieldInfo != null)
        {
            editorValueType = tmpFieldInfo.FieldType;
        }

        PropertyInfo tmpPropertyInfo = memberInfo as PropertyInfo;
        if (tmpPropertyInfo != null)
        {
            editorValueType = tmpPropertyInfo.PropertyType;
        }

        //检查是否类型继承里有OnStateUpdateAttribute
        if (editorValueType.GetCustomAttributes<OnStateUpdateAttribute>().Any())
        {
            // GetCustomAttributes returns an empty sequence, not null, when nothing is found, so
            // the sequence is checked for any entry.
            editor.SetPanelKeepExpand();
        }
        else
        {
            if (memberInfo.GetCustomAttributes<OnStateUpdateAttribute>().Any())
            {
                editor.SetPanelKeepExpand();
            }
        }
    }

    /// <summary>
    /// Finds the parent ListDragCtrl once and subscribes the drag and hover events once. It binds
    /// the three pointers to this editor on every call.
    /// </summary>
    private void GetDragInfo()
    {
        if (DragEleCtrl != null)
        {
            DragEleCtrl.DragEnable = true;
        }

        if (DragCtrl == null)
        {
            DragCtrl = transform.GetComponentInParent<ListDragCtrl>();
        }

        if (!IsRegisterDragEvent && DragEleCtrl != null)
        {
            IsRegisterDragEvent = true;
            DragEleCtrl.SetDataEditor(this);
            RegisterDragEvent();
        }

        UpPointer.SetDataEditor(this);
        DownPointer.SetDataEditor(this);
        BgPointer.SetDataEditor(this);
    }

    private void RegisterDragEvent()
    {
        DragEleCtrl.BeginAction += OnBeginDragFunc;
        if (BgPointer != null)
        {
            BgPointer.EnterAction += OnPointEnterUI;
            BgPointer.ExitAction += OnPointExitUI;
        }
    }

    private void UnRegisterDragEvent()
    {
        if (DragEleCtrl != null)
        {
            DragEleCtrl.BeginAction -= OnBeginDragFunc;
        }
        if (BgPointer != null)
        {
            BgPointer.EnterAction -= OnPointEnterUI;
            BgPointer.ExitAction -= OnPointExitUI;
        }
    }

    /// <summary>
    /// Gives the drag element its list controller and the row text for the drag preview; nothing
    /// happens when no ListDragCtrl was found in the parents.
    /// </summary>
    private void OnBeginDragFunc()
    {
        if (DragCtrl != null)
        {
            DragEleCtrl.SetParentCtr(DragCtrl);
            DragEleCtrl.SetPreviewInfo(InfoLabelTxt.text);
        }
    }

    /// <summary>
    /// 获取自己所在的列表位置
    /// </summary>
    /// <returns></returns>
    public int GetEleListIndex()
    {
        return (Target as IListElementAccessor).Index;
    }

    /// <summary>
    /// Hover highlight: image 1 on enter and image 0 on exit, on the type background's switcher.
    /// </summary>
    public void OnPointEnterUI()
    {
        UIImageSwitch tmpSwitcher = Img_TypeBg.GetComponent<UIImageSwitch>();
        if (tmpSwitcher != null)
        {
            tmpSwitcher.SetImage(1);
        }
    }

    public void OnPointExitUI()
    {
        UIImageSwitch tmpSwitcher = Img_TypeBg.GetComponent<UIImageSwitch>();
        if (tmpSwitcher != null)
        {
            tmpSwitcher.SetImage(0);
        }
    }
    /// <summary>
    /// 尝试在生成的时候调用
    /// </summary>
    /// <param name="memberInfo"></param>
    public void CheckPropertyInit(MemberInfo memberInfo, object parentValue)
    {
        if (memberInfo == null || parentValue == null)
        {
            return;
        }

        OnInspectorInitAttribute initAttribute = memberInfo.GetCustomAttribute<OnInspectorInitAttribute>();
        if (initAttribute == null || string.IsNullOrEmpty(initAttribute.Action))
        {
            return;
        }

        var methodInfo = parentValue.GetType().GetMethod(initAttribute.Action,
            BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
        if (methodInfo == null)
        {
            return;
        }

        methodInfo.Invoke(parentValue, null);
    }
}
