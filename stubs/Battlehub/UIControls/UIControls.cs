// Stand-in for Battlehub UIControls (tree view, menus, dialogs, dock panels): controls that hold their items and selection and raise their events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Battlehub.UIControls
{
    public class ItemArgs : EventArgs
    {
        public ItemArgs(object[] items, UnityEngine.EventSystems.PointerEventData pointerEventData = null) { Items = items; PointerEventData = pointerEventData; }
        public object[] Items { get; }
        public UnityEngine.EventSystems.PointerEventData PointerEventData { get; }
    }

    public class VirtualizingTreeViewItemDataBindingArgs : EventArgs
    {
        public object Item;
        public GameObject ItemPresenter;
        public bool HasChildren;
    }

    /// <summary>A tree control: holds its items and selection and raises binding, click and change events. Each item has a row: a child
    /// object named like the item, with a "Text" child that the item's binding fills; a click on a row clicks its item.</summary>
    public class VirtualizingTreeView : MonoBehaviour
    {
        public bool CanDrag = true, CanReparent = true, CanReorder = true, CanSelectAll = true, CanMultiSelect = true;

        public event EventHandler<VirtualizingTreeViewItemDataBindingArgs> ItemDataBinding;
        public event EventHandler<ItemArgs> ItemClick;
        public event Action DataChanged;

        private IEnumerable m_items;

        public IEnumerable Items
        {
            get { return m_items; }
            set
            {
                m_items = value;
                foreach (VirtualizingTreeViewItem row in GetComponentsInChildren<VirtualizingTreeViewItem>(true)) DestroyImmediate(row.gameObject);
                if (value != null) foreach (object item in value) AddRow(transform, item);
                DataChanged?.Invoke();
            }
        }

        public object SelectedItem { get; set; }

        /// <summary>A row for the item under the parent (the tree, or the row of the item's parent item).</summary>
        public VirtualizingTreeViewItem AddRow(Transform parent, object item)
        {
            GameObject row = new GameObject(item is UnityEngine.Object o ? o.name : item?.ToString());
            row.AddComponent<RectTransform>();
            row.transform.SetParent(parent, false);
            GameObject text = new GameObject("Text");
            text.transform.SetParent(row.transform, false);
            text.AddComponent<TMPro.TextMeshProUGUI>();
            VirtualizingTreeViewItem presenter = row.AddComponent<VirtualizingTreeViewItem>();
            presenter.Item = item;
            presenter.TreeView = this;
            ItemDataBinding?.Invoke(this, new VirtualizingTreeViewItemDataBindingArgs { Item = item, ItemPresenter = row });
            return presenter;
        }

        /// <summary>Selects an item as a click on it does.</summary>
        public void Click(object item, UnityEngine.EventSystems.PointerEventData eventData = null)
        {
            SelectedItem = item;
            ItemClick?.Invoke(this, new ItemArgs(new[] { item }, eventData));
        }
    }

    /// <summary>One row of a tree view; a click on it clicks its item.</summary>
    public class VirtualizingTreeViewItem : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        public object Item;
        public VirtualizingTreeView TreeView;
        public bool IsExpanded;
        public Action ItemDataChanged;
        public Button Button_Add;
        public Button Button_Reduce;

        public Sprite Icon { get; private set; }

        public RectTransform RectTransform { get { return transform as RectTransform; } }

        public void SetIcon(Sprite icon) { Icon = icon; }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { TreeView.Click(Item, eventData); }
    }
}

namespace Battlehub.UIControls.Binding
{
    public class HierarchicalDataChangedEventArgs : EventArgs
    {
    }
}

namespace Battlehub.UIControls.MenuControl
{
    public class MenuItemValidationArgs
    {
        public bool IsValid = true;
        public string Command;
    }

    [Serializable] public class MenuItemEvent : UnityEvent<string> { }
    [Serializable] public class MenuItemValidationEvent : UnityEvent<MenuItemValidationArgs> { }

    public class MenuItemInfo
    {
        public string Path;
        public string Text;
        public Sprite Icon;
        public int PrefabIndex;
        public string Command;
        public MenuItemEvent Action;
        public MenuItemValidationEvent Validate;
    }

    /// <summary>Marks a class whose static methods are menu commands.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MenuDefinitionAttribute : Attribute
    {
        public MenuDefinitionAttribute(int order = 0) { Order = order; }
        public int Order { get; }
    }

    /// <summary>Makes a method the command (or, with validate, the validation) of the menu item at a path.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MenuCommandAttribute : Attribute
    {
        public MenuCommandAttribute(string path, string iconPath = null, int priority = 0, bool validate = false)
        {
            Path = path;
            IconPath = iconPath;
            Priority = priority;
            Validate = validate;
        }

        public MenuCommandAttribute(string path, bool validate) : this(path, null, 0, validate) { }

        public string Path { get; }
        public string IconPath { get; }
        public int Priority { get; }
        public bool Validate { get; }
    }

    public class MainMenuButton : MonoBehaviour
    {
        public string Text;
    }
}

namespace Battlehub.UIControls.Dialogs
{
    public class DialogCancelArgs
    {
        public bool Cancel;
    }

    public delegate void DialogAction<T>(Dialog sender, T args);

    public class Dialog : MonoBehaviour
    {
        public event DialogAction<DialogCancelArgs> Ok;
        public event DialogAction<DialogCancelArgs> Cancel;

        public string HeaderText;
        public string ContentText;

        /// <summary>Presses a button of the dialog: raises its event and closes the dialog unless a handler cancels.</summary>
        public bool Press(bool ok)
        {
            DialogCancelArgs args = new DialogCancelArgs();
            if (ok) Ok?.Invoke(this, args);
            else Cancel?.Invoke(this, args);
            if (!args.Cancel) Destroy(gameObject);
            return !args.Cancel;
        }
    }

    public class DialogManager : MonoBehaviour
    {
        public Dialog ShowDialog(Sprite icon, string header, string content, DialogAction<DialogCancelArgs> okAction = null, string okText = "OK",
            DialogAction<DialogCancelArgs> cancelAction = null, string cancelText = "Cancel", float minWidth = 150, float minHeight = 100,
            float preferredWidth = 700, float preferredHeight = 400, bool canResize = true)
        {
            GameObject go = new GameObject("Dialog");
            go.transform.SetParent(transform, false);
            Dialog dialog = go.AddComponent<Dialog>();
            dialog.HeaderText = header;
            dialog.ContentText = content;
            if (okAction != null) dialog.Ok += okAction;
            if (cancelAction != null) dialog.Cancel += cancelAction;
            // Its header and content texts and its buttons (Cancel where there is a cancel action), each pressing the dialog.
            Part(go, "HeaderText").AddComponent<Text>().text = header;
            Part(go, "ContentText").AddComponent<Text>().text = content;
            AddButton(dialog, "OkButton", okText, true);
            if (cancelAction != null) AddButton(dialog, "CancelButton", cancelText, false);
            return dialog;
        }

        static GameObject Part(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static void AddButton(Dialog dialog, string name, string text, bool ok)
        {
            GameObject go = Part(dialog.gameObject, name);
            go.AddComponent<Button>().onClick.AddListener(() => dialog.Press(ok));
            Part(go, "Text").AddComponent<Text>().text = text;
        }
    }
}

namespace Battlehub.UIControls.DockPanels
{
    public enum RegionSplitType { None, Left, Top, Right, Bottom }
}
