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

    public class InspectorViewModel : ViewModel
    {
        public event Action Refreshed;

        protected override void Awake() { IOC.Register(this); }
        protected override void OnDestroy() { IOC.Unregister(this); }
        public void Fresh() { Refreshed?.Invoke(); }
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

    public class HierarchyView : View
    {
        public VirtualizingTreeView TreeView;
    }

    public class ToolsView : View
    {
        public void ExitGame()
        {
            IRTE rte = IOC.Resolve<IRTE>();
            if (rte != null) rte.IsPlaying = false;
        }
    }

    /// <summary>The shared context menu, registered under its name.</summary>
    public class ContextMenuView : View
    {
        public List<MenuItemInfo> MenuItems;

        protected override void Awake() { IOC.Register(nameof(ContextMenuView), this); }
        protected override void OnDestroy() { IOC.Unregister(nameof(ContextMenuView), this); }
    }
}
