// Stand-in for UIWidgets (list views, combobox, autocomplete, tabs, accordion, switch, tree view): hold their data and raise their value events; no items are laid out.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UIWidgets
{
    /// <summary>
    /// Unlike UIWidgets' ObservableList, changing this list raises no change events, so no view
    /// refreshes on its own when items are added or removed.
    /// </summary>
    public class ObservableList<T> : List<T>
    {
        public ObservableList() { }
        public ObservableList(IEnumerable<T> items) : base(items) { }
        public List<T> ListReference() => this;
    }

    [Serializable]
    public class ListViewBaseEvent : UnityEventBase
    {
        public void AddListener(UnityAction<int, ListViewItem> call) => AddCall(call);
        public void RemoveListener(UnityAction<int, ListViewItem> call) => RemoveCall(call);
        public void Invoke(int index, ListViewItem item) { foreach (var c in Calls()) ((UnityAction<int, ListViewItem>)c)(index, item); }
    }

    [Serializable]
    public class ListViewItemPointerEvent : UnityEventBase
    {
        public void AddListener(UnityAction<int, ListViewItem, PointerEventData> call) => AddCall(call);
        public void RemoveListener(UnityAction<int, ListViewItem, PointerEventData> call) => RemoveCall(call);
    }

    public class ListViewItemEvents
    {
        public ListViewItemPointerEvent PointerEnter = new ListViewItemPointerEvent();
        public ListViewItemPointerEvent PointerExit = new ListViewItemPointerEvent();
        public ListViewItemPointerEvent PointerClick = new ListViewItemPointerEvent();
    }

    public class ListViewItem : MonoBehaviour
    {
        public int Index = -1;
        public virtual void LocaleChanged() { }
    }

    public abstract class ListViewBase : MonoBehaviour
    {
        public ListViewBaseEvent OnSelect = new ListViewBaseEvent();
        public ListViewItemEvents InstancesEvents = new ListViewItemEvents();
        public virtual void Init() { }
    }

    /// <summary>A list of strings with one selected index (-1: none).</summary>
    public class ListViewString : ListViewBase
    {
        ObservableList<string> _data = new ObservableList<string>();
        int _selected = -1;

        public ObservableList<string> DataSource { get => _data; set { _data = value ?? new ObservableList<string>(); _selected = -1; } }
        public int SelectedIndex
        {
            get => _selected;
            // Unlike UIWidgets, setting the index here raises no OnSelect and changes no item's
            // look; an index outside the data just becomes -1.
            set => _selected = value >= 0 && value < _data.Count ? value : -1;
        }
        /// <summary>
        /// Unlike UIWidgets, no items are redrawn here; the only effect is that a selected index
        /// past the end of the data is cleared to -1.
        /// </summary>
        public void UpdateItems() { if (_selected >= _data.Count) _selected = -1; }
        public void Clear() { _data.Clear(); _selected = -1; }
    }

    /// <summary>A combobox: a button that shows or hides its list view.</summary>
    public class ComboboxString : MonoBehaviour
    {
        public ListViewString ListView;
        public UnityEngine.UI.Button ToggleButton;
        public RectTransform ParentCanvas;

        public void ToggleList()
        {
            if (ListView != null) ListView.gameObject.SetActive(!ListView.gameObject.activeSelf);
        }
    }

    public class AutocompleteString : MonoBehaviour
    {
        public List<string> DataSource = new List<string>();
    }

    [Serializable]
    public class Tab
    {
        public string Name;
        public GameObject TabObject;
    }

    [Serializable] public class TabSelectEvent : UnityEvent<int> { }

    /// <summary>Tabs: assigning the tab objects selects the default tab (or the first), shows only its object and raises OnTabSelect.</summary>
    public class Tabs : MonoBehaviour
    {
        Tab[] _tabs = Array.Empty<Tab>();
        public string DefaultTabName = string.Empty;
        public TabSelectEvent OnTabSelect = new TabSelectEvent();

        public Tab[] TabObjects
        {
            get => _tabs;
            set
            {
                _tabs = value ?? Array.Empty<Tab>();
                if (_tabs.Length == 0) return;
                int index = Math.Max(0, Array.FindIndex(_tabs, t => t.Name == DefaultTabName));
                for (int i = 0; i < _tabs.Length; i++)
                    if (_tabs[i].TabObject != null) _tabs[i].TabObject.SetActive(i == index);
                OnTabSelect.Invoke(index);
            }
        }
    }

    public class AccordionItem
    {
        public GameObject ToggleObject;
        public GameObject ContentObject;
        public bool Open;
    }

    public class Accordion : MonoBehaviour
    {
        public ObservableList<AccordionItem> DataSource = new ObservableList<AccordionItem>();
    }

    [Serializable] public class SwitchEvent : UnityEvent<bool> { }

    /// <summary>An on/off switch: a changed IsOn raises OnValueChanged.</summary>
    public class Switch : MonoBehaviour
    {
        bool _isOn;
        public SwitchEvent OnValueChanged = new SwitchEvent();
        public bool IsOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; OnValueChanged.Invoke(value); }
        }
    }

    public class TreeViewItem
    {
        public TreeViewItem(string name, Sprite icon = null) { Name = name; Icon = icon; }
        public string Name;
        public Sprite Icon;
        public object Tag;
    }

    public class TreeNode<TItem>
    {
        public TreeNode(TItem item, ObservableList<TreeNode<TItem>> nodes = null, bool isExpanded = false, bool isVisible = true)
        {
            Item = item; Nodes = nodes ?? new ObservableList<TreeNode<TItem>>(); IsExpanded = isExpanded; IsVisible = isVisible;
        }
        public TItem Item;
        public ObservableList<TreeNode<TItem>> Nodes;
        public bool IsExpanded;
        public bool IsVisible;
    }

    public class TreeNodeToggle : MonoBehaviour
    {
        public UnityEvent OnClick = new UnityEvent();
    }

    public class TreeViewComponent : ListViewItem
    {
        public TreeNode<TreeViewItem> Node;
        public TreeViewItem Item => Node?.Item;
        public TreeNodeToggle Toggle;
    }

    /// <summary>A tree of nodes with one selected node; no node components are laid out, so none is clicked.</summary>
    public class TreeView : ListViewBase
    {
        public ObservableList<TreeNode<TreeViewItem>> Nodes = new ObservableList<TreeNode<TreeViewItem>>();
        public TreeNode<TreeViewItem> SelectedNode { get; private set; }
        public void Select(TreeNode<TreeViewItem> node) => SelectedNode = node;
        /// <summary>Removes the shown item at the index (no items are shown here).</summary>
        public void RemoveItemAt(int index) { }
    }
}
