// Stand-in for Battlehub RTEditor's inspector parts (ComponentEditor, PropertyDescriptor, IEditorsMap): which editor prefab edits which type, and the rows of a component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Battlehub.RTCommon;
using Battlehub.RTSL.Interface;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class PropertyDescriptor
    {
        public PropertyDescriptor(string label, object target, MemberInfo memberInfo)
        {
            Label = label;
            Target = target;
            MemberInfo = memberInfo;
        }

        public string Label;
        public object Target;
        public MemberInfo MemberInfo;
        public Action ValueChangedCallback;

        public Type MemberType
        {
            get { return MemberInfo is FieldInfo f ? f.FieldType : MemberInfo is PropertyInfo p ? p.PropertyType : null; }
        }
    }

    public interface IComponentDescriptor
    {
        Type ComponentType { get; }
    }

    public interface IEditorsMap
    {
        bool IsPropertyEditorEnabled(Type type, bool strict = false);
        GameObject GetPropertyEditor(Type type, bool strict = false);
        PropertyDescriptor[] GetPropertyDescriptors(Type componentType, IComponentDescriptor componentDescriptor = null, object converter = null);
    }

    /// <summary>The editor prefabs registered for types; a type without its own editor uses its nearest base type's (lists List&lt;&gt;'s).
    /// The editors map of the creator's build maps the game's editors: classes to MyCustomTypeEditor, components to CustomComponentEditor,
    /// strings, numbers, bools, enums, engine objects, lists and arrays to their Custom*Editor.</summary>
    public class EditorsMap : IEditorsMap
    {
        private readonly Dictionary<Type, GameObject> m_editors = new Dictionary<Type, GameObject>();

        public EditorsMap()
        {
            foreach ((Type type, string editor) in new[] { (typeof(object), "MyCustomTypeEditor"), (typeof(Component), "CustomComponentEditor"),
                (typeof(string), "CustomStringEditor"), (typeof(int), "CustomIntEditor"), (typeof(float), "CustomFloatEditor"), (typeof(bool), "CustomBoolEditor"),
                (typeof(Enum), "CustomEnumEditor"), (typeof(UnityEngine.Object), "CustomObjectEditor"), (typeof(List<>), "CustomListEditor"), (typeof(Array), "CustomArrayEditor") })
            {
                AddMapping(type, Resources.Load<GameObject>("RTE/Editors/" + editor));
            }
        }

        public void AddMapping(Type type, GameObject editor) { m_editors[type] = editor; }

        public bool IsPropertyEditorEnabled(Type type, bool strict = false) { return GetPropertyEditor(type, strict) != null; }

        public GameObject GetPropertyEditor(Type type, bool strict = false)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) type = typeof(List<>);
            for (Type t = type; t != null; t = strict ? null : t.BaseType)
            {
                if (m_editors.TryGetValue(t, out GameObject editor)) return editor;
            }
            return null;
        }

        /// <summary>
        /// Ignores componentDescriptor and converter, lists every serializable field and property
        /// of the type and leaves each Target null; the library's map takes the rows from the
        /// component descriptor when one is given.
        /// </summary>
        public PropertyDescriptor[] GetPropertyDescriptors(Type componentType, IComponentDescriptor componentDescriptor = null, object converter = null)
        {
            return global::Battlehub.Reflection.GetSerializableFields(componentType, false).Select(f => new PropertyDescriptor(f.Name, null, f))
                .Concat(global::Battlehub.Reflection.GetSerializableProperties(componentType, false).Select(p => new PropertyDescriptor(p.Name, null, p))).ToArray();
        }
    }

    public interface ISettingsComponent
    {
    }

    /// <summary>Makes previews; the stand-in has no renderer, so a preview is empty.</summary>
    public class ResourcePreviewUtility : IResourcePreviewUtility
    {
        public byte[] CreatePreviewData(UnityEngine.Object obj, bool isSprite = false) { return new byte[0]; }

        /// <summary>
        /// Waits one frame and then calls done without making a preview for any item, where the
        /// library's utility renders a preview for each item first.
        /// </summary>
        public IEnumerator CoCreatePreviews(ProjectItem[] items, Action done = null)
        {
            yield return null;
            done?.Invoke();
        }
    }

    /// <summary>The inspector of the components of one game object.</summary>
    public class ComponentEditor : MonoBehaviour
    {
        public Transform EditorsPanel;
        public Component[] Components;

        public Component Component { get { return Components != null && Components.Length > 0 ? Components[0] : null; } }
        public Type ComponentType { get { return Components != null && Components.Length > 0 ? Components[0].GetType() : null; } }
        protected PropertyInfo EnabledProperty { get { return ComponentType?.GetProperty("enabled"); } }
        protected IEditorsMap EditorsMap { get { return IOC.Resolve<IEditorsMap>(); } }

        public virtual void BuildEditor()
        {
            DestroyEditor();
            if (ComponentType == null || EditorsMap == null) return;
            BuildEditor(null, EditorsMap.GetPropertyDescriptors(ComponentType));
        }

        protected virtual void BuildEditor(IComponentDescriptor componentDescriptor, PropertyDescriptor[] descriptors)
        {
            foreach (PropertyDescriptor d in descriptors) BuildPropertyEditor(d);
        }

        protected void BuildPropertyEditor(PropertyDescriptor descriptor)
        {
            GameObject prefab = EditorsMap?.GetPropertyEditor(descriptor.MemberType);
            if (prefab == null) return;
            PropertyEditor editor = Instantiate(prefab, EditorsPanel).GetComponent<PropertyEditor>();
            if (editor != null) InitEditor(editor, descriptor);
        }

        protected virtual void InitEditor(PropertyEditor editor, PropertyDescriptor descriptor)
        {
            editor.Init(Components.Cast<object>().ToArray(), descriptor.MemberInfo, descriptor.Label, true, null, null, null, null, null, null, descriptor.ValueChangedCallback);
        }

        protected virtual void DestroyEditor()
        {
            if (EditorsPanel == null) return;
            for (int i = EditorsPanel.childCount - 1; i >= 0; --i) Destroy(EditorsPanel.GetChild(i).gameObject);
        }

        /// <summary>
        /// Both gizmo methods have empty bodies in this stub, so no gizmo appears; the library's
        /// ComponentEditor creates the component's gizmo from its descriptor and removes it again.
        /// </summary>
        protected void TryCreateGizmos(IComponentDescriptor componentDescriptor) { }
        protected void DestroyGizmos() { }
        protected virtual void OnDestroy() { DestroyEditor(); }
    }

    /// <summary>A number field dragged with the pointer.</summary>
    public class DragField : MonoBehaviour
    {
        public UnityEngine.Events.UnityEvent EndDrag = new UnityEngine.Events.UnityEvent();
    }

    /// <summary>Marks the camera that the editor's game view shows.</summary>
    public class GameViewCamera : MonoBehaviour
    {
    }

    public class RuntimeAnimation : MonoBehaviour { }
    public class RuntimeAnimationClip : ScriptableObject { }
    public class RuntimeAnimationProperty { }
}
