// Stand-in for Odin Inspector (Sirenix.OdinInspector attributes): inspector hints; they keep what the game's runtime editor reads.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class LabelTextAttribute : Attribute
    {
        public string Text;
        public LabelTextAttribute(string text) { Text = text; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class ShowIfAttribute : Attribute
    {
        public string Condition;
        public ShowIfAttribute(string condition, bool animate = true) { Condition = condition; }
        /// <summary>
        /// The value to compare with is dropped, unlike Odin, which keeps it so the member shows
        /// only when the condition equals that value.
        /// </summary>
        public ShowIfAttribute(string condition, object optionalValue, bool animate = true) { Condition = condition; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class HideIfAttribute : Attribute
    {
        /// <summary>
        /// Keeps neither the condition nor the value, unlike Odin, which stores both.
        /// </summary>
        public HideIfAttribute(string condition, object optionalValue, bool animate = true) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class TabGroupAttribute : Attribute
    {
        public string TabId;
        public string TabName;
        public float Order;
        public TabGroupAttribute(string tab, bool useFixedHeight = false, float order = 0) { TabId = TabName = tab; Order = order; }
    }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class ValueDropdownAttribute : Attribute
    {
        public string ValuesGetter;
        public ValueDropdownAttribute(string valuesGetter) { ValuesGetter = valuesGetter; }
    }

    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public class ButtonAttribute : Attribute
    {
        public string Name;
        public ButtonAttribute() { }
        public ButtonAttribute(string name) { Name = name; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class OnValueChangedAttribute : Attribute
    {
        public string Action;
        public OnValueChangedAttribute(string action, bool includeChildren = false) { Action = action; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class OnStateUpdateAttribute : Attribute
    {
        public OnStateUpdateAttribute(string action) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class OnInspectorInitAttribute : Attribute
    {
        public string Action;
        public OnInspectorInitAttribute(string action) { Action = action; }
    }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class ShowInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class PropertyOrderAttribute : Attribute
    {
        public float Order;
        public PropertyOrderAttribute(float order) { Order = order; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class HorizontalGroupAttribute : Attribute
    {
        public float LabelWidth;
        public HorizontalGroupAttribute(string group = "_DefaultHorizontalGroup") { }
    }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class HideLabelAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class InfoBoxAttribute : Attribute
    {
        public InfoBoxAttribute(string message) { }
    }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(float r, float g, float b, float a = 1f) { }
    }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool DraggableItems;
        public bool ShowPaging;
        public string OnBeginListElementGUI;
        public string OnEndListElementGUI;
    }

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class MultiLinePropertyAttribute : Attribute
    {
        public MultiLinePropertyAttribute(int lines = 3) { }
    }
}
