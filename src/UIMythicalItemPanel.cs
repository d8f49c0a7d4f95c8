/*
 * Shows the hall's mythical items as a five-card pooled carousel. When the hall library holds any
 * role other than the "editorRole" entry, it also shows one role with a column of grade slots; a
 * slot can be unlocked for a space-point cost or given an item. Open waits until the room's
 * YogSwitchCardStateController reports its animation is over, closes the other hall panels, loads
 * item and projection data, enters card state and then builds the views. Close and OnCloseClick
 * undo this and reopen the person-room and blind panels. Each slot keeps its own candidate list,
 * padded with Index -1 placeholders; selecting a slot copies that list into ShowItemList, which
 * page turns rotate. A turn starts only after all five card animations of the previous turn have
 * reported back through _callBackNum.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using MOD;

[ResourceConfig("UI/Prefabs/UIMythicalItemPanel/UIMythicalItemPanel")]
//异步加载
[AsyncLoadEnable(false)]
public class UIMythicalItemPanel : PrefabSingleton<UIMythicalItemPanel>
{
    /// <summary>
    /// Set by IsAnyRole. True when LibraryRoles is non-empty after filtering; it chooses between
    /// the role-and-slot layout and the plain item layout.
    /// </summary>
    private bool _isAnyRole;
    /// <summary>
    /// Makes a second Open or Close call return early.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Rebuilt by FindCurRole from CurLibraryRole on every FreshAllView. Slot unlocks and item
    /// assignments are written through its Data. TurnLeft and TurnRight do nothing while it is set.
    /// </summary>
    public Game.BattleRole CurRole;
    public RoleLibraryData CurLibraryRole;
    /// <summary>
    /// Hall library roles minus the "editorRole" entry, in library order; role arrows wrap around
    /// this list.
    /// </summary>
    public List<RoleLibraryData> LibraryRoles = new(); 
    /// <summary>
    /// Set by the role arrow and select handlers, and cleared once the async view refresh ends, so
    /// clicks during a refresh are dropped.
    /// </summary>
    public bool ClickedLockRoleArrow;
    /// <summary>
    /// Fetched lazily in Open from the active room. Its IsAnimOver flag gates both opening and
    /// closing.
    /// </summary>
    private YogSwitchCardStateController _yogController;
    public bool IsBacking;
    /// <summary>
    /// One grade slot per projection entry, in projection order, allocated from Pool_Select and
    /// returned to it in Clear.
    /// </summary>
    public List<UICharacterMythicalItemInfoGradeElement> _cacheList = new List<UICharacterMythicalItemInfoGradeElement>();
    /// <summary>
    /// Appended in Open and cleared in Close, so each open reads the factory's projection list
    /// once.
    /// </summary>
    public List<MythicalItemProjectionData> projectionDatas = new List<MythicalItemProjectionData>();
    /// <summary>
    /// The list the carousel reads and rotates. It starts as a copy of AllItemList; selecting a
    /// slot replaces it with that slot's MythicalsOfElement.
    /// </summary>
    public List<MythicalItemData> ShowItemList = new();
    /// <summary>
    /// Every hall mythical item config, sorted ascending by Index; slot candidate lists are built
    /// from it.
    /// </summary>
    public List<MythicalItemData> AllItemList = new();
    /// <summary>
    /// Number of card animations that have finished. _TurnPage needs it to be at least 5 before
    /// starting and resets it to 0. FreshLeftElement sets it to the card count so the first turn is
    /// allowed.
    /// </summary>
    private int _callBackNum = 0;
    private float _deltaPos;
    /// <summary>
    /// Always five cards after a build or turn. Slots 0 and 4 are built with alpha 0 and hold the
    /// incoming card for each direction; slots 1 to 3 are visible.
    /// </summary>
    public List<UIMythicalItemElement> ElementList = new List<UIMythicalItemElement>();

    /// <summary>
    /// World positions of the cards, captured once by the first TurnPage after each FreshAllView,
    /// which empties it.
    /// </summary>
    [HideInInspector] public List<Vector3> PosList = new List<Vector3>();
    #region 控件绑定变量
	public UnityEngine.Animator Anim_Content;
    public FastPrefabPool Pool_Card;
    public FastPrefabPool Pool_Select;

    public Transform Trans_Start;
    public Transform Trans_Card;
    public Transform Trans_Button;
    public Button Button_Left;
    public Button Button_Right;
    public Transform Trans_Current;
    public Transform Trans_CurrentRole;
    public UnityEngine.UI.Image Image_RoleLeftArrow;
    public UnityEngine.UI.Button Button_Previous;
    public UnityEngine.UI.Image Image_RoleRightArrow;
    public UnityEngine.UI.Button Button_Next;
    public UnityEngine.UI.Image Image_RoleBG;
    public UnityEngine.UI.Text Text_RoleName;
    public UnityEngine.UI.Text Text_RoleCareer;
    public UnityEngine.UI.Button Button_RoleSelect;
    public UnityEngine.UI.Image Image_Icon;
    public Transform Trans_CurrentContent;
    public UnityEngine.UI.Button Button_Close;

    #endregion

    #region 系统函数

    protected override void Initialize()
    {
        // Listeners are removed before being added so a repeated Initialize does not stack
        // handlers. Button_Right turns with right = false and Button_Left with right = true, the
        // same mapping as the arrow keys.
        Button_Right.onClick.RemoveAllListeners();
        Button_Right.onClick.AddListener(() => TurnPage(false));

        Button_Left.onClick.RemoveAllListeners();
        Button_Left.onClick.AddListener(() => TurnPage(true));

        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() =>
        {
            _PlayAudio();
            OnCloseClick();
        });

        Button_Previous.onClick.RemoveAllListeners();
        Button_Previous.onClick.AddListener(() => PreviousRole());

        Button_Next.onClick.RemoveAllListeners();
        Button_Next.onClick.AddListener(() => NextRole());

        Button_RoleSelect.onClick.RemoveAllListeners();
        Button_RoleSelect.onClick.AddListener(() => SelectRole());
    }
    /// <summary>
    /// The lock stays set until OnPreviousRoleButtonClicked finishes its async refresh.
    /// </summary>
    public void PreviousRole()
    {
        if (ClickedLockRoleArrow)
        {
            return;
        }
        ClickedLockRoleArrow = true;
        _PlayAudio();
        OnPreviousRoleButtonClicked();
    }
    public void NextRole()
    {
        if (ClickedLockRoleArrow)
        {
            return;
        }

        ClickedLockRoleArrow = true;
        _PlayAudio();
        OnNextRoleButtonClicked();
    }
    public void SelectRole()
    {
        if (ClickedLockRoleArrow)
        {
            return;
        }
        ClickedLockRoleArrow = true;
        _PlayAudio();
        // UILibrarySmallPanel gets OnRoleChanged as its callback. The lock is released right after
        // opening, and OnRoleChanged releases it again after its own refresh.
        PrefabSingleton<UILibrarySmallPanel>.Instance.Open(CurLibraryRole, OnRoleChanged);
        ClickedLockRoleArrow = false;
    }
    protected override void Uninitialize()
    {
    }
    /// <summary>
    /// Goes through OnCloseClick, so it has no effect while the card-state animation is still
    /// running.
    /// </summary>
    public void OnKeyDownEscape()
    {
        OnCloseClick();
    }
    public async Task Open()
    {
        if (IsOpen)
        {
            return;
        }

        //等待退出视野显示
        if (_yogController == null)
        {
            // Looks the controller up on the current room's design root the first time only; later
            // opens reuse it even if the room has changed.
            SceneObjectBindComponent bindComponent = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.DesignRoot.GetComponent<SceneObjectBindComponent>();
            _yogController = bindComponent.YogController;
        }
        // Leaves without touching state, so IsOpen stays false and a later call can try again.
        if (!_yogController.IsAnimOver)
        {
            return;
        }
        PrefabSingleton<UIPersonRoomPanel>.Instance.Close();
        PrefabSingleton<UISceneBlindPanel>.Instance.Close();
        PrefabSingleton<UIHallNpcDialogPanel>.Instance.BreakChat(true);
        OptionOperationPresenter.Instance.CloseOptionPanel();
        // Registered with UIRoot here; Close removes it with RemoveClosePanel.
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        IsOpen = true;

        // Item data must be loaded before IsAnyRole and InitAllView, because the views read
        // ShowItemList and AllItemList.
        FreshItems();

        projectionDatas.AddRange(ResManager.Instance.PeripheralFactory.Data.ProjectionDatas);
        IsAnyRole();

        // InitAllView picks the default role and layout before the scene switches. The content
        // root is shown only after EnterCardState completes, and only then does FreshAllView fill
        // it.
        InitAllView();
        await _yogController.EnterCardState();
        Anim_Content.gameObject.SetActive(true);
        await FreshAllView();
    }
    /// <summary>
    /// Trans_Button is hidden in both branches; FreshAllView shows it later only in the item-only
    /// layout and only when items exist. With roles present, the default role is the last one in
    /// LibraryRoles.
    /// </summary>
    public void InitAllView()
    {
        if (_isAnyRole)
        {
            Trans_Current.gameObject.SetActive(true);
            Trans_Button.gameObject.SetActive(false);
            CurLibraryRole = LibraryRoles[LibraryRoles.Count - 1];
            return;
        }

        Trans_Current.gameObject.SetActive(false);
        Trans_Button.gameObject.SetActive(false);
    }
    /// <summary>
    /// In the role layout it builds CurRole, fills name, profession and icon, and then builds the
    /// grade slots; selecting the first slot sets ShowItemList. In both layouts it then clears
    /// PosList and rebuilds the cards through FreshLeftElement.
    /// </summary>
    public async Task FreshAllView()
    {
        if (_isAnyRole)
        {
            CurRole = FindCurRole(CurLibraryRole);
            Text_RoleName.text = CurRole.Data.Name;
            // With no profession data, the career text keeps whatever visibility and text it had
            // before.
            if (CurRole.Data.ProfessionName != null)
            {
                Text_RoleCareer.gameObject.SetActive(!string.IsNullOrEmpty(CurRole.Data.ProfessionName.InputText));
                GameHelper.SetLocalization(Text_RoleCareer, CurRole.Data.ProfessionName);
            }
            Sprite loadSpr = null;
            // The load is awaited, so loadSpr is set before the check below; a null result hides
            // the icon instead of showing an empty image.
            await ResourceLibraryHelper.GetResLoad(CurRole.Data.HeadIcon, (Sprite o) =>
            {
                loadSpr = o;
            });
            if (loadSpr != null)
            {
                Image_Icon.gameObject.SetActive(true);
                Image_Icon.sprite = loadSpr;
                Image_Icon.SetNativeSize();
            }
            else
            {
                Image_Icon.gameObject.SetActive(false);
            }
            await new WaitForEndOfFrame();
            FreshRightElements();
        }
        else
        {
            Trans_Button.gameObject.SetActive(ShowItemList.Count != 0);
        }
        // Emptied so the next TurnPage captures the positions of the newly built cards.
        PosList = new List<Vector3>();
        // Rebuilds the cards without a current item, so the carousel ends positioned on the last
        // entry of ShowItemList.
        FreshLeftElement();
    }
    #region 数据

    /// <summary>
    /// Copies each hall item's Config, sorts ascending by Index and mirrors the result into
    /// ShowItemList. For example, configs with Index 3, 1, 2 become 1, 2, 3.
    /// </summary>
    public void FreshItems()
    {
        AllItemList.Clear();
        AllItemList = new List<MythicalItemData>();
        List<MOD_Dynamic_MythicalItem> items = HallWorld.Instance.GetMythicalItemList(); //神话物品
        for (int i = 0; i < items.Count; i++)
        {
            AllItemList.Add(items[i].Config);
        }
        AllItemList.Sort((a, b) => a.Index.CompareTo(b.Index));
        ShowItemList.Clear();
        ShowItemList.AddRange(AllItemList);
    }

    /// <summary>
    /// Rebuilds LibraryRoles from the hall library each call, skipping the entry whose Key is
    /// "editorRole", and sets _isAnyRole from the remaining count.
    /// </summary>
    public void IsAnyRole()
   {
        LibraryRoles.Clear();
        for (int i = 0; i < HallWorld.Instance.HallData.HallLibrary.LibraryRoles.Count; i++)
        {
            RoleLibraryData data = HallWorld.Instance.HallData.HallLibrary.LibraryRoles[i];
            if (data.Key == "editorRole")
            {
                continue;
            }
            LibraryRoles.Add(data);
        }
        _isAnyRole = LibraryRoles.Count > 0;
    }
    /// <summary>
    /// Builds a new BattleRole each call, gives it the library role's BaseData and runs Install on
    /// it.
    /// </summary>
    public Game.BattleRole FindCurRole(RoleLibraryData libRole)
    {
        Game.BattleRole role = new Game.BattleRole();
        role.Data = libRole.BaseData;
        libRole.BaseData.Install(role);
        return role;
    }
    /// <summary>
    /// Ignored when there are no items; otherwise it turns with right = true, the same as
    /// Button_Left.
    /// </summary>
    public async Task LeftKeyDown(KeyCode key)
    {
        if (ShowItemList == null || ShowItemList.Count == 0)
        {
            return;
        }
        TurnPage(true);
    }
    public async Task RightKeyDown(KeyCode key)
    {
        if (ShowItemList == null || ShowItemList.Count == 0)
        {
            return;
        }
        TurnPage(false);
    }
    /// <summary>
    /// Clears all data lists and the current role, recycles pooled elements, deregisters from
    /// UIRoot and hides the content. Leaving card state is done by OnCloseClick, not here.
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }
        AllItemList.Clear();
        ShowItemList.Clear();
        LibraryRoles.Clear();
        projectionDatas.Clear();
        CurRole = null;
        CurLibraryRole = null;
        Clear();
        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        Anim_Content.gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns every slot to Pool_Select and every card to Pool_Card. It must run before a rebuild
    /// because InitGradeElements appends to _cacheList.
    /// </summary>
    public void Clear()
    {
        _cacheList.ForEach(o =>
        {
            Pool_Select.Recycle(o.transform);
        });
        _cacheList.Clear();

        ElementList.ForEach(o => { Pool_Card.Recycle(o.transform); });
        ElementList.Clear();
    }

    /// <summary>
    /// Runs only when the controller's animation is over. IsBacking stays true from the close until
    /// one frame after the person-room and blind panels reopen. The loop polls once per frame until
    /// leaving card state finishes.
    /// </summary>
    public async void OnCloseClick()
    {
        if (_yogController.IsAnimOver)
        {
            IsBacking = true;
            Close();
            _yogController.LeaveCardState();

            while (!_yogController.IsAnimOver)
            {
                await new WaitForEndOfFrame();
            }

            await PrefabSingleton<UIPersonRoomPanel>.Instance.Open("索托斯");
            PrefabSingleton<UISceneBlindPanel>.Instance.Open(true);

            await new WaitForEndOfFrame();
            IsBacking = false;
        }
    }
    /// <summary>
    /// After FreshLibElment the card count is 5, which meets _TurnPage's threshold, so the first
    /// turn can start at once.
    /// </summary>
    public void FreshLeftElement()
    {
        if (ShowItemList == null)
        {
            return;
        }
        FreshLibElment();
        _callBackNum = ElementList.Count;
    }
    /// <summary>
    /// Recycles and reallocates the five cards, sets each one's fixed scale and alpha, then fills
    /// slots 3 down to 0 from ShowItemList, stepping back from curData's position or from the last
    /// item. For example, with items A, B, C, D and curData C, slot 3 gets C, slot 2 B, slot 1 A
    /// and slot 0 null. If curData is not found, FindIndex gives -1 and slots 0 to 3 all get null.
    /// </summary>
    public void FreshLibElment(MythicalItemData curData = null)
    {
        ElementList.ForEach(o => { Pool_Card.Recycle(o.transform); });
        ElementList.Clear();
        for (int i = 0; i < 5; i++)
        {
            UIMythicalItemElement element = Pool_Card.Alloc<UIMythicalItemElement>(null);
            element.Anim_Self.enabled = false;
            float scale = 1f, alpha = 1f;
            switch (i)
            {
                case 0:
                    scale = 0f;
                    alpha = 0f;
                    break;
                case 1:
                    scale = 0.5f;
                    alpha = 0.5f;
                    break;
                case 2:
                    scale = 0.75f;
                    alpha = 0.75f;
                    break;
                case 3:
                    scale = 1f;
                    alpha = 1f;
                    break;
                case 4:
                    scale = 1.2f;
                    alpha = 0f;
                    break;
            }
            element.Fresh(i - 4, alpha, scale);
            ElementList.Add(element);
        }
        int index = ShowItemList.Count - 1;
        if (curData != null)
        {
            index = ShowItemList.FindIndex(o => o.Index == curData.Index);
        }
        // Slot 4 stays empty; slot 0 is overwritten by the loop below when an item precedes it.
        ElementList[0].SetData(null);
        ElementList[4].SetData(null);

        for (int i = ElementList.Count - 2; i >= 0; i--)
        {
            UIMythicalItemElement element = ElementList[i];
            MythicalItemData data = null;
            if (index >= 0)
            {
                data = ShowItemList[index];
            }
            element.SetData(data);
            index--;
        }
    }
    public void FreshRightElements()
    {
        // Order matters. Slots must exist before their candidate lists are built, views need those
        // lists, and selecting _cacheList[0] copies its list into ShowItemList and rebuilds the
        // cards. At least one projection entry is needed for _cacheList[0].
        InitGradeElements();
        FreshAllElementFreeList();
        FreshElementsView();
        OnSelectElement(_cacheList[0]);
    }
    /// <summary>
    /// A slot is unlocked and shows the role's assigned item when the role has grade data for that
    /// grade; otherwise it is locked with no item. Each slot gets the click, pointer-enter, select
    /// and page-turn callbacks.
    /// </summary>
    public void InitGradeElements()
    {
        for (int i = 0; i < projectionDatas.Count; i++)
        {
            var grade = projectionDatas[i];
            MythicalGradeData data = CurRole.Data.GetMythicalItem(grade.Grade);
            UICharacterMythicalItemInfoGradeElement element = Pool_Select.Alloc<UICharacterMythicalItemInfoGradeElement>(null);
            element.Init(OnClickedElement, OnPointEnterElement, OnSelectElement, null, TurnPage);
            if (data != null)
            {
                MythicalItemData mythicalItemData = ResManager.Instance.MythicalFactory.Find(data.MythicalId);
                element.SetData(grade, EUICharacterMythicalItemInfoGradeElement.UnLocked, EUICharacterMythicalItemInfoPanelEnterType.Edit, gameObject, mythicalItemData);
            }
            else
            {
                element.SetData(grade, EUICharacterMythicalItemInfoGradeElement.Locked, EUICharacterMythicalItemInfoPanelEnterType.Edit, gameObject, null);
            }

            _cacheList.Add(element);
        }
    }
    /// <summary>
    /// For each slot except currentElement, it starts from all items, removes those held by other
    /// slots, moves the slot's own item to the end, adds a -1 placeholder and pads the front to
    /// five entries. Trace with items 1 to 4, another slot holding 2 and this slot holding 3: 1,3,4
    /// becomes 1,4,3, then -1,1,4,3, then -1,-1,1,4,3. An empty slot gets 1,3,4,-1 and then
    /// -1,1,3,4,-1.
    /// </summary>
    public void FreshAllElementFreeList(UICharacterMythicalItemInfoGradeElement currentElement = null)
    {
        foreach (UICharacterMythicalItemInfoGradeElement element in _cacheList)
        {
            // OnElementValueChanged passes the changed slot here, so only the other slots' lists
            // are rebuilt to drop its newly taken item.
            if (element == currentElement)
            {
                continue;
            }
            
            List<MythicalItemData> listData = new List<MythicalItemData>();
            listData.AddRange(AllItemList);
            //先去掉点对位置上的其他条目
            foreach (UICharacterMythicalItemInfoGradeElement otherElement in _cacheList)
            {
                if (otherElement != null && otherElement != element && otherElement.Data != null && otherElement.Data.Index != -1)
                {
                    var deleteData = listData.Find(x => x.Index == otherElement.Data.Index);
                    if (deleteData != null)
                    {
                        listData.Remove(deleteData);
                    }
                }
            }

            // A slot with an item gets the placeholder at the front, so its own item is last. An
            // empty slot gets it at the end, so the carousel opens on the empty choice.
            if (element.Data != null && element.Data.Index != -1)
            {
                MythicalItemData temp = listData.Find(o => o.Index == element.Data.Index);
                if (temp != null)
                {
                    listData.Remove(temp);
                    listData.Add(temp);
                }

                MythicalItemData xdata = new MythicalItemData();
                xdata.Index = -1;
                listData.Insert(0, xdata);
            }
            else
            {
                MythicalItemData xdata = new MythicalItemData();
                xdata.Index = -1;
                listData.Add(xdata);
            }

            if (listData.Count < 5)
            {
                int count = 5 - listData.Count;
                for (int i = 0; i < count; i++)
                {
                    MythicalItemData xdata = new MythicalItemData();
                    xdata.Index = -1;
                    listData.Insert(0, xdata);
                }
            }
            element.MythicalsOfElement.Clear();
            element.MythicalsOfElement.AddRange(listData);
        }
    }
    public void FreshElementsView()
    {
        foreach (UICharacterMythicalItemInfoGradeElement element in _cacheList)
        {
            element.FreshView();
        }
    }
    /// <summary>
    /// Only locked slots react. With too few points a hint popup appears. Otherwise a confirm
    /// dialog opens, and its OK callback unlocks the grade on the role, marks the slot unlocked
    /// with no item and refreshes every slot's list and view. ClickedElement is cleared only after
    /// the dialog has been awaited.
    /// </summary>
    public async void OnClickedElement(UICharacterMythicalItemInfoGradeElement element)
    {
        if (element.ElementShowType == EUICharacterMythicalItemInfoGradeElement.Locked)
        {
            if (!_spacePointCheck(element.ProjectionData.Cost))
            {
                PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("时空点数提示");
            }
            else
            {
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("是否解锁该神话物品栏", "确定", "取消", () =>
                {
                    CurRole.Data.UnlockMythicalItem(element.ProjectionData.Grade);
                    element.SetData(element.ProjectionData, EUICharacterMythicalItemInfoGradeElement.UnLocked, EUICharacterMythicalItemInfoPanelEnterType.Edit, gameObject, null);
                    FreshAllElementFreeList();
                    FreshElementsView();
                }, () => { });
            }
        }
        element.ClickedElement = false;
    }
    public void OnPointEnterElement(UICharacterMythicalItemInfoGradeElement element)
    {
        ActiveElementFrame(element);
    }
    /// <summary>
    /// Only the selected slot shows its arrow. Its candidate list becomes ShowItemList, and the
    /// cards are rebuilt centred on its current item.
    /// </summary>
    public void OnSelectElement(UICharacterMythicalItemInfoGradeElement element)
    {
        for (int i = 0; i < _cacheList.Count; i++)
        {
            _cacheList[i].ActiveArrow(_cacheList[i] == element);
        }
        ActiveElementFrame(element);

        UpdateCurItemDatas(element);
        FreshLibElment(element.Data);
    }
    /// <summary>
    /// An equal amount passes; for example, 5 points against a cost of 5 returns true.
    /// </summary>
    private bool _spacePointCheck(int cost)
    {
        return HallWorld.Instance.GetSpacePoint() >= cost;
    }

    /// <summary>
    /// Copies the list, so rotations of ShowItemList during page turns leave the slot's own list
    /// unchanged.
    /// </summary>
    public void UpdateCurItemDatas(UICharacterMythicalItemInfoGradeElement element)
    {
        ShowItemList.Clear();
        ShowItemList.AddRange(element.MythicalsOfElement);
    }

    /// <summary>
    /// Clears every frame first, so exactly one slot shows a frame afterwards.
    /// </summary>
    public void ActiveElementFrame(UICharacterMythicalItemInfoGradeElement element)
    {
        for (int i = 0; i < _cacheList.Count; i++)
        {
            _cacheList[i].ActiveFrame(false);
        }
        element.ActiveFrame(true);
    }
    /// <summary>
    /// 当选中的条目位置被改变事件
    /// </summary>
    public void OnElementValueChanged(UICharacterMythicalItemInfoGradeElement element, MythicalItemData data)
    {
        // Changes to locked slots are ignored apart from releasing their arrow lock. Otherwise it
        // stores the item and writes grade data to the role, using MythicalId = item Index, or -1
        // for null or a placeholder. It then rebuilds the other slots' lists and refreshes all
        // views.
        if (element.ElementShowType == EUICharacterMythicalItemInfoGradeElement.Locked)
        {
            element.ClickedLockArrow = false;
            return;
        }
        element.Data = data;
        // 配置数据为-1时，神话物品要为-1
        MythicalGradeData gradeData = new MythicalGradeData();
        if (element.Data == null || element.Data.Index == -1)
        {
            gradeData.MythicalId = -1;
        }
        else
        {
            gradeData.MythicalId = element.Data.Index;
        }
        gradeData.Grade = element.ProjectionData.Grade;
        CurRole.Data.SetMythicalItem(gradeData);
        FreshAllElementFreeList(element);
        FreshElementsView();
        element.ClickedLockArrow = false;
    }
    /// <summary>
    /// Acts only in the item-only layout, where CurRole is null, and passes right = true.
    /// </summary>
    public void TurnRight()
    {
        if (CurRole != null)
        {
            return;
        }
        TurnPage(true);
    }
    /// <summary>
    /// Acts only in the item-only layout and passes right = false.
    /// </summary>
    public void TurnLeft()
    {
        if (CurRole != null)
        {
            return;
        }
        TurnPage(false);
    }
    /// <summary>
    /// The button sound plays even when an open confirm dialog blocks the turn. Positions are
    /// captured on the first turn after a rebuild. When a slot is passed in, the item under the
    /// carousel is written to that slot once the turn ends.
    /// </summary>
    public void TurnPage(bool right, UICharacterMythicalItemInfoGradeElement grade = null)
    {
        _PlayAudio();
        if (PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen)
            return;

        if (PosList.Count == 0)
        {
            for (int i = 0; i < ElementList.Count; i++)
            {
                PosList.Add(ElementList[i].transform.position);
            }
        }

        _yogController.SwitchCard();
        _TurnPage(right, grade);
    }
    /// <summary>
    /// Drops the request if the previous turn's five animations have not all reported back, then
    /// resets the counter.
    /// </summary>
    private async void _TurnPage(bool right, UICharacterMythicalItemInfoGradeElement grade = null)
    {
        if (_callBackNum < 5)
        {
            return;
        }

        _callBackNum = 0;

        float delta = Mathf.Abs(_deltaPos);
        Vector3 changePos = new Vector3(0, 0, 0);
        MythicalItemData gradeData = null;
        UIMythicalItemElement recordElement = null;
        if (!right)
        {
            // A left turn (right = false) moves the front item of ShowItemList to the back and
            // loads it into incoming slot 4. For example, A,B,C,D becomes B,C,D,A, and A goes to
            // slot 4. With three or fewer items this happens only when slot 1 has data.
            changePos = new Vector3(-delta, 0, 0);
            if (ShowItemList.Count <= 3)
            {
                if (ElementList[1].Data != null)
                {
                    MythicalItemData data = ShowItemList[0];
                    ShowItemList.Remove(data);
                    ShowItemList.Add(data);
                    gradeData = data;

                    recordElement = ElementList[1];
                    ElementList[4].SetData(data);
                }
                else
                {
                    gradeData = null;
                }
            }
            else
            {
                MythicalItemData data = ShowItemList[0];
                ShowItemList.Remove(data);
                ShowItemList.Add(data);
                gradeData = data;
                ElementList[4].SetData(data);
            }
        }
        else
        {
            // A right turn takes slot 2's current item as the value to assign and then moves the
            // last item to the front.
            gradeData = ElementList[2].Data;
            changePos = new Vector3(delta, 0, 0);
            if (ShowItemList.Count <= 3)
            {
                if (ElementList[3].Data != null)
                {
                    int lastIndex = ShowItemList.Count - 1;
                    MythicalItemData dataLast = ShowItemList[lastIndex];
                    ShowItemList.Remove(dataLast);
                    ShowItemList.Insert(0, dataLast);
                    recordElement = ElementList[3];
                    ElementList[0].SetData(dataLast);
                }
            }
            else
            {
                int lastIndex = ShowItemList.Count - 1;
                MythicalItemData dataLast = ShowItemList[lastIndex];
                ShowItemList.Remove(dataLast);
                ShowItemList.Insert(0, dataLast);

                //重新刷新 第一个 节点 (因为其中存在 Index 为-1 的元素)
                int count = 0;
                MythicalItemData dataSecondFromLast = null;
                for (int i = ShowItemList.Count - 1; i >= 0; i--)
                {
                    count++;
                    if (count == 3)
                    {
                        dataSecondFromLast = ShowItemList[i];
                        break;
                    }
                }

                ElementList[0].SetData(dataSecondFromLast);
            }
        }

        for (int i = 0; i < ElementList.Count; i++)
        {
            UIMythicalItemElement element = ElementList[i];
            int order = element.Canvas_Self.sortingOrder;
            Vector3 pos;

            if (right)
            {
                pos = element.transform.position - changePos;
            }
            else
            {
                pos = element.transform.position - changePos;
            }
            // Each card's animation callback increments _callBackNum; the loop below polls once
            // per frame until all five have finished.
            element.SwitchCard(right, () =>
            {
                _AddBackNum(right);
            });
        }
        while (_callBackNum < 5)
        {
            await new WaitForEndOfFrame();
        }

        //更换选中数据
        if (grade != null)
        {
            // In the short-list left case with slot 1 empty, gradeData is null, which writes
            // MythicalId -1 to the slot.
            OnElementValueChanged(grade, gradeData);
        }

        // The card that moved past the end is recycled and a fresh one is added at the opposite
        // end with slot 4's or slot 0's built layout, so the list is back to five cards in order.
        // A new front card is also made the first sibling.
        if (!right)
        {
            UIMythicalItemElement endElement = ElementList[0];
            Pool_Card.Recycle(endElement.gameObject.transform);
            ElementList.Remove(endElement);
            UIMythicalItemElement element = Pool_Card.Alloc<UIMythicalItemElement>(null);
            element.Fresh(0, 0, 1.2f);
            ElementList.Add(element);
        }
        else
        {
            UIMythicalItemElement endElement = ElementList[4];
            Pool_Card.Recycle(endElement.gameObject.transform);
            ElementList.Remove(endElement);
            UIMythicalItemElement element = Pool_Card.Alloc<UIMythicalItemElement>(null);
            element.transform.SetAsFirstSibling();
            element.Fresh(-4, 0, 0);
            ElementList.Insert(0, element);
        }
        // Only in the three-or-fewer case: the card recorded before the move (old slot 1 on a left
        // turn, old slot 3 on a right turn) is emptied once the shift is done.
        recordElement?.SetData(null);
    }

    /// <summary>
    /// Steps back with wrap-around; for example, with 4 roles index 0 gives (0 - 1 + 4) % 4 = 3. If
    /// the current role is not in the list, the last role is used. Slots and cards are recycled
    /// before the rebuild, and the arrow lock is released after it.
    /// </summary>
    public async void OnPreviousRoleButtonClicked()
    {
        int index = LibraryRoles.FindIndex(o => o == CurLibraryRole);
        if (index != -1)
        {
            int preIndex = (index - 1 + LibraryRoles.Count) % LibraryRoles.Count;
            CurLibraryRole = LibraryRoles[preIndex];
        }
        else
        {
            if (LibraryRoles.Count > 0)
            {
                CurLibraryRole = LibraryRoles[LibraryRoles.Count - 1];
            }
            else
            {
                Debug.LogError("UIMythicalItemPanel OnPreviousRoleButtonClicked error");
            }
        }
        Clear();
        await FreshAllView();
        ClickedLockRoleArrow = false;
    }
    /// <summary>
    /// Steps forward with wrap-around; for example, with 4 roles index 3 gives (3 + 1 + 4) % 4 = 0.
    /// A role that is missing falls back to the last one, as in the previous-role handler.
    /// </summary>
    public async void OnNextRoleButtonClicked()
    {
        int index = LibraryRoles.FindIndex(o => o == CurLibraryRole);
        if (index != -1)
        {
            int nextIndex = (index + 1 + LibraryRoles.Count) % LibraryRoles.Count;
            if (nextIndex >= 0 && nextIndex <= LibraryRoles.Count - 1)
            {
                CurLibraryRole = LibraryRoles[nextIndex];
            }
        }
        else
        {
            if (LibraryRoles.Count > 0)
            {
                CurLibraryRole = LibraryRoles[LibraryRoles.Count - 1];
            }
            else
            {
                Debug.LogError("UIMythicalItemPanel OnNextRoleButtonClicked error");
            }
        }
        Clear();
        await FreshAllView();
        ClickedLockRoleArrow = false;
    }
    /// <summary>
    /// Called by UILibrarySmallPanel with the chosen role. It recycles the current slots and cards
    /// before rebuilding for that role.
    /// </summary>
    public async void OnRoleChanged(RoleLibraryData roleLibraryData)
    {
        Clear();
        CurLibraryRole = roleLibraryData;
        await FreshAllView();
        ClickedLockRoleArrow = false;
    }

    /// <summary>
    /// Counts one finished card animation; _TurnPage waits for five of these.
    /// </summary>
    private void _AddBackNum(bool right)
    {
        _callBackNum++;
    }
    private void _PlayAudio()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }
    #endregion

    /// <summary>
    /// Binds every control by its path under the panel root and then calls base.Awake. A renamed or
    /// moved child makes Find return null, and the GetComponent call then throws.
    /// </summary>
    protected override void Awake()
    {
        var tempTransform = gameObject.transform;
        Pool_Card = tempTransform.Find("Pool_Card").GetComponent<FastPrefabPool>();
        Pool_Select = tempTransform.Find("Pool_Select").GetComponent<FastPrefabPool>();
        Anim_Content = tempTransform.Find("Anim_Content").GetComponent<UnityEngine.Animator>();
        Trans_Start = tempTransform.Find("Anim_Content/Trans_Start").GetComponent<Transform>();
        Trans_Card = tempTransform.Find("Anim_Content/Trans_Card").GetComponent<Transform>();
        Trans_Button = tempTransform.Find("Anim_Content/Trans_Card/Trans_Button").GetComponent<Transform>();
        Button_Left = tempTransform.Find("Anim_Content/Trans_Card/Trans_Button/Button_Left").GetComponent<UnityEngine.UI.Button>();
        Button_Right = tempTransform.Find("Anim_Content/Trans_Card/Trans_Button/Button_Right").GetComponent<UnityEngine.UI.Button>();
        Trans_Current = tempTransform.Find("Anim_Content/Trans_Current").GetComponent<Transform>();
        Trans_CurrentRole = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole").GetComponent<Transform>();
        Image_RoleLeftArrow = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleLeftArrow").GetComponent<UnityEngine.UI.Image>();
        Button_Previous = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleLeftArrow/Button_Previous").GetComponent<UnityEngine.UI.Button>();
        Image_RoleRightArrow = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleRightArrow").GetComponent<UnityEngine.UI.Image>();
        Button_Next = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleRightArrow/Button_Next").GetComponent<UnityEngine.UI.Button>();
        Image_RoleBG = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleBG").GetComponent<UnityEngine.UI.Image>();
        Text_RoleName = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleBG/Text_RoleName").GetComponent<UnityEngine.UI.Text>();
        Text_RoleCareer = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleBG/Text_RoleCareer").GetComponent<UnityEngine.UI.Text>();
        Button_RoleSelect = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_RoleBG/Button_RoleSelect").GetComponent<UnityEngine.UI.Button>();
        Image_Icon = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentRole/Image_Icon").GetComponent<UnityEngine.UI.Image>();
        Trans_CurrentContent = tempTransform.Find("Anim_Content/Trans_Current/Trans_CurrentContent").GetComponent<Transform>();
        Button_Close = tempTransform.Find("Anim_Content/Button_Close").GetComponent<UnityEngine.UI.Button>();

        base.Awake();
    }
    #endregion
}
