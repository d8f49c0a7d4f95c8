/*
 * Shows a role's mythical item projection slots as a pooled list of grade elements, plus a detail
 * area for the selected item. Open picks a read-only Show mode when a GameWorld exists or the role
 * or library entry is a partner, and an Edit mode otherwise, which loads the hall's mythical item
 * list. It then builds one element per projection entry, gives each element its list of selectable
 * items and selects the first. Element callbacks send clicks, hover, selection and value changes
 * back here. Unlocking and assignment write to CurRole.Data and then rebuild the free lists and
 * views of the elements. Close and Clear recycle the elements and empty the shared lists, so the
 * next Open starts from an empty panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MOD;
using UnityEngine.Events;
using UnityEngine.UI;
using static ResourceLibrary;

[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterMythicalItemInfoPanel/UICharacterMythicalItemInfoPanel", false)]
[AsyncLoadEnable(false)]
public class UICharacterMythicalItemInfoPanel : PrefabSingleton<UICharacterMythicalItemInfoPanel>
{
    /// <summary>
    /// 当前信息面板的面板类型
    /// </summary>
    public EUICharacterMythicalItemInfoPanelEnterType ShowType;
    /// <summary>
    /// 当前角色信息
    /// </summary>
    public Game.BattleRole CurRole = null;
    /// <summary>
    /// 当前图鉴信息
    /// </summary>
    public RoleLibraryData CurLibraryData = null;
    /// <summary>
    /// 是否打开
    /// </summary>
    public bool IsOpen = false;
   
    /// <summary>
    /// Cached by Initialize together with its starting sortingOrder, so ResetPanelSortOrder can
    /// undo SetPanelTarSortOrder.
    /// </summary>
    private Canvas _panelCanvas;

    private int _defaultSortOrder;

    //所有投影
    public List<UICharacterMythicalItemInfoGradeElement> _cacheList = new List<UICharacterMythicalItemInfoGradeElement>();
    /// <summary>
    /// Filled from the PeripheralFactory on each Open and emptied by Clear; _cacheList above holds
    /// one pooled element per entry in this same order, so _cacheList[0] belongs to the first
    /// projection.
    /// </summary>
    public List<MythicalItemProjectionData> projectionDatas = new List<MythicalItemProjectionData>();
    /// <summary>
    /// Items that can be placed into slots, filled only in Edit mode from the hall; in Show mode it
    /// stays empty, so every element's free list holds only the empty placeholder.
    /// </summary>
    public List<MythicalItemData> AllMythicalItemDatas = new List<MythicalItemData>();

    public Image Image_ModMark;
    public FastPrefabPool Pool_MythicalList;
    public Animator Anim_Content;
    public Image Image_BG_Panel;
    public Animator Anim_Self;
    public Canvas Canvas_Self;
    public CanvasGroup CanvasGroup_Self;
    public Transform Trans_Info;
    public Image Image_Item;
    public Text Text_Name;
    public Text Text_Des;
    public Text Text_Index;
    public Text Text_Effect;

    /// <summary>
    /// Esc关闭面板
    /// </summary>
    public void OnKeyDownEscape()
    {        
        // Escape is forwarded to the character info panel only while that panel is open; otherwise
        // the key does nothing here.
        if (!PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
            return;

        PrefabSingleton<UINewCharacterInfoPanel>.Instance.OnKeyDownEscape();
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    public void Open(Game.BattleRole role,RoleLibraryData libRole = null)
    {
        if (role == null) return;
        // A second Open while already open is ignored, so elements are never built twice; Close
        // must run first.
        if (IsOpen) return;

        AllMythicalItemDatas.Clear();
        IsOpen = true;
        CurRole = role;
        CurLibraryData = libRole;

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        // Clear recycles the elements and empties projectionDatas and AllMythicalItemDatas, but
        // leaves CurRole and CurLibraryData, which were just set, intact.
        Clear();

        //进入情况1：游戏中
        if (Singleton<GameWorld>.HasInstance)
        {
            // Show is the read-only mode and Edit allows unlocking slots; the value finally chosen
            // here is passed to every element by InitGradeElements.
            ShowType = EUICharacterMythicalItemInfoPanelEnterType.Show;
        }
        //进入情况2：角色大厅
        else
        {
            ShowType = EUICharacterMythicalItemInfoPanelEnterType.Edit;
            // Hall case: the Config of each hall mythical item becomes an assignable item.
            foreach (var member in Singleton<HallWorld>.Instance.GetMythicalItemList())
            {
                AllMythicalItemDatas.Add(member.Config);
            }
        }

        //修改:伙伴不需要选择
        if (CurRole !=null && CurRole.Data!= null)
        {
            // Partners are never editable; this check and the library check below both force Show
            // mode, overriding an Edit choice made above.
            if (CurRole.Data is PartnerRoleData || CurRole.Data.RoleType == ERoleType.Partner)
            {
                ShowType = EUICharacterMythicalItemInfoPanelEnterType.Show;
            }
        }

        if(CurLibraryData != null && CurLibraryData is PartnerLibraryData)
        {
            ShowType = EUICharacterMythicalItemInfoPanelEnterType.Show;
        }

        // Must be filled before InitGradeElements, which creates one element per entry.
        projectionDatas.AddRange(Singleton<ResManager>.Instance.PeripheralFactory.Data.ProjectionDatas);

        // Order matters: elements must exist before free lists are computed, and free lists must
        // exist before views are refreshed.
        InitGradeElements();
        FreshAllElementFreeList();
        FreshElementsView();

        OnSelectElement(_cacheList[0]);
    }

    /// <summary>
    /// Needs CurRole set. A grade the role already has becomes an UnLocked element showing the item
    /// found by its MythicalId; a grade it lacks becomes a Locked element with no item.
    /// </summary>
    public void InitGradeElements()
    {
        for (int i = 0; i < projectionDatas.Count; i++)
        {
            var projectionData = projectionDatas[i];
            var roleGradeData = CurRole.Data.GetMythicalItem(projectionData.Grade);

            var element = Pool_MythicalList.Alloc<UICharacterMythicalItemInfoGradeElement>();
            element.Init(OnClickedElement, OnPointEnterElement, OnSelectElement, OnElementValueChanged);      

            if (roleGradeData != null)
            {
                var itemData = Singleton<ResManager>.Instance.MythicalFactory.Find(roleGradeData.MythicalId);
                element.SetData(projectionData, EUICharacterMythicalItemInfoGradeElement.UnLocked, ShowType, this.gameObject, itemData);
            }
            else
            {
                element.SetData(projectionData, EUICharacterMythicalItemInfoGradeElement.Locked, ShowType, this.gameObject, null);
            }

            _cacheList.Add(element);
        }
    }

    /// <summary>
    /// Gives each element all items minus those held by the other elements, plus a trailing
    /// placeholder with Index -1 meaning empty. Example: items 1, 2, 3, with element A holding 2
    /// and B empty, gives B the list 1, 3, -1 and A the list 1, 2, 3, -1. The element passed as
    /// currentElement keeps its existing list.
    /// </summary>
    public void FreshAllElementFreeList(UICharacterMythicalItemInfoGradeElement currentElement = null)
    {
        foreach (var element in _cacheList)
        {
            if (element != currentElement)
            {
                List<MythicalItemData> freeList = new List<MythicalItemData>();
                freeList.AddRange(AllMythicalItemDatas);

                foreach (var otherElement in _cacheList)
                {
                    // Elements without Data or holding the placeholder reserve nothing.
                    if (otherElement != null && otherElement != element && otherElement.Data != null && otherElement.Data.Index != -1)
                    {
                        var tarData = freeList.Find(x => x.Index == otherElement.Data.Index);
                        if (tarData != null)
                        {
                            freeList.Remove(tarData);
                        }
                    }
                }

                // A fresh placeholder for each element, appended last, so an empty choice exists
                // even when every item is taken.
                MythicalItemData data = new MythicalItemData();
                data.Index = -1;
                freeList.Add(data);

                // The element's own list is refilled in place rather than replaced.
                element.MythicalsOfElement.Clear();
                element.MythicalsOfElement.AddRange(freeList);
            }
        }
    }

    public void FreshElementsView()
    {
        foreach (var element in _cacheList)
        {
            element.FreshView();
        }
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void Close()
    {
        // Reverses Open: clearing the open flag lets a later Open run, the panel is unregistered
        // from UIRoot and its elements are recycled.
        CurRole = null;
        CurLibraryData = null;
        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
        Clear();
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void Clear()
    {
        projectionDatas.Clear();
        AllMythicalItemDatas.Clear();

        // Each element clears its own state before its transform goes back to the pool.
        for (int i = 0; i < _cacheList.Count; i++)
        {
            _cacheList[i].Clear();
            Pool_MythicalList.Recycle(_cacheList[i].transform);
        }
        _cacheList.Clear();

        ClearMythicalItemView();
    }

    /// <summary>
    /// 点击列表元素的操作
    /// </summary>
    public async void OnClickedElement(UICharacterMythicalItemInfoGradeElement element)
    {
        // Partner roles and partner library entries only get a hint, whatever the mode.
        bool mythicalCheck = false;
        if(CurRole!=null && CurRole.Data.RoleType == ERoleType.Partner)
        {
            mythicalCheck = true;
        }
        else if (CurLibraryData !=null && CurLibraryData is PartnerLibraryData)
        {
            mythicalCheck = true;
        }

        if(mythicalCheck)
        {
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("无法编辑伙伴的神话物品投影", false);
        }
        //角色投影界面功能回退
        else if (ShowType == EUICharacterMythicalItemInfoPanelEnterType.Show)
        {
            // In Show mode a click only matters on a locked slot, which shows a hint.
            if(element.ElementShowType == EUICharacterMythicalItemInfoGradeElement.Locked)
            {
                PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("探索进行提示", false);
            }
        }

        //编辑模式校验
        else if (ShowType == EUICharacterMythicalItemInfoPanelEnterType.Edit)
        {
            if(element.ElementShowType == EUICharacterMythicalItemInfoGradeElement.Locked)
            {
                // Unlocking needs the hall's space points to be at least the slot's Cost.
                if (!_spacePointCheck(element.ProjectionData.Cost)) {
                    PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("时空点数提示", false);
                }
                else
                {
                    // On confirm the grade is unlocked on the role, this element becomes UnLocked
                    // with no item, and every element's free list and view are rebuilt; cancel
                    // does nothing.
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("是否解锁该神话物品栏", "确定", "取消",
                            () => {
                                CurRole.Data.UnlockMythicalItem(element.ProjectionData.Grade);

                                element.SetData(element.ProjectionData, EUICharacterMythicalItemInfoGradeElement.UnLocked, ShowType, this.gameObject, null);
                                FreshAllElementFreeList();
                                FreshElementsView();
                            },
                        () => { });
                }
            }
        }
        // Runs after the dialog has been awaited, so ClickedElement is cleared only once the popup
        // or confirmation is resolved.
        element.ClickedElement = false;
    }

    public void OnPointEnterElement(UICharacterMythicalItemInfoGradeElement element)
    {
        ActiveElementFrame(element);
    }

    /// <summary>
    /// 选中某个元素
    /// </summary>
    public void OnSelectElement(UICharacterMythicalItemInfoGradeElement element)
    {        
        for (int i = 0; i < _cacheList.Count; i++)
        {
            // Only the selected element shows its arrow.
            _cacheList[i].ActiveArrow(_cacheList[i] == element);
        }

        ActiveElementFrame(element);

        FreshMythicalItemView(element.Data);
    }

    public void ActiveElementFrame(UICharacterMythicalItemInfoGradeElement element)
    {
        // All frames are switched off first, so exactly one element is framed after both hover and
        // selection.
        for (int i = 0; i < _cacheList.Count; i++)
        {
            _cacheList[i].ActiveFrame(false);
        }
        element.ActiveFrame(true);
    }

    /// <summary>
    /// 元素神话物品切换后的操作
    /// </summary>
    public void OnElementValueChanged(UICharacterMythicalItemInfoGradeElement element)
    {
        // Changes on a locked slot are ignored, apart from clearing the arrow flag.
        if (element.ElementShowType == EUICharacterMythicalItemInfoGradeElement.Locked)
        {
            element.ClickedLockArrow = false;
            return;
        }

        var tarData = new MythicalGradeData();
        // A null or placeholder choice is stored as MythicalId -1. Otherwise the item's Index is
        // stored, the same id that InitGradeElements resolves through MythicalFactory.Find.
        if(element.Data == null || element.Data.Index == -1)
        {
            tarData.MythicalId = -1;
        }
        else
        {
            tarData.MythicalId = element.Data.Index;
        }
        tarData.Grade = element.ProjectionData.Grade;

        CurRole.Data.SetMythicalItem(tarData);

        #region 表现处理
        // The changed element is passed in so its own list stays as is, while the others lose or
        // regain the item it now holds.
        FreshAllElementFreeList(element);
        FreshElementsView();
        FreshMythicalItemView(element.Data);
        #endregion

        element.ClickedLockArrow = false;
    }

    public async void FreshMythicalItemView(MythicalItemData data)
    {
        // The detail area is hidden for null or placeholder data; otherwise the index, texts and
        // icon are filled, for example Index 12 shows as NO.12.
        Trans_Info.gameObject.SetActive(data != null &&  data.Index != -1);
        if(data == null)
        {
            return;
        }
        if(data.Index == -1)
        {
            return;
        }

        Text_Index.text = "NO." + data.Index.ToString();

        Text_Effect.gameObject.SetActive(data.Localization_Effct != null);
        if (data.Localization_Effct != null)
        {
            GameHelper.SetLocalization(Text_Effect, data.Localization_Effct);
        }

        Text_Name.gameObject.SetActive(data.Localization_Name != null);
        if (data.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_Name, data.Localization_Name);
        }

        // Description visibility depends on the key's InputText, but its localization is applied
        // either way.
        Text_Des.gameObject.SetActive(!string.IsNullOrEmpty(data.DesKeyData.InputText));
        GameHelper.SetLocalization(Text_Des, data.DesKeyData);

        Sprite InhIcon = null;
        // The icon loads asynchronously and the image stays disabled if no sprite comes back; the
        // mod mark is set only after the load completes.
        await ResourceLibraryHelper.GetResLoad(data.IconReference, o => { InhIcon = o; });
        Image_Item.sprite = InhIcon;
        Image_Item.enabled = InhIcon != null;

        Image_ModMark.gameObject.SetActive(data.IsMod);
    }

    public void ClearMythicalItemView()
    {     
        Trans_Info.gameObject.SetActive(false);
    }

    /// <summary>
    /// 时空点数校验
    /// </summary>
    private bool _spacePointCheck(int cost)
    {
        // Example: 5 points against a cost of 5 passes, while 4 fails.
        return Singleton<HallWorld>.Instance.GetSpacePoint() >= cost;
    }


    protected override void Initialize()
    {
        // Needs a Canvas on this object; its initial sortingOrder is the value ResetPanelSortOrder
        // restores.
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;
    }

    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        _panelCanvas.sortingOrder = tarSortOrder;
    }

    public void ResetPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortOrder;
    }
    protected override void Awake()
    {
        // Fields are bound by hierarchy path, so a path missing from the prefab makes Find return
        // null and GetComponent throw; base.Awake runs only after every field is bound.
        Pool_MythicalList = gameObject.transform.Find("Pool_MythicalList").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG_Panel = gameObject.transform.Find("Anim_Content/Image_BG_Panel").GetComponent<Image>();
        Anim_Self = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self").GetComponent<Animator>();
        Canvas_Self = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self").GetComponent<Canvas>();
        CanvasGroup_Self = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self").GetComponent<CanvasGroup>();
        Trans_Info = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info").GetComponent<Transform>();
        Image_Item = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Image_Item").GetComponent<Image>();
        Image_ModMark = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Image_Item/Image_ModMark").GetComponent<Image>();
        Text_Name = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Name").GetComponent<Text>();
        Text_Des = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Des").GetComponent<Text>();
        Text_Index = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Top/Text_Index").GetComponent<Text>();
        Text_Effect = gameObject.transform.Find("Anim_Content/UICharacterMythicalItemInfoElement/Anim_Self/Canvas_Self/CanvasGroup_Self/Trans_Info/Bottom/Text_Effect").GetComponent<Text>();
        base.Awake();
    }
}
