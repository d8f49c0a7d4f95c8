// Stand-in for Battlehub RTEditor's view models and views (Battlehub.RTEditor.ViewModels, .Views): hold selection, menu items and events; no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTSL.Interface;
using Battlehub.UIControls;
using Battlehub.UIControls.Binding;
using Battlehub.UIControls.Dialogs;
using Battlehub.UIControls.MenuControl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Battlehub.RTEditor.ViewModels
{
    public class ViewModel : MonoBehaviour
    {
        protected IRTE Editor { get { return IOC.Resolve<IRTE>(); } }
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class MenuItemViewModel
    {
        public class ValidationArgs
        {
            public bool IsValid = true;
            public object Command;
        }

        public string Path;
        public string Text;
        public Sprite Icon;
        public int TypeIndex;
        public string Command;
        public Action<string> Action;
        public Action<ValidationArgs> Validate;
    }

    public class ContextMenuEventArgs : EventArgs
    {
        public ContextMenuEventArgs(List<MenuItemViewModel> menuItems) { MenuItems = menuItems; }
        public List<MenuItemViewModel> MenuItems { get; }
    }

    /// <summary>The scene hierarchy: the exposed objects, the selection among them and the creator's room/module controls.</summary>
    public class HierarchyViewModel : ViewModel
    {
        public TMPro.TMP_Dropdown ModuleDropdown;
        public TMPro.TMP_Dropdown RoomDropdown;
        public Button Button_Module;
        public Button Button_Record;
        public Transform Content;

        public event EventHandler<ContextMenuEventArgs> ContextMenuOpened;
        /// <summary>Raised by a hierarchy row when it shows a new object.</summary>
        public Action<RectTransform, GameObject> OnObjectAdded;
        public event EventHandler<HierarchicalDataChangedEventArgs> HierarchicalDataChanged;

        private List<ExposeToEditor> m_selected = new List<ExposeToEditor>();

        protected override void Awake() { IOC.Register(this); }
        protected override void OnDestroy() { IOC.Unregister(this); }

        public IEnumerable<ExposeToEditor> SelectedItems { get { return m_selected; } }
        public ExposeToEditor SelectedItem { get { return m_selected.FirstOrDefault(); } }

        public void Select(IEnumerable<ExposeToEditor> items)
        {
            m_selected = items.Where(i => i != null).ToList();
            IRTE rte = IOC.Resolve<IRTE>();
            if (rte != null) rte.Selection.activeGameObject = SelectedItem != null ? SelectedItem.gameObject : null;
            HierarchicalDataChanged?.Invoke(this, new HierarchicalDataChangedEventArgs());
        }

        public void OpenContextMenu(List<MenuItemViewModel> menuItems) { ContextMenuOpened?.Invoke(this, new ContextMenuEventArgs(menuItems)); }

        /// <summary>A right click on a row: the row's object is selected and the hierarchy's context menu opens with the items its listeners add.</summary>
        public void OpenContextMenu(ExposeToEditor item)
        {
            Select(new[] { item });
            List<MenuItemViewModel> menuItems = new List<MenuItemViewModel>();
            OpenContextMenu(menuItems);
            IOC.Resolve<global::Battlehub.RTEditor.Views.ContextMenuView>(nameof(global::Battlehub.RTEditor.Views.ContextMenuView))?.Show(menuItems);
        }
    }

    public interface IProjectTreeModel
    {
        event EventHandler<ContextMenuEventArgs> ContextMenuOpened;
        ProjectItem SelectedItem { get; }
        IEnumerable<ProjectItem> SelectedItems { get; }
    }

    public interface IProjectFolderViewModel
    {
        event EventHandler<ContextMenuEventArgs> ContextMenuOpened;
        IEnumerable<ProjectItem> SelectedItems { get; }
    }

    public class ProjectViewModel : ViewModel
    {
        public event Action<IEnumerable<ProjectItem>, IEnumerable<ProjectItem>> SelectionChanged;

        protected override void Awake() { IOC.Register(this); }
        protected override void OnDestroy() { IOC.Unregister(this); }
    }

    public class SelectObjectViewModel : ViewModel
    {
        public Action<IEnumerable<ProjectItem>, IEnumerable<ProjectItem>> SelectionChanged;
    }

    public class ToolsViewModel : ViewModel
    {
        public bool IsPlay
        {
            get { return Editor != null && Editor.IsPlaying; }
            set { if (Editor != null) Editor.IsPlaying = value; }
        }
    }

    /// <summary>The inspector: a component editor (the editors map's editor for components) for each of the game's components of the selected object.</summary>
    public class InspectorViewModel : ViewModel
    {
        public event Action Refreshed;

        private IRuntimeSelection m_selection;

        protected override void Awake() { IOC.Register(this); }

        protected override void Start()
        {
            m_selection = Editor?.Selection;
            if (m_selection != null) m_selection.SelectionChanged += Fresh;
        }

        protected override void OnDestroy()
        {
            IOC.Unregister(this);
            if (m_selection != null) m_selection.SelectionChanged -= Fresh;
        }

        public void Fresh()
        {
            for (int i = transform.childCount - 1; i >= 0; --i) Destroy(transform.GetChild(i).gameObject);
            GameObject selected = m_selection?.activeGameObject;
            GameObject prefab = IOC.Resolve<IEditorsMap>()?.GetPropertyEditor(typeof(Component));
            if (selected != null && prefab != null)
            {
                foreach (Component component in selected.GetComponents<Component>().Where(c => c.GetType().Assembly != typeof(Component).Assembly))
                {
                    ComponentEditor editor = Instantiate(prefab, transform).GetComponent<ComponentEditor>();
                    editor.name = component.GetType().Name;
                    editor.Components = new[] { component };
                    editor.BuildEditor();
                }
            }
            Refreshed?.Invoke();
        }
    }

    public class AssetLibraryImportViewModel : ViewModel
    {
        public event Action ImportCompleted;
    }

    /// <summary>The file import window: the chosen paths, its dialog and the event raised when the import is done.</summary>
    public class ImportFileViewModel : ViewModel
    {
        public List<string> Paths = new List<string>();
        public Dialog ParentDialog;
        public UnityEvent ImportDoneFunc = new UnityEvent();
    }
}

namespace Battlehub.RTEditor.Views
{
    using global::Battlehub.RTEditor.ViewModels;

    public class View : MonoBehaviour
    {
        protected IRTE Editor { get { return IOC.Resolve<IRTE>(); } }
        protected RuntimeWindow Window { get { return GetComponentInParent<RuntimeWindow>(); } }
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivated(object sender, EventArgs e) { }
        protected virtual void OnDeactivated(object sender, EventArgs e) { }
    }

    /// <summary>The scene's tree: the tree's items are the exposed objects with no exposed parent, and each exposed object's row holds
    /// the rows of the exposed objects under it; rebuilt when the exposed objects change. A click on a row selects its object, a right
    /// click opens the hierarchy's context menu.</summary>
    public class HierarchyView : View
    {
        public VirtualizingTreeView TreeView;
        private readonly List<(ExposeToEditor Item, Transform Parent, string Name)> m_shown = new List<(ExposeToEditor, Transform, string)>();

        protected override void Awake()
        {
            if (TreeView == null)
            {
                TreeView = new GameObject("TreeView").AddComponent<VirtualizingTreeView>();
                TreeView.transform.SetParent(transform, false);
            }
            TreeView.ItemClick += OnItemClick;
        }

        private void OnItemClick(object sender, ItemArgs e)
        {
            HierarchyViewModel model = GetComponent<HierarchyViewModel>();
            ExposeToEditor item = (ExposeToEditor)e.Items[0];
            if (e.PointerEventData != null && e.PointerEventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Right) model.OpenContextMenu(item);
            else model.Select(new[] { item });
        }

        private void Update()
        {
            List<ExposeToEditor> exposed = EngineLoop.Roots().Where(r => r != null && r.GetComponentInParent<RuntimeEditor>() == null)
                .SelectMany(r => r.GetComponentsInChildren<ExposeToEditor>(true)).Where(e => !e.MarkAsDestroyed).ToList();
            if (exposed.Count == m_shown.Count && exposed.Select((e, i) => m_shown[i].Item == e && m_shown[i].Parent == e.transform.parent && m_shown[i].Name == e.name).All(same => same)) return;
            m_shown.Clear();
            m_shown.AddRange(exposed.Select(e => (e, e.transform.parent, e.name)));
            Dictionary<ExposeToEditor, ExposeToEditor> parents = exposed.ToDictionary(e => e, e => e.transform.parent == null ? null : e.transform.parent.GetComponentInParent<ExposeToEditor>());
            TreeView.Items = exposed.Where(e => parents[e] == null || !exposed.Contains(parents[e])).ToList();
            Dictionary<ExposeToEditor, VirtualizingTreeViewItem> rows = TreeView.GetComponentsInChildren<VirtualizingTreeViewItem>().ToDictionary(r => (ExposeToEditor)r.Item);
            foreach (ExposeToEditor e in exposed)
            {
                if (!rows.TryGetValue(e, out VirtualizingTreeViewItem row)) rows[e] = row = TreeView.AddRow(rows[parents[e]].transform, e);
                row.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = e.name;
                row.Button_Add = Part(row.gameObject, "Button_Add");
                row.Button_Reduce = Part(row.gameObject, "Button_Reduce");
                GetComponent<HierarchyViewModel>()?.OnObjectAdded?.Invoke((RectTransform)row.transform, e.gameObject);
            }
        }

        private static Button Part(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<Button>();
        }
    }

    public class ToolsView : View
    {
        public void ExitGame()
        {
            IRTE rte = IOC.Resolve<IRTE>();
            if (rte != null) rte.IsPlaying = false;
        }
    }

    /// <summary>The shared context menu, registered under its name. Shown, it has an object with a Button for each part of its valid
    /// items' paths; clicking an item's button closes the menu and runs the item's action.</summary>
    public class ContextMenuView : View
    {
        public List<MenuItemInfo> MenuItems;

        protected override void Awake() { IOC.Register(nameof(ContextMenuView), this); }
        protected override void OnDestroy() { IOC.Unregister(nameof(ContextMenuView), this); }

        public void Show(List<MenuItemViewModel> items)
        {
            Close();
            foreach (MenuItemViewModel item in items)
            {
                MenuItemViewModel.ValidationArgs args = new MenuItemViewModel.ValidationArgs { Command = item.Command };
                item.Validate?.Invoke(args);
                if (!args.IsValid) continue;
                Transform at = transform;
                foreach (string part in item.Path.Split('/'))
                {
                    Transform next = at.Find(part);
                    if (next == null)
                    {
                        next = new GameObject(part).transform;
                        next.SetParent(at, false);
                        next.gameObject.AddComponent<Button>();
                    }
                    at = next;
                }
                at.GetComponent<Button>().onClick.AddListener(() => { Close(); item.Action?.Invoke(item.Command); });
            }
        }

        private void Close()
        {
            for (int i = transform.childCount - 1; i >= 0; --i) DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
}
