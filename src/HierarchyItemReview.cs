/*
 * Keeps a hierarchy tree row in step with the object it shows and forces the row open when certain
 * objects appear. On enable, and whenever the tree's data or the row's data changes, _DataChanged
 * waits for the end of the frame and then passes the row's RectTransform and GameObject to the
 * view model's OnObjectAdded callback. The row also subscribes to the shown ExposeToEditor
 * object's child-added and awake callbacks, which expand it. _isInitExpand lets an object carrying
 * MOD_Data_Room auto-expand once per enable cycle, because OnDisable clears it.
 */
using System.Threading.Tasks;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Battlehub.UIControls;
using UnityEngine;

public class HierarchyItemReview : MonoBehaviour
{
    // 挂在HierarchyView的Resources中的HierarchyItem
    private VirtualizingTreeViewItem _item;

    private bool _isInitExpand;

    private bool _IsCollapsed;

    // The object whose callbacks this row is currently subscribed to.
    private ExposeToEditor _subscribedItem;
    
    private void Awake()
    {
        // Requires a VirtualizingTreeViewItem on the same GameObject; every later method reads the
        // shown object through _item.Item.
        _item = GetComponent<VirtualizingTreeViewItem>();
        // Stays subscribed while the row is disabled and is removed only in OnDestroy.
        _item.TreeView.DataChanged += TreeViewDataChanged;
        // Plain assignment rather than +=, so it replaces any handler already set on the item.
        _item.ItemDataChanged = ItemDataChanged;

    }
    
    private void OnEnable()
    {
        TreeViewDataChanged();
        var virtualizingItemContainer = _item.Item as ExposeToEditor;
        if(virtualizingItemContainer != null)
        {
            // 子物体更新时的回调
            virtualizingItemContainer.AddChildren += AddChildren; 
            // 自身物体更新时的回调
            virtualizingItemContainer.AwakeCallBack += ItemExpand;
            // Remembered so OnDisable removes the handlers from this object even if _item.Item has
            // changed since.
            _subscribedItem = virtualizingItemContainer;
            // 这里会重复
            ItemDataChanged();
        }
    }

    private void OnDisable()
    {
        // Clearing the flag lets ItemDataChanged auto-expand the row again after it is next
        // enabled.
        SetExpandState(false);
        if (_subscribedItem != null)
        {
            _subscribedItem.AddChildren -= AddChildren;
            _subscribedItem.AwakeCallBack -= ItemExpand;
            _subscribedItem = null;
        }
    }

    private void OnDestroy()
    {
        var virtualizingItemContainer = _item.Item as ExposeToEditor;
        if(virtualizingItemContainer != null)
        {
            virtualizingItemContainer.AddChildren -= AddChildren;
            virtualizingItemContainer.AwakeCallBack -= ItemExpand;
        }
        _item.TreeView.DataChanged -= TreeViewDataChanged;
    }
    
    
    /// <summary>
    /// 层级视图的数据回调:防止子物体初始化比父物体还早，需要人为调用一次逻辑
    /// </summary>
    public async void TreeViewDataChanged()
    {
        await _DataChanged();
    }

    public void SetExpandState(bool Expand)
    {
        _isInitExpand = Expand;
    }

    /// <summary>
    /// 自身物体更新时的回调：刷新条目后，尚未展开过的房间物体会展开当前物体
    /// </summary>
    public async void ItemDataChanged()
    {
        await _DataChanged();

        var virtualizingItemContainer = _item.Item as ExposeToEditor;
        // The != null test uses Unity's overloaded equality, so a destroyed component counts as
        // null here.
        if (virtualizingItemContainer != null && virtualizingItemContainer.transform!=null)
        {
            //MOD_Data_Room
            var roomData = virtualizingItemContainer.transform.gameObject.GetComponent<MOD_Data_Room>();
            // Example: the first call on a room row with the flag false sets it true, waits for
            // the frame end and expands; later calls skip this until OnDisable resets the flag.
            if (_isInitExpand == false && roomData!=null)
            {
                SetExpandState(true);
                await new WaitForEndOfFrame();
                _ItemExpand();
            }
        }
    }
    

    /// <summary>
    /// 层级视图的回调
    /// </summary>
    public void ItemExpand()
    {
        // Flips on every call, so two calls bring it back to its earlier value.
        _IsCollapsed = !_IsCollapsed;
    }

    /// <summary>
    /// 添加子物体的回调
    /// </summary>
    public void AddChildren()
    {
        _ItemExpand();
    }


    /// <summary>
    /// HierarchyView的物体级别(更新子元素的级别)：刷新的逻辑其实是在ItemContainerChanged
    /// </summary>
    private async Task _DataChanged()
    {
        // Resolved from the IOC container on every call rather than cached.
        var hl = IOC.Resolve<HierarchyViewModel>();
        await new WaitForEndOfFrame();
        
        var virtualizingItemContainer = _item.Item as ExposeToEditor;
        if (virtualizingItemContainer != null && virtualizingItemContainer.transform!=null)
        {
            GameObject go = virtualizingItemContainer.transform.gameObject;
            // The ?. makes this do nothing when no OnObjectAdded handler is set.
            hl.OnObjectAdded?.Invoke(_item.RectTransform, go);
        }
    }
    
    /// <summary>
    /// 物体Awake时的回调：分支、房间或地图房间根节点会展开当前物体
    /// </summary>
    public async void ItemExpand(Transform trans)
    {
        await new WaitForEndOfFrame();
        if (trans != null)
        {
            // Checks run in order and the first match expands; Contains is a case-sensitive
            // substring test on the object's name.
            if (trans.gameObject.name.Contains("Branch"))
            {
                _ItemExpand();
            }
            else if(trans.GetComponent<MOD_Data_Room>() != null)
            {
                _ItemExpand();
            }
            else if(trans.GetComponent<MapRoomDesignRoot>() != null)
            {
                _ItemExpand();
            }
        }
    }
    
    /// <summary>
    /// 展开当前条目
    /// </summary>
    private void _ItemExpand()
    {
        // Uses Unity's null check, so calls that arrive after the tree item was destroyed do
        // nothing.
        if (_item == null) return;

        _item.IsExpanded = true;
    }
}
