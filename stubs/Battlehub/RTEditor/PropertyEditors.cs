// Stand-in for Battlehub RTEditor's property editors (Battlehub.RTEditor.PropertyEditor and kin): inspector rows that read and write a member of their targets by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public abstract class PropertyEditor : MonoBehaviour
    {
        public TextMeshProUGUI Label;
        public bool IsShowIfProperty;
        public Action m_ChildRefreshCallBack;
        /// <summary>Lets owners add items to this row's context menu.</summary>
        public event Action<global::Battlehub.RTEditor.ViewModels.ContextMenuEventArgs> ExtraMenuAction;

        private Action<bool> m_destroyed;
        protected Action m_beginRecord;
        protected Action m_endRecord;
        protected Action m_valueChanged;

        public object[] Targets { get; private set; }
        public object[] Accessors { get; private set; }
        public object Target { get { return Targets != null && Targets.Length > 0 ? Targets[0] : null; } }
        public object Accessor { get { return Accessors != null && Accessors.Length > 0 ? Accessors[0] : null; } }
        public MemberInfo MemberInfo { get; private set; }

        /// <summary>The type of the edited member.</summary>
        public Type MemberInfoType
        {
            get { return MemberInfo is FieldInfo f ? f.FieldType : MemberInfo is PropertyInfo p ? p.PropertyType : null; }
        }

        public CustomTypeFieldAccessor<object> SelfValue { get { return Target as CustomTypeFieldAccessor<object>; } }

        protected void Awake() { AwakeOverride(); }
        protected void OnDestroy() { OnDestroyOverride(); m_destroyed?.Invoke(false); }
        protected virtual void AwakeOverride() { }
        protected virtual void OnDestroyOverride() { }

        public void Init(object target, MemberInfo memberInfo, string label = null, bool enableUndo = true, Action beginRecord = null, Action endRecord = null,
            Action valueChanging = null, Action endEdit = null, Action afterRedo = null, Action afterUndo = null, Action valueChanged = null,
            Action<object, object> eraseTargetCallback = null, object childDescriptors = null)
        {
            Init(new[] { target }, memberInfo, label, enableUndo, beginRecord, endRecord, valueChanging, endEdit, afterRedo, afterUndo, valueChanged, eraseTargetCallback, childDescriptors);
        }

        /// <summary>
        /// Only beginRecord, endRecord and valueChanged are kept; enableUndo, valueChanging,
        /// endEdit, the undo and redo callbacks, eraseTargetCallback and childDescriptors are
        /// ignored, so edits record no undo step, unlike the library's PropertyEditor, which
        /// records one when enableUndo is set. The targets also serve as their own accessors.
        /// </summary>
        public void Init(object[] targets, MemberInfo memberInfo, string label = null, bool enableUndo = true, Action beginRecord = null, Action endRecord = null,
            Action valueChanging = null, Action endEdit = null, Action afterRedo = null, Action afterUndo = null, Action valueChanged = null,
            Action<object, object> eraseTargetCallback = null, object childDescriptors = null)
        {
            m_beginRecord = beginRecord;
            m_endRecord = endRecord;
            m_valueChanged = valueChanged;
            InitOverride(targets, targets, memberInfo, eraseTargetCallback, label);
        }

        protected virtual void InitOverride(object[] target, object[] accessor, MemberInfo memberInfo, Action<object, object> eraseTargetCallback = null, string label = null)
        {
            Targets = target;
            Accessors = accessor;
            MemberInfo = memberInfo;
            if (Label != null) Label.text = label ?? memberInfo?.Name;
            Reload(true);
        }

        public virtual void Reload(bool force = false) { }

        public void BeginEdit(bool record = true) { if (record) m_beginRecord?.Invoke(); }

        public void EndEdit(bool record = true)
        {
            if (record) m_endRecord?.Invoke();
            m_valueChanged?.Invoke();
        }

        protected virtual void SetIndent(float indent) { }
        public virtual void SetPanelKeepExpand() { }
        public virtual void OnPointClick(object sendContainer, PointerEventData eventData) { }
        public virtual void OnPasteFunc(object pasteData) { }
        public void SetDestoryEvent(Action<bool> destroyed) { m_destroyed += destroyed; }

        protected object GetRawValue(int index)
        {
            object accessor = index < 0 ? Accessor : Accessors[index];
            if (accessor == null) return null;
            return MemberInfo is FieldInfo f ? f.GetValue(accessor) : ((PropertyInfo)MemberInfo).GetValue(accessor);
        }

        protected void SetRawValue(object value, int index)
        {
            for (int i = 0; i < Accessors.Length; ++i)
            {
                if (index >= 0 && index != i) continue;
                if (MemberInfo is FieldInfo f) f.SetValue(Accessors[i], value);
                else ((PropertyInfo)MemberInfo).SetValue(Accessors[i], value);
            }
        }

        public bool HasMixedValues()
        {
            return Accessors != null && Accessors.Length > 1 && Enumerable.Range(1, Accessors.Length - 1).Any(i => !Equals(GetRawValue(i), GetRawValue(0)));
        }
    }

    public abstract class PropertyEditor<T> : PropertyEditor
    {
        public T GetValue(int index = -1)
        {
            object v = GetRawValue(index);
            return v is T t ? t : default;
        }

        public void SetValue(T value, int index = -1) { SetRawValue(value, index); }

        public override void Reload(bool force = false)
        {
            if (MemberInfo != null) SetInputField(GetValue());
        }

        protected virtual void SetInputField(T value) { }
    }

    public abstract class ConvertablePropertyEditor<T> : PropertyEditor<T>
    {
        public TMP_InputField m_input;
        protected IFormatProvider FormatProvider { get { return CultureInfo.InvariantCulture; } }
        protected virtual float FromMeters(float value) { return value; }
        protected virtual float ToMeters(float value) { return value; }
    }

    public class BoolEditor : PropertyEditor<bool>
    {
        public Toggle m_input;

        protected override void AwakeOverride() { m_input.onValueChanged.AddListener(OnValueChanged); }

        protected override void SetInputField(bool value)
        {
            if (m_input != null) m_input.SetIsOnWithoutNotify(value);
        }

        protected virtual void OnValueChanged(bool value)
        {
            BeginEdit();
            SetValue(value);
            EndEdit();
        }
    }

    public class StringEditor : PropertyEditor<string>
    {
        public TMP_InputField m_input;

        protected override void AwakeOverride()
        {
            m_input.onValueChanged.AddListener(OnValueChanged);
            m_input.onEndEdit.AddListener(OnEndEdit);
        }

        protected override void SetInputField(string value)
        {
            if (m_input != null) m_input.SetTextWithoutNotify(value);
        }

        protected virtual void OnValueChanged(string value)
        {
            BeginEdit();
            SetValue(value);
        }

        protected virtual void OnEndEdit(string value) { EndEdit(); }
    }

    public class IntEditor : ConvertablePropertyEditor<int>
    {
        protected override void AwakeOverride()
        {
            m_input.onValueChanged.AddListener(OnValueChanged);
            m_input.onEndEdit.AddListener(OnEndEdit);
        }

        protected override void SetInputField(int value)
        {
            if (m_input != null) m_input.SetTextWithoutNotify(value.ToString(FormatProvider));
        }

        protected virtual void OnValueChanged(string value)
        {
            if (int.TryParse(value, NumberStyles.Any, FormatProvider, out int v))
            {
                BeginEdit();
                SetValue(v);
            }
        }

        protected virtual void OnEndEdit(string value) { EndEdit(); }
    }

    /// <summary>
    /// An empty body: this stub shows no field and sets nothing, while the library's ObjectEditor
    /// shows the referenced object and lets the user pick another.
    /// </summary>
    public class ObjectEditor : PropertyEditor<UnityEngine.Object>
    {
    }

    /// <summary>An enum member as a dropdown of its names; picking one sets the value.</summary>
    public class CustomEnumEditor : PropertyEditor<object>
    {
        public TMP_Dropdown m_input;
        private Array m_values;

        public bool IsListElement { get; private set; }

        protected override void AwakeOverride() { m_input.onValueChanged.AddListener(OnValueChanged); }

        protected override void SetInputField(object value)
        {
            if (value == null) return;
            m_values = Enum.GetValues(value.GetType());
            m_input.ClearOptions();
            m_input.AddOptions(Enum.GetNames(value.GetType()).Select(n => new TMP_Dropdown.OptionData(n)).ToList());
            m_input.SetValueWithoutNotify(Array.IndexOf(m_values, value));
        }

        private void OnValueChanged(int index)
        {
            BeginEdit();
            SetValue(m_values.GetValue(index));
            EndEdit();
        }

        /// <summary>Shows the row as an element of a list.</summary>
        public void SetEditorListEleModel() { IsListElement = true; }
    }

    /// <summary>An element of an edited list, as the member "Value" of an accessor object.</summary>
    public interface IListElementAccessor
    {
        PropertyEditor Editor { get; }
        int Index { get; }
        string Name { get; set; }
        object Value { get; set; }
        Type Type { get; }
    }

    public class ListElementAccessor : IListElementAccessor
    {
        private readonly IListEditor m_editor;
        private readonly int m_target;

        public ListElementAccessor(IListEditor editor, int target, int index, Type type)
        {
            m_editor = editor;
            m_target = target;
            Index = index;
            Type = type;
            Name = "Element " + index;
        }

        public PropertyEditor Editor { get { return m_editor; } }
        public int Index { get; }
        public string Name { get; set; }
        public Type Type { get; }

        public object Value
        {
            get { IList list = m_editor.GetValue(m_target); return list != null && Index < list.Count ? list[Index] : null; }
            set { m_editor.GetValue(m_target)[Index] = value; }
        }
    }

    /// <summary>A list member: when expanded, one row (the element type's editor) for each element.</summary>
    public class IListEditor : PropertyEditor<IList>
    {
        public Toggle Expander;
        public Transform Panel;
        public PropertyEditor m_editorPrefab;
        protected Type m_propertyType;

        protected Type PropertyType { get { return m_propertyType ?? MemberInfoType; } }

        protected override void AwakeOverride() { Expander.onValueChanged.AddListener(OnExpanded); }

        protected override void InitOverride(object[] target, object[] accessor, MemberInfo memberInfo, Action<object, object> eraseTargetCallback = null, string label = null)
        {
            Type elementType = GetElementType(accessor[0], memberInfo);
            GameObject prefab = elementType == null ? null : global::Battlehub.RTCommon.IOC.Resolve<IEditorsMap>()?.GetPropertyEditor(elementType);
            m_editorPrefab = prefab != null ? prefab.GetComponent<PropertyEditor>() : null;
            base.InitOverride(target, accessor, memberInfo, eraseTargetCallback, label);
        }

        private void DestroyElementEditors()
        {
            for (int i = Panel.childCount - 1; i >= 0; --i) Destroy(Panel.GetChild(i).gameObject);
        }

        public virtual Type GetElementType(object accessor, MemberInfo memberInfo)
        {
            Type type = accessor is CustomTypeFieldAccessor field ? field.Type : memberInfo is FieldInfo f ? f.FieldType : memberInfo is PropertyInfo p ? p.PropertyType : null;
            if (type == null || type == typeof(object)) return null;
            m_propertyType = type;
            return type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
        }

        protected IListElementAccessor CreateAccessor(int target, int index)
        {
            Type type = PropertyType;
            return new ListElementAccessor(this, target, index, type == null ? typeof(object) : type.IsArray ? type.GetElementType() : type.GetGenericArguments().FirstOrDefault() ?? typeof(object));
        }

        protected override void SetInputField(IList value)
        {
            DestroyElementEditors();
            if (Expander.isOn && m_editorPrefab != null) CreateElementEditors();
        }

        /// <summary>
        /// Empty in this stub, so expanding a list adds no element rows; the library's list editor
        /// creates one row for each element here.
        /// </summary>
        protected virtual void CreateElementEditors() { }

        protected virtual void OnExpanded(bool isExpanded)
        {
            Panel.gameObject.SetActive(isExpanded);
            DestroyElementEditors();
            if (isExpanded && m_editorPrefab != null) CreateElementEditors();
        }
        protected virtual IList CreateInstance() { return (IList)Activator.CreateInstance(PropertyType); }

        protected virtual IList Resize(IList list, int size)
        {
            IList result = (IList)Activator.CreateInstance(PropertyType);
            Type element = PropertyType.GetGenericArguments()[0];
            for (int i = 0; i < size; ++i)
            {
                result.Add(list != null && i < list.Count ? list[i] : element.IsValueType ? Activator.CreateInstance(element) : null);
            }
            return result;
        }
    }

    /// <summary>A member of the custom-type value that a CustomTypeEditor edits, as the member "Value" of an accessor object.</summary>
    public class CustomTypeFieldAccessor
    {
        private readonly MemberInfo m_memberInfo;

        public CustomTypeFieldAccessor(PropertyEditor editor, int index, MemberInfo memberInfo, string name)
        {
            Editor = editor;
            Index = index;
            m_memberInfo = memberInfo;
            Name = name;
        }

        public PropertyEditor Editor { get; }
        public int Index { get; }
        public string Name { get; set; }
        public Type Type { get { return m_memberInfo is FieldInfo f ? f.FieldType : ((PropertyInfo)m_memberInfo).PropertyType; } }

        public object ParentValue
        {
            get { return (Editor as CustomTypeEditor)?.GetValue(Index); }
        }

        public object Value
        {
            get
            {
                object parent = ParentValue;
                if (parent == null) return null;
                return m_memberInfo is FieldInfo f ? f.GetValue(parent) : ((PropertyInfo)m_memberInfo).GetValue(parent);
            }
            set
            {
                object parent = ParentValue;
                if (parent == null) return;
                if (m_memberInfo is FieldInfo f) f.SetValue(parent, value);
                else ((PropertyInfo)m_memberInfo).SetValue(parent, value);
            }
        }

        public TAttribute GetCustomAttribute<TAttribute>() where TAttribute : Attribute
        {
            return m_memberInfo.GetCustomAttribute<TAttribute>();
        }
    }

    public class CustomTypeFieldAccessor<T> : CustomTypeFieldAccessor
    {
        public CustomTypeFieldAccessor(PropertyEditor editor, int index, MemberInfo memberInfo, string name) : base(editor, index, memberInfo, name) { }
    }

    public class CustomTypeEditor : PropertyEditor<object>
    {
        public Toggle Expander;
        public Transform Panel;
        protected Dictionary<MemberInfo, PropertyDescriptor> ChildDescriptors;
        protected object CurrentValue;
        public bool StartExpanded;

        protected IEditorsMap EditorsMap { get { return global::Battlehub.RTCommon.IOC.Resolve<IEditorsMap>(); } }

        protected override void AwakeOverride() { Expander.onValueChanged.AddListener(OnExpanded); }

        protected override void InitOverride(object[] target, object[] accessor, MemberInfo memberInfo, Action<object, object> eraseTargetCallback = null, string label = null)
        {
            base.InitOverride(target, accessor, memberInfo, eraseTargetCallback, label);
            if (StartExpanded) Expander.isOn = true;
        }

        /// <summary>Shows the value again when it is another object than the one shown (or when forced), with its member rows if expanded.</summary>
        public override void Reload(bool force = false)
        {
            if (MemberInfo == null) return;
            object value = GetValue();
            if (!force && ReferenceEquals(value, CurrentValue)) return;
            CurrentValue = value;
            SetInputField(value);
            if (!Expander.isOn) return;
            DestoryAllChild();
            CreateElementEditors(value);
        }

        private void OnExpanded(bool isExpanded)
        {
            Panel.gameObject.SetActive(isExpanded);
            DestoryAllChild();
            CurrentValue = GetValue();
            if (isExpanded) CreateElementEditors(CurrentValue);
        }

        protected override void SetInputField(object value) { }

        public virtual void CreateElementEditors(object value)
        {
            if (value == null) return;
            foreach (FieldInfo f in global::Battlehub.Reflection.GetSerializableFields(value.GetType(), false)) CreateElementEditor(f, f.FieldType);
        }

        /// <summary>
        /// Empty in this stub, so expanding shows no member rows even though CreateElementEditors
        /// visits each serializable field; the library's CustomTypeEditor instantiates an editor
        /// row for each member.
        /// </summary>
        protected virtual void CreateElementEditor(MemberInfo memberInfo, Type type) { }
        protected virtual void DestoryAllChild()
        {
            for (int i = Panel.childCount - 1; i >= 0; --i) Destroy(Panel.GetChild(i).gameObject);
        }
        public virtual object Duplicate(object value) { return value; }
        protected void OnBeginRecordValue() { BeginEdit(); }
        protected void OnEndRecordValue() { EndEdit(); }
    }
}
