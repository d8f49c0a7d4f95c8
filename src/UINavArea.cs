/*
 * Makes a Selectable act as a navigation area that groups UISelectableLink elements for controller
 * and keyboard input read through Rewired. On enable it registers with KeyboardEventManager and
 * can pick a first usable element after a frame; on disable it drops its selection state and
 * unregisters. Elements come from each LinkContents transform, or from the area itself when that
 * list is empty, taking direct children only or every active descendant (IsAllSelect).
 * ActiveSelect sets _isSelected, which gates OnDirectionKeyDown and CheckSelectionChange. Update
 * polls CheckSelectionChange to record the EventSystem selection in CurElement and its neighbours
 * in Arounds, and IsRecord uses CurElement to restore a selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Rewired;


/// <summary>
/// 区域导航节点
/// </summary>
public class UINavArea : Selectable
{

    /// <summary>
    /// 角色ID命名
    /// </summary>
    [ValueDropdown("@UIHelper.EditorConfigCharacterList")]
    public int ActionId = -1;
    /// <summary>
    /// 区域类型
    /// </summary>
    public ENavAreaType AreaType;
    /// <summary>
    /// 是否为区域切换,一般UI区域只有一个开放状态,区域切换会置灰其他区域的选项
    /// </summary>
    [LabelText("区域切换")]
    public bool IsSwitch = false;
    /// <summary>
    /// 默认选择关联节点中可用节点(在打开该区域时)
    /// </summary>
    [LabelText("默认选择")]
    public bool IsDefultSelect = false;
    /// <summary>
    /// 上次选择记录(如果激活区域时默认选中上一次的记录,需要自己保存上一次选择记录)
    /// </summary>
    [LabelText("记录")]
    public bool IsRecord = false;
    /// <summary>
    /// 设置当前区域被选中,该关联节点中的可用节点会被选中
    /// </summary>
    public bool _isSelected = false;

    /// <summary>
    /// 关联节点
    /// </summary>
    [LabelText("关联节点")]
    public List<Transform> LinkContents = new List<Transform>();
    /// <summary>
    /// 选中全部子物体
    /// </summary>
    [LabelText("选中全部子物体")]
    public bool IsAllSelect = false;

    /// <summary>
    /// 当前选择的节点
    /// </summary>
    [HideInInspector]
    public Selectable CurElement = null;
    /// <summary>
    /// Sets navigation mode to None, so Unity's automatic directional search skips this area when
    /// moving between its elements, and the area never navigates out by itself.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        var nav = new Navigation();
        nav.mode = Navigation.Mode.None;
        navigation = nav;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // With no manager instance the area neither registers nor runs Install.
        if (!KeyboardEventManager.HasInstance)
        {
            return;
        }
        KeyboardEventManager.Instance.AddNavArea(this);

        Install();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        // With no manager instance, disabling leaves CurElement, Arounds and the EventSystem
        // selection untouched.
        if (!KeyboardEventManager.HasInstance)
        {
            return;
        }
        ClearElements();

        KeyboardEventManager.Instance.RemoveNavArea(this);

    }
    /// <summary>
    /// Async void: the wait makes the selection happen at the end of the current frame, after the
    /// rest of this frame's enabling and updates.
    /// </summary>
    public async void Install()
    {
        if (IsDefultSelect)
        {
            await new WaitForEndOfFrame();
            SelectFirstInteractable();
        }
    }
    /// <summary>
    /// 在区域中切换节点接收按键事件
    /// </summary>
    public async void OnDirectionKeyDown()
    {
        // Each guard returns silently: Rewired not ready, no manager, area not activated through
        // ActiveSelect, or no current player.
        if (!ReInput.isReady) return;
        if (!KeyboardEventManager.HasInstance) return;

        if (!_isSelected) return;

        Player CurPlayer = KeyboardEventManager.Instance.CurPlayer;
        if (CurPlayer == null) return;



        // If the EventSystem selection is already one of this area's elements, the press is left
        // to Unity's own navigation between elements.
        if (CheckSelectionStatus()) return;

        // For switch areas and Unchanged areas, the manager's SingleAreaCheck can stop the press
        // from moving focus into this area.
        if (IsSwitch || AreaType == ENavAreaType.Unchanged)
        {
            if (KeyboardEventManager.Instance.SingleAreaCheck()) return;
        }


        bool Scrolled = false;
        bool rever = false;
        // The direction decides whether to search from the end. For ActionId 30, a positive press
        // searches forward and a negative press searches in reverse. For 54, both presses search
        // forward. For any other id, a positive press searches in reverse and a negative press
        // forward.
        if (CurPlayer.GetButtonDown(ActionId))
        {
            if (ActionId != 30 && ActionId != 54) rever = true;
            Scrolled = true;
        }
        else if (CurPlayer.GetNegativeButtonDown(ActionId))
        {
            if (ActionId == 30) rever = true;
            Scrolled = true;
        }

        if (Scrolled == false) return;


        // Waits to the end of the frame before selecting, so this frame's input and navigation
        // have already been processed.
        await new WaitForEndOfFrame();

        // With IsRecord, the recorded element is reselected only while it is active and still
        // navigable; otherwise the search below runs.
        if (IsRecord && CurElement != null && CurElement.gameObject.activeInHierarchy)
        {
            if (CurElement.navigation.mode != Navigation.Mode.None)
            {
                CurElement.Select();
                return;
            }
        }

        // rever makes the search start from the last usable element instead of the first.
        SelectFirstInteractable(rever);
    }

    /// <summary>
    /// 设置区域激活与否
    /// </summary>
    /// <param name="active"></param>
    public async void ActiveSelect(bool active)
    {
        // Unchanged areas ignore activation entirely, and _isSelected keeps its value.
        if (AreaType == ENavAreaType.Unchanged) return;

        _isSelected = active;

        // Multiple areas only record the flag, and the EventSystem selection is not changed.
        if (AreaType == ENavAreaType.Multiple) return;

        if (active)
        {
            // _isSelected is already set, so an inactive area counts as active without selecting
            // anything.
            if (!gameObject.activeInHierarchy)
                return;
            // The area itself is selected first. CheckSelectionChange does not record the area's
            // own object over an existing CurElement, so the remembered element survives this
            // step.
            Select();

            if (IsRecord)
            {

                // The gameObject check uses Unity's overloaded null, so a destroyed element is
                // treated as missing.
                if (CurElement != null && CurElement.gameObject != null)
                {
                    if (CurElement.gameObject.activeInHierarchy)
                    {
                        Navigation nav = CurElement.navigation;
                        if (nav.mode != Navigation.Mode.None)
                        {
                            await new WaitForEndOfFrame();
                            // CurElement is checked again because ClearElements (run from
                            // OnDisable) can null it during the frame wait.
                            if (CurElement != null)
                                SetSelectedObject(CurElement.gameObject);
                        }
                        else
                        {
                            // The recorded element is no longer navigable, so the first usable
                            // element is chosen instead.
                            SelectFirstInteractable();
                        }
                    }
                    else
                    {
                        // An inactive recorded element is forgotten, so later activations do not
                        // try to restore it.
                        SetCurElement(null);
                    }
                }
                // With IsRecord, activation stops here even when nothing was restored; the default
                // selection is never tried, and the area itself stays selected.
                return;
            }
            else
            {
                if (!IsDefultSelect) return;

                await new WaitForEndOfFrame();
                _DefultSelect();
            }
        }
    }
    /// <summary>
    /// 激活状态中,等待一帧来选择区域内的节点 
    /// </summary>
    private void _DefultSelect()
    {
        // Runs after a frame wait. It skips when focus already sits inside the area or the area
        // was deactivated in the meantime.
        if (CheckSelectionStatus()) return;

        if (!_isSelected) return;

        // Clearing first means that if no usable element exists, nothing stays selected, instead
        // of the area object selected in ActiveSelect.
        SetSelectedObject(null);
        SelectFirstInteractable();
    }

    /// <summary>
    /// 增加关联节点
    /// </summary>
    /// <param name="transform"></param>
    public void AddContent(Transform transform)
    {
        // Duplicates are ignored, so each transform is scanned at most once per search.
        if (!LinkContents.Contains(transform))
            LinkContents.Add(transform);
    }
    /// <summary>
    /// 移除关联节点
    /// </summary>
    /// <param name="transform"></param>
    public void RemoveContent(Transform transform)
    {
        if (LinkContents.Contains(transform))
            LinkContents.Remove(transform);
    }
    /// <summary>
    /// 清空区域数据
    /// </summary>
    public void Clear()
    {
        LinkContents.Clear();
        ClearElements();
    }
    /// <summary>
    /// 清空当前节点数据
    /// </summary>
    public void ClearElements()
    {
        SetCurElement(null);
        // A new list replaces the cached neighbours instead of clearing the old list, so any
        // outside reference to the old list keeps its contents.
        Arounds = new List<Selectable>();

        // This clears whatever the EventSystem has selected, even an object outside this area.
        SetSelectedObject(null);
    }
    /// <summary>
    /// 检查是否当前节点是可用节点
    /// </summary>
    /// <returns></returns>
    public bool CheckSelectionStatus()
    {
        // Any exception returns false. For example, EventSystem.current being null, or a link
        // without a Linktable, makes the area report "not selected".
        try
        {
            // Element scope matches SelectFirstInteractable: each linked transform in turn, or the
            // area's own transform when none are linked.
            if (LinkContents.Count != 0)
            {
                // 处理关联节点的搜索
                foreach (Transform linkContent in LinkContents)
                {
                    List<UISelectableLink> selectables = new List<UISelectableLink>();

                    if (!IsAllSelect)
                    {
                        var directSelectableChildren = GetDirectSelectableChildren(linkContent);
                        selectables.AddRange(directSelectableChildren);
                    }
                    else
                    {
                        // GetComponentsInChildren includes the linked transform itself and, by
                        // default, skips inactive objects. Direct-children mode instead lists
                        // inactive children too.
                        var selectableChildren = linkContent.GetComponentsInChildren<UISelectableLink>();
                        selectables.AddRange(selectableChildren);
                    }

                    foreach (UISelectableLink link in selectables)
                    {
                        if (EventSystem.current.currentSelectedGameObject == link.Linktable.gameObject)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                List<UISelectableLink> selectables = new List<UISelectableLink>();

                if (!IsAllSelect)
                {
                    var directSelectableChildren = GetDirectSelectableChildren(transform);
                    selectables.AddRange(directSelectableChildren);
                }
                else
                {
                    var selectableChildren = GetComponentsInChildren<UISelectableLink>();
                    selectables.AddRange(selectableChildren);
                }

                // 处理没有关联节点的搜索
                foreach (UISelectableLink link in selectables)
                {
                    if (EventSystem.current.currentSelectedGameObject == link.Linktable.gameObject)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 选中区域内第一个可交互的节点
    /// </summary>
    public void SelectFirstInteractable(bool isRevers = false)
    {
        // An element is usable when its Linktable is active in the hierarchy, its navigation mode
        // is not None, and IsInteractable is true. If none is usable, the selection is left
        // unchanged.
        if (LinkContents.Count != 0)
        {
            // 处理关联节点的搜索
            if (!isRevers)
            {
                foreach (Transform linkContent in LinkContents)
                {
                    List<UISelectableLink> selectables = new List<UISelectableLink>();

                    if (!IsAllSelect)
                    {
                        var directSelectableChildren = GetDirectSelectableChildren(linkContent);
                        selectables.AddRange(directSelectableChildren);
                    }
                    else
                    {
                        var selectableChildren = linkContent.GetComponentsInChildren<UISelectableLink>();
                        selectables.AddRange(selectableChildren);
                    }


                    foreach (UISelectableLink link in selectables)
                    {
                        if (link.Linktable.gameObject.activeInHierarchy)
                        {
                            if (link.Linktable.navigation.mode != Navigation.Mode.None && link.Linktable.IsInteractable())
                            {
                                SetSelectedObject(link.Linktable.gameObject);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Reverse order runs backwards over both the linked transforms and each one's
                // children. Example: LinkContents [A, B], A holds a1 and a2, and B holds only a
                // disabled b1. Then b1 is skipped and a2 is selected.
                for (int i = LinkContents.Count - 1; i >= 0; i--)
                {
                    // 处理关联节点的搜索
                    Transform linkContent = LinkContents[i];
                    List<UISelectableLink> selectables = new List<UISelectableLink>();

                    if (!IsAllSelect)
                    {
                        var directSelectableChildren = GetDirectSelectableChildren(linkContent);
                        selectables.AddRange(directSelectableChildren);
                    }
                    else
                    {
                        var selectableChildren = linkContent.GetComponentsInChildren<UISelectableLink>();
                        selectables.AddRange(selectableChildren);
                    }

                    for (int j = selectables.Count - 1; j >= 0; j--)
                    {
                        if (selectables[j].Linktable.gameObject.activeInHierarchy)
                        {
                            if (selectables[j].Linktable.navigation.mode != Navigation.Mode.None && selectables[j].Linktable.IsInteractable())
                            {
                                SetSelectedObject(selectables[j].Linktable.gameObject);
                                return;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // With no linked transforms, the area's own children are searched. In IsAllSelect mode
            // this also includes a UISelectableLink on the area object itself.
            List<UISelectableLink> selectables = new List<UISelectableLink>();

            if (!IsAllSelect)
            {
                var directSelectableChildren = GetDirectSelectableChildren(transform);
                selectables.AddRange(directSelectableChildren);
            }
            else
            {
                var selectableChildren = GetComponentsInChildren<UISelectableLink>();
                selectables.AddRange(selectableChildren);
            }


            if (!isRevers)
            {
                foreach (UISelectableLink link in selectables)
                {
                    if (link.Linktable.gameObject.activeInHierarchy)
                    {
                        if (link.Linktable.navigation.mode != Navigation.Mode.None && link.Linktable.IsInteractable())
                        {
                            SetSelectedObject(link.Linktable.gameObject);
                            return;
                        }
                    }
                }
            }
            else
            {
                for (int i = selectables.Count - 1; i >= 0; i--)
                {
                    if (selectables[i].Linktable.gameObject.activeInHierarchy)
                    {
                        if (selectables[i].Linktable.navigation.mode != Navigation.Mode.None && selectables[i].Linktable.IsInteractable())
                        {
                            SetSelectedObject(selectables[i].Linktable.gameObject);
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置EventSystem选择的目标
    /// </summary>
    public void SetSelectedObject(GameObject target)
    {
        // Nothing happens when there is no EventSystem, the target is already selected, or the
        // EventSystem is in the middle of a selection change, where Unity rejects a nested
        // SetSelectedGameObject call.
        if (EventSystem.current != null && target != EventSystem.current.currentSelectedGameObject)
        {
            if (!EventSystem.current.alreadySelecting)
                EventSystem.current.SetSelectedGameObject(target);
        }
    }
    /// <summary>
    /// 按层级顺序获取直接的可选择子物体
    /// </summary>
    public List<UISelectableLink> GetDirectSelectableChildren(Transform parent)
    {
        // Looks only at immediate children, in sibling order. Links on grandchildren or on the
        // parent itself are not included, and a null parent yields an empty list.
        List<UISelectableLink> selectables = new List<UISelectableLink>();
        if (parent != null)
        {
            foreach (Transform child in parent)
            {
                if (child != null)
                {
                    UISelectableLink selectableChild = child.GetComponent<UISelectableLink>();
                    if (selectableChild != null)
                    {
                        selectables.Add(selectableChild);
                    }
                }
            }
        }
        return selectables;
    }

    /// <summary>
    /// 检查当前选择状态
    /// event System存在
    /// 鼠标不等于当前选择节点 鼠标选择与键盘选择分离
    /// </summary>
    public void CheckSelectionChange()
    {
        // Runs every frame from Update, but only while the area is activated and something is
        // selected.
        if (_isSelected)
        {
            if (EventSystem.current != null)
            {
                GameObject currentSelection = EventSystem.current.currentSelectedGameObject;
                if (currentSelection != null)
                {
                    bool refresh = false;

                    if (CurElement != null)
                    {
                        //当前选择对象不等于设置选择对象
                        if ((CurElement.gameObject != currentSelection) && (currentSelection != gameObject))
                        {
                            refresh = true;
                        }
                    }
                    else
                    {
                        refresh = true;
                    }

                    if (refresh)
                    {
                        {
                            // If the selected object has no Selectable, CurElement becomes null
                            // and Arounds stays empty.
                            SetCurElement(currentSelection.GetComponent<Selectable>());
                            Arounds = new List<Selectable>();
                            if (CurElement != null)
                            {
                                // Arounds holds the neighbours in the fixed order up, down, right,
                                // left. Entries are null where Unity finds no neighbour in that
                                // direction.
                                Arounds.Add(CurElement.FindSelectableOnUp());
                                Arounds.Add(CurElement.FindSelectableOnDown());
                                Arounds.Add(CurElement.FindSelectableOnRight());
                                Arounds.Add(CurElement.FindSelectableOnLeft());
                            }
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// 设置当前选择的节点为本节点周围的节点(如果外部节点中无法绑定EventSystem的节点,使用这个方法设计当前节点)
    /// </summary>
    public void SetCurElementFromArounds()
    {
        // Takes the first non-null neighbour in the order up, down, right, left. If all are null
        // or the list is empty, CurElement is unchanged.
        for (int i = 0; i < Arounds.Count; i++)
        {
            if (Arounds[i] != null)
            {
                SetCurElement(Arounds[i]);
                break;
            }
        }
    }

    /// <summary>
    /// 设置当前选择的节点
    /// </summary>
    /// <param name="selectable"></param>
    public void SetCurElement(Selectable selectable)
    {
        CurElement = selectable;


    }


    /// <summary>
    /// 周围节点缓存
    /// </summary>
    public List<Selectable> Arounds = new List<Selectable>();
    /// <summary>
    /// Unity calls Update only while this component is enabled and active, so tracking stops while
    /// the area is disabled.
    /// </summary>
    private void Update()
    {
        CheckSelectionChange();
    }
}
