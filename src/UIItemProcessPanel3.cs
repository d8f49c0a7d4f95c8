/*
 * Runs an item-crafting panel. The left side lists recipes, and the right side shows the costs of
 * one scheme of the selected recipe and carries out the craft. Open copies the recipe table,
 * waits, and then forces the All filter, which runs FreshView. FreshView filters recipes by
 * module, visibility, type, search text and hero requirements. It marks each recipe makeable
 * through CheckDataValidity and binds pooled list elements. Selecting an element sets
 * CurrentTarget and calls FreshShemeView, which picks a scheme and has FreshOccultismView fill
 * five cost slots. OnClickProcess then makes the item directly, or rolls a check and applies the
 * outcome. The flags _isOpenningFinish, _isSwitching and _isProcessClicked gate input while these
 * async steps run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DG.Tweening;
using Game.SkillData;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIItemProcessPanel/UIItemProcessPanel3")]
[AsyncLoadEnable(false)]
public class UIItemProcessPanel3 : PrefabSingleton<UIItemProcessPanel3>
{
    /// <summary>
    /// Set at the start of Open and cleared at the end of Close. Both methods return early when the
    /// flag already has their target value, and Update does nothing while it is false.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Pooled left-list elements bound by FreshView. ClearLeftView resets each one and returns it
    /// to Pool_TargetItemPool before the list is emptied.
    /// </summary>
    private List<UIItemProcessElement3> _cacheList = new List<UIItemProcessElement3>();
    /// <summary>
    /// Right-side cost slots, including the locked filler slots, taken from Pool_ShemePool by
    /// FreshOccultismView and returned by ClearRightView.
    /// </summary>
    private List<UIItemElement> _cacheSchemeElements = new List<UIItemElement>();
    /// <summary>
    /// Copy of CurrentTarget's schemes, refilled by FreshShemeView. The arrow handlers and
    /// FreshOccultismView index CurrentTarget.ItemProcessSchemes directly rather than this copy.
    /// </summary>
    public List<ItemProcessScheme> ItemProcessSchemes = new List<ItemProcessScheme>();
    /// <summary>
    /// Index into CurrentTarget.ItemProcessSchemes of the scheme on show. The arrow handlers wrap
    /// it, FreshShemeView sets it to the first makeable scheme, and Close resets it to 0.
    /// </summary>
    public int CurrentIndex;
    public ItemProcessScheme CurrentItemProcessScheme;
    /// <summary>
    /// Recipe selected in the left list. It is null until FreshView picks one, and it is cleared by
    /// FreshView(true) and by Close.
    /// </summary>
    public ItemProcessData CurrentTarget;
    /// <summary>
    /// Copied from the shown scheme's IsSchemeCanProcess by FreshOccultismView. Update reads it
    /// together with CurrentTarget to decide whether the process button is enabled.
    /// </summary>
    public bool IsSelectProcessValid;
    /// <summary>
    /// Search text applied in FreshView as a substring test on the item's name or description. An
    /// empty value turns the search filter off.
    /// </summary>
    private string _curSearchKey = string.Empty;

    /// <summary>
    /// Item table used to look up the target's name, description and icon and each cost slot's
    /// item. It is refreshed in Initialize and on every Open.
    /// </summary>
    public List<ItemData> AllItemDatas = new List<ItemData>();

    /// <summary>
    /// Recipes that passed every filter in the last FreshView, in table order, before the
    /// makeable-first sort. It is cleared together with the left view.
    /// </summary>
    public List<ItemProcessData> processDataCheckedList = new List<ItemProcessData>();

    // 当前筛选类型
    private EItemResultType _curProcessType = EItemResultType.None;

    // 交互锁 切换时不可再次点击
    private bool _isSwitching = false;
    /// <summary>
    /// Not resolved in Awake. Initialize takes both arrow buttons from the Button components on the
    /// arrow images.
    /// </summary>
    public Button Button_LeftArrow;
    public Button Button_RightArrow;
    /// <summary>
    /// Pooled icon elements for the target header. FreshShemeView empties this list through
    /// ClearTargetIcon before adding the single current icon.
    /// </summary>
    private List<UIItemElement> _targetItem = new List<UIItemElement>();
    /// <summary>
    /// Added to the type label's world y when placing the type menu. With the default of -25, the
    /// menu opens 25 units below the label.
    /// </summary>
    [LabelText("Tab切换出现位置")] public int TabYaxisOffset = -25;
    /// <summary>
    /// Real-time wait in Open between showing the content and the first refresh. Because
    /// WaitForSecondsRealtime uses unscaled time, Time.timeScale does not stretch it.
    /// </summary>
    [LabelText("Open延迟时长")] public float OpenDelayedSeconds = 0.5f;

    /// <summary>
    /// Panel-owned copy of the configured recipe list, made on each Open. FreshView swaps the
    /// hero's saved entries into this copy by Id, so those swaps do not touch the factory's own
    /// list.
    /// </summary>
    public List<ItemProcessData> processDataList;

    /// <summary>
    /// Held true while OnClickProcess runs, so that a second click or a list selection cannot start
    /// during its awaits. Every exit of OnClickProcess that comes after the flag is set clears it
    /// again.
    /// </summary>
    private bool _isProcessClicked = false;

    public bool ProcessClickState => _isProcessClicked;
    /// <summary>
    /// Gamepad/keyboard navigation area. It is disabled during Open's first refresh and while a
    /// craft is being applied, so focus cannot move onto elements that are being rebuilt.
    /// </summary>
    public UINavArea NavArea;

    /// <summary>
    /// False until Open's first refresh completes, and false again from the start of Close. The
    /// button, arrow, menu, type-switch, search and escape handlers return early while it is false.
    /// </summary>
    private bool _isOpenningFinish;

    /// <summary>
    /// Each button's listeners are removed before the new one is added, so calling Initialize again
    /// still leaves exactly one handler per button.
    /// </summary>
    protected override void Initialize()
    {
        // 所有道具
        AllItemDatas = Singleton<ResManager>.Instance.ItemFactory.Items;

        Button_Process.onClick.RemoveAllListeners();
        Button_Process.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnClickProcess();
        });

        Button_Search.onClick.RemoveAllListeners();
        Button_Search.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnSearchButtonClick();
        });

        Button_TypeKeyWords.onClick.RemoveAllListeners();
        Button_TypeKeyWords.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            InitTypeMenu();
        });

        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() =>
        {
            OnKeyDownEscape();
        });

        Button_Menu.onClick.RemoveAllListeners();
        Button_Menu.onClick.AddListener(() =>
        {
            OpenMenuPanel();
        });

        // The scheme arrow buttons sit on the arrow images, so they are fetched from those images
        // rather than from the paths looked up in Awake.
        Button_LeftArrow = Image_ShemeLeftArrow.GetComponent<Button>();
        Button_LeftArrow.onClick.RemoveAllListeners();
        Button_LeftArrow.onClick.AddListener(() => { ClickLeftSchemeArrow(); });
        Button_RightArrow = Image_ShemeRightArrow.GetComponent<Button>();
        Button_RightArrow.onClick.RemoveAllListeners();
        Button_RightArrow.onClick.AddListener(() => { ClickRightSchemeArrow(); });

        // The content root starts hidden. Open shows it, and Close hides it again.
        Anim_Content.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// Escape and the close button are ignored until Open has finished its first refresh, so the
    /// panel cannot be closed while Open is still awaiting.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (!_isOpenningFinish)
        {
            return;
        }

        Close();
    }

    public async Task OnSwitchFilterButtonKeyDown(KeyCode key)
    {
    }

    /// <summary>
    /// Steps to the previous scheme and wraps from the first to the last: with three schemes, index
    /// 0 becomes -1 and then 2. Ignored before Open finishes or while a filter refresh holds
    /// _isSwitching.
    /// </summary>
    public async void ClickLeftSchemeArrow()
    {
        if (!_isOpenningFinish)
        {
            return;
        }

        if (_isSwitching)
        {
            return;
        }

        if (CurrentTarget != null)
        {
            CurrentIndex--;
            if (CurrentIndex < 0)
            {
                CurrentIndex = CurrentTarget.ItemProcessSchemes.Count - 1;
            }

            await FreshOccultismView(CurrentIndex);
        }
    }

    /// <summary>
    /// Steps to the next scheme and wraps to the first: with three schemes, index 2 becomes 3,
    /// which equals the count, so it becomes 0. Ignored under the same conditions as the left
    /// arrow.
    /// </summary>
    public async void ClickRightSchemeArrow()
    {
        if (!_isOpenningFinish)
        {
            return;
        }

        if (_isSwitching)
        {
            return;
        }

        if (CurrentTarget != null)
        {
            CurrentIndex++;
            if (CurrentIndex == CurrentTarget.ItemProcessSchemes.Count)
            {
                CurrentIndex = 0;
            }

            await FreshOccultismView(CurrentIndex);
        }
    }

    /// <summary>
    /// Scene references filled by Awake from fixed child paths under this object.
    /// </summary>
    public Transform
        Trans_ProcessContent,
        Trans_ProcessBgContent,
        Trans_ProcessBg_01,
        Trans_ProcessBg_02,
        Trans_ProcessBg_03,
        Trans_ProcessBg_05,
        Trans_ProcessBg_07,
        Trans_ProcessBg_06,
        Trans_ProcessBg_04,
        Trans_DetailPos,
        Trans_Bg,
        Trans_DataContent,
        Trans_StaticRes,
        Trans_Filter,
        Trans_SearchKeyWordsTip,
        Trans_FilterTitle,
        Trans_HandlerKeySwtich,
        Trans_DynamicRes,
        Trans_Right,
        Trans_Target,
        Trans_ElementScheme,
        Trans_LR2ndArrow,
        Trans_ConfirmButton,
        Trans_ConfirmInput,
        Trans_Left,
        Trans_ElementScrollView,
        Trans_Empty,
        Trans_ProcessBg_empty;

    public Image
        Image_Transparent,
        Image_SearchButton,
        Image_SearchButton_Frame,
        Image_SearchKeyWordsBG,
        Image_TypeKeyWordsBG,
        Image_TypeArrow,
        Image_TypeKeyWords_Frame,
        Image_TargetImage,
        Image_ShemeLeftArrow,
        Image_ShemeRightArrow,
        Image_UpArrow,
        Image_DownArrow,
        Image_EmptyMark,
        Image_BG,
        Image_BG_02;

    public Text
        Text_SearchKeyWords,
        Text_TypeKeyWords,
        Text_TargetName,
        Text_TargetDes,
        Text_Process,
        Text_SchemeTitle,
        Text_Empty;

    public Button
        Button_Search,
        Button_TypeKeyWords,
        Button_Process,
        Button_Close,
        Button_Menu;

    /// <summary>
    /// Pools for the right-side cost slots, the left-list elements and the target icon, in that
    /// order. Every element taken from them is kept in a list so that the matching clear method can
    /// return it.
    /// </summary>
    public FastPrefabPool
        Pool_ShemePool,
        Pool_TargetItemPool,
        Pool_TargetItemIconPool;

    public Animator Anim_Content;

    /// <summary>
    /// 异步开启任务 用于约束第一次打开的全流程
    /// </summary>
    public async Task Open()
    {
        if (IsOpen)
        {
            return;
        }
        // The item table and a fresh copy of the recipe table are taken on every open. Recipe
        // entries swapped in during the previous session are therefore dropped and matched again
        // by FreshView.
        AllItemDatas = Singleton<ResManager>.Instance.ItemFactory.Items;
        processDataList = new List<ItemProcessData>(Singleton<ResManager>.Instance.ItemProcessResFactory.ProcessDatas);
        IsOpen = true;

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

        Image_Transparent.gameObject.SetActive(true);

        // The menu button is visible only when UIRoot allows key-opened panels, which is the same
        // condition OpenMenuPanel checks.
        Button_Menu.gameObject.SetActive(PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel);

        Anim_Content.gameObject.SetActive(true);
        // Navigation stays off through the delay and the first refresh, so focus cannot land on
        // list elements that are still being built.
        ActiveNavArea(false);
        // 延时
        await new WaitForSecondsRealtime(OpenDelayedSeconds);

        // Close leaves _curProcessType at None, so this All request differs from the current type
        // and passes the same-type check without needing the force flag.
        await OnClickItemProcessFilterButton(EItemResultType.All);
        ActiveNavArea(true);

        _isProcessClicked = false;
        _isOpenningFinish = true;
    }

    private void ActiveNavArea(bool active)
    {
        NavArea.enabled = active;
    }

    /// <summary>
    /// Ids 0 and -1 mean that there is no item, and they hide the image. Otherwise the icon sprite
    /// is loaded asynchronously and assigned once the load callback has run. The method is async
    /// void, so its caller does not wait for the sprite.
    /// </summary>
    public async void RegisterSelectEvent(
        Image image,
        int itemId)
    {
        if (itemId == 0 || itemId == -1)
        {
            image.gameObject.SetActive(false);
            return;
        }

        image.gameObject.SetActive(true);

        // 拿到data 存储
        var itemData = Singleton<ResManager>.Instance.ItemFactory.Find(itemId);

        // 动态数据
        MOD_Dynamic_Item DynamicItem = new MOD_Dynamic_Item();
        DynamicItem.Install(itemData);

        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(itemData.IconPathReference, (o) => loadSpr = o);
        image.sprite = loadSpr;
    }

    /// <summary>
    /// Resets each header icon and returns it to its pool, then empties the list so the next icon
    /// starts alone.
    /// </summary>
    public void ClearTargetIcon()
    {
        for (int i = 0; i < _targetItem.Count; i++)
        {
            var item = _targetItem[i];

            item.Reset();
            Pool_TargetItemIconPool.Recycle(item.transform);
        }

        _targetItem.Clear();
    }
    /// <summary>
    /// Undoes Open. Views and icons go back to their pools, and the search key, type filter, index,
    /// selection and listed-Id set are reset. Any open detail tip is closed.
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }
        _isOpenningFinish = false;
        ClearLeftView();
        ClearRightView();
        ClearTargetIcon();
        BindStringOfSearchKeyWords(string.Empty);
        // Resetting the filter to None is what lets the next Open's unforced All request through
        // the same-type check.
        _curProcessType = EItemResultType.None;
        CurrentIndex = 0;
        CurrentTarget = null;
        CurrentItemProcessScheme = null;
        _allItemCanProcess.Clear();
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
        Image_Transparent.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
        IsOpen = false;
    }

    /// <summary>
    /// Recycles every list element and also empties processDataCheckedList, so the next FreshView
    /// collects matching recipes from scratch.
    /// </summary>
    public void ClearLeftView()
    {
        for (int i = 0; i < _cacheList.Count; i++)
        {
            _cacheList[i].Reset();
            Pool_TargetItemPool.Recycle(_cacheList[i].transform);
        }

        _cacheList.Clear();
        processDataCheckedList.Clear();
    }

    /// <summary>
    /// Clears and recycles every right-side slot, including the locked fillers, before a scheme is
    /// drawn again.
    /// </summary>
    public void ClearRightView()
    {
        for (int i = 0; i < _cacheSchemeElements.Count; i++)
        {
            _cacheSchemeElements[i].Clear();
            Pool_ShemePool.Recycle(_cacheSchemeElements[i].transform);
        }

        _cacheSchemeElements.Clear();
    }

    /// <summary>
    /// Rebuilds the left list from processDataList and then the right side. With isRefreshTarget
    /// true, as used by filter changes, the selection is dropped and the first listed recipe is
    /// chosen. With false, as used after crafting, CurrentTarget is kept so the same recipe stays
    /// selected if it is still listed.
    /// </summary>
    public async Task FreshView(bool isRefreshTarget)
    {
        ClearLeftView();
        ClearRightView();
        // 清空目标数据
        if (isRefreshTarget)
        {
            CurrentTarget = null;
        }

        // 当前模组
        StoryModuleData CurrentModule = Singleton<HallWorld>.Instance.GetCurrentModule();


        #region 赋值数据到目标存储数据

        //将加工状态保留到角色中
        if (BattleHelper.SceneHeroData != null && BattleHelper.SceneHeroData.ProcessDatas != null)
        {
            // Each hero entry is compared with every table entry by Id. Hero entries that match
            // nothing in the table are not added.
            foreach (var processdata in BattleHelper.SceneHeroData.ProcessDatas)
            {
                if (processdata != null && processDataList != null)
                {
                    for (int i = 0; i < processDataList.Count; i++)
                    {
                        if (processDataList[i].Id == processdata.Id)
                        {
                            // The config entry with the same Id is replaced, in the panel's copy of
                            // the list, by the hero's own object. The makeable flags and counts
                            // written below then land on the hero's instance.
                            processDataList[i] = processdata;
                        }
                    }
                }
            }
        }

        #endregion

        // 筛选当前道具加工
        if (processDataList != null)
        {
            // The filters run in a fixed order, and the first one that fails skips the recipe:
            // module, visibility, type, search text, bound magic, bound clue, then bound item.
            // When there is no current module, the module check is skipped.
            for (var i = 0; i < processDataList.Count; i++)
            {
                var processData = processDataList[i];

                // Check Module
                if (CurrentModule != null)
                {
                    // A recipe passes when its ModList contains either the current module's key or
                    // the literal key that marks it for every module.
                    if (!processData.ModList.Contains(CurrentModule.Key) &&
                        !processData.ModList.Contains("所有模组"))
                    {
                        continue;
                    }
                }

                // Check Show
                if (!processData.IsShow)
                {
                    continue;
                }

                // Check Type
                if (_curProcessType != EItemResultType.All)
                {
                    // The All filter shows every type. None would show only recipes whose type is
                    // None, but Open and every switch set a concrete filter first.
                    if (processData.ProcessType != _curProcessType)
                    {
                        continue;
                    }
                }

                // check Search key
                if (!string.IsNullOrEmpty(_curSearchKey))
                {
                    // If the item table has no entry for the recipe's Id, the search filter lets
                    // the recipe through.
                    var item = Singleton<ResManager>.Instance.ItemFactory.GetData(processData.Id);
                    if (item != null)
                    {
                        if (!item.Name.Contains(_curSearchKey) && !item.ItemDes.Contains(_curSearchKey))
                        {
                            continue;
                        }
                    }
                }

                // Check BindingMagic
                if (processData.BindingMagic > 0)
                {
                    // A positive BindingMagic requires the scene hero to know a magic skill with
                    // that Id. With no scene hero or no skill list, the recipe is skipped.
                    if (BattleHelper.SceneHeroData == null || BattleHelper.SceneHeroData.MagicSkills == null ||
                        BattleHelper.SceneHeroData.MagicSkills.Find(o => o.Id == processData.BindingMagic) == null)
                    {
                        continue;
                    }
                }

                // Check Clue
                if (!string.IsNullOrEmpty(processData.BindingClueKey))
                {
                    // A non-empty BindingClueKey requires the hero to have a clue record with the
                    // same key. A missing hero, info or record list skips the recipe.
                    if (BattleHelper.SceneHeroData == null || BattleHelper.SceneHeroData.Info == null ||
                        BattleHelper.SceneHeroData.Info.ClueRecords == null ||
                        BattleHelper.SceneHeroData.Info.ClueRecords.Find(o =>
                            o.ClueKey == processData.BindingClueKey) == null)
                    {
                        continue;
                    }
                }

                // Check ItemId
                if (processData.BindingItem > 0)
                {
                    if (BattleHelper.SceneHeroData == null)
                    {
                        continue;
                    }

                    // Weapons, bag items and equipment are gathered together and null slots are
                    // skipped, so the bound item counts whether it is carried or worn.
                    var tmpList = new List<MOD_Dynamic_Item>();
                    
                    tmpList.AddRange(BattleHelper.SceneHeroData.Weapons);
                    tmpList.AddRange(BattleHelper.SceneHeroData.BagItems);
                    tmpList.AddRange(BattleHelper.SceneHeroData.Equips);
                    var newList = tmpList.Where(o => o != null && o.Id == processData.BindingItem).ToList();
                    
                    if (newList == null || newList.Count < 1)
                    {
                        continue;
                    }
                }


                // 剩下的都是有效道具了。放在列表中
                // Check can be Process or not 
                CheckDataValidity(processData);
                // Recipes reach this list only after CheckDataValidity has set their makeable
                // flags and counts, which the sort below reads.
                processDataCheckedList.Add(processData);
            }
        }

        // 排序列表可以加工的在上方，不可加工的在下方
        var canbeProcessList = processDataCheckedList.Where(data => data.IsItemCanProcess).ToList();
        var cantbeProcessList =
            processDataCheckedList.Where(data => !data.IsItemCanProcess).ToList();
        // Where keeps table order inside each group, so makeable recipes come first and each half
        // keeps its configured order. For example, A(no), B(yes), C(no), D(yes) are listed as B,
        // D, A, C.
        var processed = canbeProcessList.Concat(cantbeProcessList);
        var convertedProcessed = processed.ToList();

        // 绑定数据
        for (var i = 0; i < convertedProcessed.Count; i++)
        {
            var data = convertedProcessed[i];
            // Each element is awaited before the next one is taken from the pool, so the visible
            // order matches convertedProcessed.
            var element = Pool_TargetItemPool.Alloc<UIItemProcessElement3>();
            await element.FreshView(data, Trans_ElementScrollView.GetComponent<ScrollRect>(),
                OnSelectListElement, OnPointerExitListElement, OnPointerEneterListElement,
                OnPointerExitListElement, OnClickListElement);
            _cacheList.Add(element);
        }

        // 填充目标列表
        await new WaitForEndOfFrame();

        // An empty result shows the empty placeholder and hides the list area and confirm button.
        // The selection code below is skipped.
        Trans_Empty.gameObject.SetActive(_cacheList.Count <= 0);
        Trans_DynamicRes.gameObject.SetActive(_cacheList.Count > 0);
        Trans_ConfirmButton.gameObject.SetActive(_cacheList.Count > 0);

        if (_cacheList.Count > 0)
        {
            // 记录上一级目标
            if (CurrentTarget == null ||
                (_curProcessType != EItemResultType.All && CurrentTarget.ProcessType != _curProcessType))
            {
                // The first listed element becomes the target when none is kept, or when a type
                // filter is active and the kept target has another type.
                CurrentTarget = _cacheList[0].Data;
            }

            UIItemProcessElement3 toSelectedElement = null;
            // If the kept target is not in the rebuilt list, no element gets navigation focus and
            // CurrentTarget still points at the old recipe.
            for (int i = 0; i < _cacheList.Count; i++)
            {
                if (_cacheList[i].Data.Id == CurrentTarget.Id)
                {
                    toSelectedElement = _cacheList[i];
                }
            }

            // The listed-Id set is rewritten only from an unfiltered, unsearched list, so it keeps
            // the full set of listed Ids while the user narrows the list. _OnClickItemElement
            // reads it.
            if(_curProcessType == EItemResultType.All && string.IsNullOrEmpty(_curSearchKey))
            {
                _allItemCanProcess.Clear();
                foreach(var element in _cacheList)
                {
                    if(element.Data != null)
                    {
                        _allItemCanProcess.Add(element.Data.Id);
                    }
                }
            }

            if (toSelectedElement != null)
            {
                NavArea.SetCurElement(toSelectedElement.Button_Select);
            }

            // 填充右侧信息
            await new WaitForEndOfFrame();

            // FreshShemeView clears _isSwitching when it ends, and the else branch clears it when
            // there is nothing to show. Either way, a filter change releases the lock.
            FreshShemeView();
        }
        else
        {
            _isSwitching = false;
        }
    }

    /// <summary>
    /// 更新右侧显示区
    /// </summary>
    public void FreshShemeView()
    {
        // Fills the target header and icon from the item table, copies the schemes, shows the
        // first makeable one and toggles the arrows. If the target's Id has no item in
        // AllItemDatas, only the cleared right side remains.
        ClearRightView();
        if (CurrentTarget != null)
        {
            InputListenerManager.UnSelectRegister(Image_TargetImage.gameObject);
            var item = AllItemDatas.Find(o => o.GetUniqueId() == CurrentTarget.Id);
            if (item != null)
            {
                Text_TargetName.text = item.ItemName.GetValue();
                Text_TargetDes.text = item.ItemDes.GetValue();
                ClearTargetIcon();
                UIItemElement iconElement = Pool_TargetItemIconPool.Alloc<UIItemElement>();
                iconElement.FreshView(Singleton<ResManager>.Instance.ItemFactory.GetData(item.GetUniqueId()), false);
                iconElement.EnableButtonNavigation(false);
                iconElement.Button_Click.interactable = false;
                _targetItem.Add(iconElement);
                // 当前配方数据
                ItemProcessSchemes.Clear();
                ItemProcessSchemes.AddRange(CurrentTarget.ItemProcessSchemes);
                if (ItemProcessSchemes.Count > 0)
                {
                    int toSelectFirstFormulaIndex = 0;
                    // Picks the first scheme that CheckDataValidity marked makeable and falls back
                    // to index 0. For schemes marked (no, yes, yes), the index becomes 1.
                    for (int i = 0; i < ItemProcessSchemes.Count; i++)
                    {
                        var formula = ItemProcessSchemes[i];
                        if (formula != null && formula.IsSchemeCanProcess == true)
                        {
                            toSelectFirstFormulaIndex = i;
                            break;
                        }
                    }
                    CurrentIndex = toSelectFirstFormulaIndex;

                    // This call is not awaited. FreshOccultismView builds every slot before its
                    // only await, so the right side is complete when the call returns.
                    FreshOccultismView(CurrentIndex);
                    // 多于一个配方时显示切换箭头
                    Trans_LR2ndArrow.gameObject.SetActive(ItemProcessSchemes.Count != 1);
                }
            }
        }

        _isSwitching = false;
    }

    /// <summary>
    /// Shows scheme currentIndex of CurrentTarget as cost slots padded to five, sets the process
    /// button label and updates IsSelectProcessValid. The index must be in range for
    /// CurrentTarget.ItemProcessSchemes.
    /// </summary>
    public async Task FreshOccultismView(int currentIndex)
    {
        // 清空上一次信息
        ClearRightView();

        // 加载方案
        var scheme = CurrentTarget.ItemProcessSchemes[currentIndex];

        // 设置当前存档
        CurrentItemProcessScheme = scheme;

        // 选择加工方案主体
        if (CurrentItemProcessScheme.EItemProcessType == EItemProcessType.None ||
            CurrentItemProcessScheme.EItemProcessType == EItemProcessType.NewItem)
        {
            // 如果当前配方可以直接制作，替换显示
            if (CurrentItemProcessScheme.CanMakeDirectly)
            {
                Text_Process.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("直接制作");
            }
            else
            {
                Text_Process.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("加工合成");
            }
        }
        else if (CurrentItemProcessScheme.EItemProcessType == EItemProcessType.Repair)
        {
            // Repair schemes use the repair label unless they can be made directly. Scheme types
            // other than None, NewItem and Repair leave the previous label in place.
            if (CurrentItemProcessScheme.CanMakeDirectly)
            {
                Text_Process.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("直接制作");
            }
            else
            {
                Text_Process.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("修复");
            }
        }

        // When the scheme needs parts, the parts slot comes first. It shows the required
        // OriginCount against the hero's current Parts value, and hovering it opens the Parts
        // attribute tip.
        if (scheme.OriginCount > 0)
        {
            var localParts = BattleHelper.SceneHeroInfo.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
            var localLimit = scheme.OriginCount;
            var cost = Pool_ShemePool.Alloc<UIItemElement>();
            cost.FreshProcessSchemeTokenData(117, localLimit, localParts, null);
            cost.SetPointerEventCallBack(
                (o) => { _OnPointerEnterItemElement(o, ERoleExtraAttribute.Parts); },
                (o) => { _OnPointerExitItemElement(o); });
            cost.SetClickEventCallback((o) => { },
                (o) => { });
            cost.SetSelectEventCallBack(
                (o) => { _OnSelectItemElement(o, ERoleExtraAttribute.Parts); },
                (o) => { _DeSelectItemElement(o); });
            cost.Button_Click.interactable = true;
            cost.EnableButtonNavigation(true);
            _cacheSchemeElements.Add(cost);
        }

        for (int i = 0; i < scheme.ExtraAttrCosts.Count; i++)
        {
            // Extra attribute slots follow, one for each cost, comparing the hero's current value
            // with the required count. The loop stops once more than five slots exist.
            var attrLocalCount = BattleHelper.SceneHeroData.GetRoleExtraAttrValue(scheme.ExtraAttrCosts[i].ExtraAttr);
            var cost = Pool_ShemePool.Alloc<UIItemElement>();
            // Gold slots pass an extra false argument to FreshProcessSchemeTokenData; all other
            // attributes use its default.
            if (scheme.ExtraAttrCosts[i].ExtraAttr == ERoleExtraAttribute.Gold)
            {
                cost.FreshProcessSchemeTokenData((int)scheme.ExtraAttrCosts[i].ExtraAttr,
                    scheme.ExtraAttrCosts[i].Count, attrLocalCount, null, false);
            }
            else
            {
                cost.FreshProcessSchemeTokenData((int)scheme.ExtraAttrCosts[i].ExtraAttr,
                    scheme.ExtraAttrCosts[i].Count, attrLocalCount, null);
            }

            // The attribute is copied into a local so that each slot's closures keep their own
            // attribute. The loop variable i is shared by every iteration, so a closure capturing
            // it would see its final value when it runs.
            var type = scheme.ExtraAttrCosts[i].ExtraAttr;
            cost.SetPointerEventCallBack(
                (o) => { _OnPointerEnterItemElement(o, type); },
                (o) => { _OnPointerExitItemElement(o); });
            cost.SetClickEventCallback((o) => { },
                (o) => { });
            cost.SetSelectEventCallBack(
                (o) => { _OnSelectItemElement(o, type); },
                (o) => { _DeSelectItemElement(o); });
            cost.Button_Click.interactable = true;
            cost.EnableButtonNavigation(true);
            _cacheSchemeElements.Add(cost);
            if (_cacheSchemeElements.Count > 5)
            {
                break;
            }
        }

        if (scheme.ItemCosta.Count > 0)
        {
            for (int i = 0; i < scheme.ItemCosta.Count; i++)
            {
                var costedItemLocalCount = BattleHelper.SceneHeroInfo.GetItemNumber(scheme.ItemCosta[i].ItemId);
                // An item slot is added only while i plus the attribute-cost count plus one is
                // below five. With two attribute costs, items 0 and 1 give 3 and 4 and are shown,
                // while item 2 gives 5 and is left out. The loop itself continues until the slot
                // count exceeds five.
                if (i + scheme.ExtraAttrCosts.Count + 1 < 5)
                {
                    var cost = Pool_ShemePool.Alloc<UIItemElement>();
                    cost.FreshProcessSchemeView(
                        Singleton<ResManager>.Instance.ItemFactory.GetData(scheme.ItemCosta[i].ItemId),
                        scheme.ItemCosta[i].Count, costedItemLocalCount, null);
                    // Captured per slot for the same reason as the attribute local. Clicking an
                    // item slot can open the recipe-search submenu for that ingredient.
                    var itemTemp =
                        AllItemDatas.Find(o => o.GetUniqueId() == scheme.ItemCosta[i].ItemId);
                    cost.SetPointerEventCallBack(
                        (o) => { _OnPointerEnterItemElement(o, itemTemp); },
                        (o) => { _OnPointerExitItemElement(o); });
                    cost.SetClickEventCallback((o) => { _OnClickItemElement(o, itemTemp); },
                        (o) => { });
                    cost.SetSelectEventCallBack(
                        (o) => { _OnSelectItemElement(o, itemTemp); },
                        (o) => { _DeSelectItemElement(o); });
                    cost.Button_Click.interactable = true;
                    cost.EnableButtonNavigation(true);
                    _cacheSchemeElements.Add(cost);
                }

                if (_cacheSchemeElements.Count > 5)
                {
                    break;
                }
            }
        }

        // Set after the slots are built; Update reads it every frame to enable or dim the process
        // button.
        IsSelectProcessValid = CurrentItemProcessScheme.IsSchemeCanProcess;

        // 填充使其显示成五个
        if (5 - _cacheSchemeElements.Count > 0)
        {
            // Locked, non-interactive fillers pad the row to five. A parts slot plus two items
            // leaves two fillers, and a row that already has five or more slots gets none.
            int fillCount = 5 - _cacheSchemeElements.Count;
            for (int i = 0; i < fillCount; i++)
            {
                var cost = Pool_ShemePool.Alloc<UIItemElement>();
                cost.SetLocked(true);
                cost.Button_Click.interactable = false;
                _cacheSchemeElements.Add(cost);
            }
        }

        // 最后填充
        await new WaitForEndOfFrame();
    }

    /// <summary>
    /// Gamepad or keyboard selection of an item slot behaves the same as hovering it.
    /// </summary>
    private void _OnSelectItemElement(UIItemElement element, MOD.ItemData item)
    {
        _OnPointerEnterItemElement(element, item);
    }

    private void _DeSelectItemElement(UIItemElement element)
    {
        _OnPointerExitItemElement(element);
    }

    /// <summary>
    /// Highlights the clicked slot. Then, only when the ingredient's Id was listed by the last
    /// unfiltered refresh, it opens a one-entry submenu whose entry searches recipes by the
    /// ingredient's name. The tip, submenu and number-input popups are closed first, so only the
    /// new submenu stays open.
    /// </summary>
    private void _OnClickItemElement(UIItemElement element, MOD.ItemData item)
    {
        _cacheSchemeElements.ForEach(o => o.SetElementSelected(false, true));
        element.SetElementSelected(true, true);
        if (element == null || item == null)
        {
            return;
        }
        if(!_allItemCanProcess.Contains(item.GetUniqueId()))
        {
            return;
        }
        MOD_Dynamic_Item itemData = new MOD_Dynamic_Item();
        itemData.Install(item);

        List<SubMenuSelectionViewData> SubMenuSelectionViewDataList = new List<SubMenuSelectionViewData>();

        SubMenuSelectionViewData SubMenuSelectionViewDataTemp = new SubMenuSelectionViewData
        {
            ButtonLocKey = "搜索该道具的合成方案",
            Callback = () =>
            {
                SearchForTargetItem(itemData.Name);
            }
        };
        SubMenuSelectionViewDataList.Add(SubMenuSelectionViewDataTemp);

        if (SubMenuSelectionViewDataList.Count > 0)
        {
            if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            }

            if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UISubMenuPanel>.Instance.Close();
            }

            if (PrefabSingleton<UIInputNumPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIInputNumPanel>.Instance.Close();
            }

            PrefabSingleton<UISubMenuPanel>.Instance.Open(SubMenuSelectionViewDataList,
                element.transform.position,
                ETipAlignmentType.RightBottom, true);
        }
    }

    /// <summary>
    /// Opens the tip for the item at Trans_DetailPos and moves the highlight so that only this slot
    /// is marked.
    /// </summary>
    private void _OnPointerEnterItemElement(UIItemElement element, MOD.ItemData item)
    {
        if (element == null || item == null)
        {
            return;
        }

        MOD_Dynamic_Item itemData = new MOD_Dynamic_Item();
        itemData.Install(item);

        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(itemData,
            Trans_DetailPos.transform.position,
            new Vector3(0, 0, 0), ETipAlignmentType.LeftCenter);
        _cacheSchemeElements.ForEach(o => o.SetElementSelected(false, true));
        element.SetElementSelected(true, true);
    }

    private void _OnSelectItemElement(UIItemElement element, ERoleExtraAttribute extraAttr)
    {
        _OnPointerEnterItemElement(element, extraAttr);
    }

    /// <summary>
    /// Same as the item version, but opens the attribute tip. There is no item to check, so only a
    /// null element is rejected.
    /// </summary>
    private void _OnPointerEnterItemElement(UIItemElement element, ERoleExtraAttribute extraAttr)
    {
        if (element == null)
        {
            return;
        }

        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(extraAttr,
            Trans_DetailPos.transform.position,
            new Vector3(0, 0, 0), ETipAlignmentType.LeftCenter);
        _cacheSchemeElements.ForEach(o => o.SetElementSelected(false, true));
        element.SetElementSelected(true, true);
    }

    /// <summary>
    /// Closes any open tip and unhighlights this slot. Selection leaving a slot runs the same code.
    /// </summary>
    private void _OnPointerExitItemElement(UIItemElement element)
    {
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }

        element.SetElementSelected(false, true);
    }

    /// <summary>
    /// Crafts CurrentTarget with the shown scheme. Directly makeable schemes call ProcessItem at
    /// once. Other schemes run the scheme's selection step to obtain a data object and a role, roll
    /// a result, allow one retry on failure when CanRemedy is set, and apply the outcome. Completed
    /// crafts refresh with FreshView(false), so counts and makeable flags reflect the spent
    /// resources.
    /// </summary>
    public async void OnClickProcess()
    {
        if (CurrentItemProcessScheme == null || CurrentTarget == null || BattleHelper.SceneHeroData == null ||
            BattleHelper.SceneHeroInfo == null)
        {
            return;
        }

        if (!_isOpenningFinish)
        {
            return;
        }

        if (_isProcessClicked)
        {
            return;
        }
        try
        {
            UIHelper.ClearCurObj();
            _isProcessClicked = true;
            BaseSelectData selectData = null;
            Game.BattleRole selectRole = null;
            // Direct making skips the roll. Its success buffs are triggered on the scene hero,
            // while rolled crafts trigger them on the selected role.
            if (CurrentItemProcessScheme.CanMakeDirectly)
            {
                ActiveNavArea(false);
                await BattleHelper.SceneHeroData.ProcessItem(CurrentTarget.Id, CurrentItemProcessScheme);
                await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.ItemProcessSuccess, CurrentTarget.Id);
                await FreshView(false);
                ActiveNavArea(true);

                _isProcessClicked = false;
                return;
            }

            await CurrentItemProcessScheme.CheckSelectOperationData.Run((o, r) =>
            {
                selectData = o;
                selectRole = r;
            }, BattleHelper.MapHero, true, true, null);

            EDiceResult result = EDiceResult.None;
            // A cancelled selection returns before navigation is switched off, so only the lock
            // needs to be released.
            if (selectData == null || selectRole == null)
            {
                _isProcessClicked = false;
                return;
            }

            ActiveNavArea(false);
            // 发送选择 拿到结果
            await selectData.GetResult(o => result = o,
                selectRole);


            // 失败 再给一次机会去改善
            if ((result == EDiceResult.Fail || result == EDiceResult.GreatFail) &&
                CurrentItemProcessScheme.CanRemedy)
            {
                // Only one retry is offered. The second run passes false as its fourth argument,
                // and its result replaces the first one, whatever that result is.
                await CurrentItemProcessScheme.CheckSelectOperationData.Run((o, r) =>
                {
                    selectData = o;
                    selectRole = r;
                }, BattleHelper.MapHero, true, false, null);
                // 未选择则取消
                if (selectData == null || selectRole == null)
                {
                    _isProcessClicked = false;
                    ActiveNavArea(true);
                    return;
                }

                await selectData.GetResult(o => result = o,
                    selectRole);
            }


            // 判定 大成功 成功 失败 大失败
            switch (result)
            {
                // A replacement id of 0 or -1 counts as unset. Great success makes BigSuccessId
                // when it is set. Otherwise it makes the target with its custom affixes when there
                // are any, and otherwise the target with null affixes and a true flag.
                case EDiceResult.GreatSuccess:
                    // 大成功 
                    if (CurrentTarget.BigSuccessId != 0 &&
                        CurrentTarget.BigSuccessId != -1)
                    {
                        await BattleHelper.SceneHeroData.ProcessItem(CurrentTarget.BigSuccessId,
                            CurrentItemProcessScheme);
                    }
                    else if (CurrentTarget.ItemAffixDatas.Count > 0)
                    {
                        // 词条执行  如果有自定义词条 则按自定义词条执行
                        await BattleHelper.SceneHeroData.ProcessItem(CurrentTarget.Id,
                            CurrentItemProcessScheme, CurrentTarget.ItemAffixDatas);
                    }
                    else
                    {
                        // 未填写
                        await BattleHelper.SceneHeroData.ProcessItem(CurrentTarget.Id,
                            CurrentItemProcessScheme, null, true);
                    }

                    if (selectRole != null)
                    {
                        //执行结束触发buff事件
                        await selectRole.TriggerBuffs(EBuffTriggerType.ItemProcessSuccess, CurrentTarget.Id);
                    }

                    break;
                case EDiceResult.Success:
                    await BattleHelper.SceneHeroData.ProcessItem(CurrentTarget.Id,
                        CurrentItemProcessScheme);

                    if (selectRole != null)
                    {
                        //执行结束触发buff事件
                        await selectRole.TriggerBuffs(EBuffTriggerType.ItemProcessSuccess, CurrentTarget.Id);
                    }

                    break;
                // Failure makes FailureId when it is set. Otherwise the scheme-only ProcessItem
                // overload runs with false, whereas great failure uses true.
                case EDiceResult.Fail:
                    // 失败
                    if (CurrentTarget.FailureId != 0 &&
                        CurrentTarget.FailureId != -1)
                    {
                        await BattleHelper.SceneHeroData.ProcessItem(CurrentTarget.FailureId,
                            CurrentItemProcessScheme);
                    }
                    else
                    {
                        await BattleHelper.SceneHeroData.ProcessItem(CurrentItemProcessScheme, false);
                    }

                    break;
                case EDiceResult.GreatFail:
                    //大失败
                    if (CurrentTarget.BigFailureId != 0 &&
                        CurrentTarget.BigFailureId != -1)
                    {
                        await BattleHelper.SceneHeroData.ProcessItem(CurrentTarget.BigFailureId,
                            CurrentItemProcessScheme);
                    }
                    else
                    {
                        await BattleHelper.SceneHeroData.ProcessItem(CurrentItemProcessScheme, true);
                    }

                    break;
            }


            // Crafting changes the hero's items and attributes, so the list is rebuilt to
            // recompute makeable flags, while the current target is kept.
            await FreshView(false);
            ActiveNavArea(true);
            _isProcessClicked = false;
        }
        catch (Exception e)
        {
            // Any exception is logged with its stack trace, and the lock is released so the
            // process button works again.
            _isProcessClicked = false;
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// Applies a type filter and rebuilds with the selection cleared. Unless isForceClick is set, a
    /// request for the current type, or one made while a refresh holds _isSwitching, is dropped.
    /// Search uses the forced form so that a new key refreshes under an unchanged All filter.
    /// </summary>
    public async Task OnClickItemProcessFilterButton(EItemResultType resultType, bool isForceClick = false)
    {
        PrefabSingleton<UIItemProcessTypeMenuPanel>.Instance.Close();
        if (!isForceClick)
        {
            // 相同的按钮点击后不刷新
            if (_curProcessType == resultType || _isSwitching)
            {
                return;
            }
        }

        // _isSwitching is set before the refresh and cleared at FreshView's end, either by
        // FreshShemeView or by the empty branch.
        _isSwitching = true;
        _curProcessType = resultType;

        switch (_curProcessType)
        {
            case EItemResultType.All:
                Text_TypeKeyWords.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("全部");
                break;
            case EItemResultType.Weapon:
                Text_TypeKeyWords.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("武器");
                break;
            case EItemResultType.Equipe:
                Text_TypeKeyWords.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备");
                break;
            case EItemResultType.Drug:
                Text_TypeKeyWords.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("药品");
                break;
            case EItemResultType.Magic:
                Text_TypeKeyWords.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("法术");
                break;
            case EItemResultType.Other:
                Text_TypeKeyWords.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("其它");
                break;
        }

        await FreshView(true);
    }

    /// <summary>
    /// Each frame, the process button is enabled, its text drawn at full alpha and its input hint
    /// shown only when a target exists and the shown scheme is makeable. Otherwise the text is
    /// drawn at half alpha. The target header is hidden while the filter is None.
    /// </summary>
    private void Update()
    {
        if (!IsOpen)
        {
            return;
        }

        var color = Text_Process.color;
        if (CurrentTarget != null && IsSelectProcessValid)
        {
            Button_Process.interactable = true;
            Text_Process.color = new Color(color.r, color.g, color.b, 1);
            Trans_ConfirmInput.gameObject.SetActive(true);
        }
        else
        {
            Button_Process.interactable = false;
            Text_Process.color = new Color(color.r, color.g, color.b, 0.5f);
            Trans_ConfirmInput.gameObject.SetActive(false);
        }

        Trans_Target.gameObject.SetActive(_curProcessType != EItemResultType.None);
    }


    /// <summary>
    /// Marks each scheme makeable when the hero has at least OriginCount parts, enough of every
    /// extra attribute and enough of every costed item. The recipe is marked makeable when any
    /// scheme is, so a recipe with no schemes is never makeable. For example, OriginCount 2 with 1
    /// part fails even if every other cost is met. Makeable recipes then get CountCanBeProcess
    /// computed, and the others get 0.
    /// </summary>
    public void CheckDataValidity(ItemProcessData processData)
    {
        // 遍历当前可执行的选项
        var anySchemeCanProcess = false;
        for (int j = 0; j < processData.ItemProcessSchemes.Count; j++)
        {
            var scheme = processData.ItemProcessSchemes[j];


            bool partFlag;
            bool limitFlag = true;
            bool extraAttrFlag = true;
            bool itemCostFlag = true;

            // Check Origin -- Always Default 1
            if (scheme.OriginCount > 0)
            {
                int localParts = BattleHelper.SceneHeroInfo.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
                int limit = scheme.OriginCount;
                partFlag = localParts >= limit;
            }
            else
            {
                partFlag = true;
            }

            // Check extra attr enough
            for (int i = 0; i < scheme.ExtraAttrCosts.Count; i++)
            {
                //BaseAttrValue开头的attr角色用硬编码获取
                if (BattleHelper.SceneHeroData.GetRoleExtraAttrValue(scheme.ExtraAttrCosts[i].ExtraAttr) <
                    scheme.ExtraAttrCosts[i].Count)
                {
                    extraAttrFlag = false;
                }
            }

            // Check item count
            if (scheme.ItemCosta.Count > 0)
            {
                for (int i = 0; i < scheme.ItemCosta.Count; i++)
                {
                    // Equivalent to owned < required, so owning exactly the required count passes.
                    if (BattleHelper.SceneHeroInfo.GetItemNumber(scheme.ItemCosta[i].ItemId) -
                        scheme.ItemCosta[i].Count < 0)
                    {
                        itemCostFlag = false;
                    }
                }
            }

            // Cal this scheme Can Be Process
            scheme.IsSchemeCanProcess = partFlag && extraAttrFlag && itemCostFlag;

            // Check this Item Can Be Process
            if (scheme.IsSchemeCanProcess)
            {
                anySchemeCanProcess = true;
            }
        }

        // Root Can Be Process
        processData.IsItemCanProcess = anySchemeCanProcess;

        if (processData.IsItemCanProcess)
        {
            CountCanBeProcess(processData);
        }
        else
        {
            processData.CountCanBeProcess = 0;
        }
    }

    /// <summary>
    /// Computes how many times the recipe could be crafted, as the best result over its makeable
    /// schemes. For each scheme, parts, attributes and items each give floor(owned / required),
    /// taking the minimum across attributes and across items. A category with no cost gives -1 and
    /// is ignored.
    /// </summary>
    public void CountCanBeProcess(ItemProcessData processData)
    {
        processData.CountCanBeProcess = 0;
        for (int j = 0; j < processData.ItemProcessSchemes.Count; j++)
        {
            var scheme = processData.ItemProcessSchemes[j];

            if (scheme.IsSchemeCanProcess)
            {
                int partsCanBeProcessNum = 0;
                int extraAttrCountCanBeProcessNum;
                int itemCostCountCanBeProcessNum;
                // Check Origin -- Always Default 1
                if (scheme.OriginCount > 0)
                {
                    int localParts = BattleHelper.SceneHeroInfo.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
                    int limit = scheme.OriginCount;
                    partsCanBeProcessNum = Mathf.FloorToInt(localParts / (float)limit);
                }
                else
                {
                    partsCanBeProcessNum = -1;
                }

                // Check extra attr enough
                extraAttrCountCanBeProcessNum = 0;
                if (scheme.ExtraAttrCosts.Count > 0)
                {
                    for (int i = 0; i < scheme.ExtraAttrCosts.Count; i++)
                    {
                        int num =
                            Mathf.FloorToInt(
                                BattleHelper.SceneHeroData.GetRoleExtraAttrValue(scheme.ExtraAttrCosts[i]
                                    .ExtraAttr) /
                                (float)scheme.ExtraAttrCosts[i].Count);
                        if (i == 0)
                        {
                            extraAttrCountCanBeProcessNum = num;
                        }
                        else
                        {
                            if (num < extraAttrCountCanBeProcessNum)
                            {
                                extraAttrCountCanBeProcessNum = num;
                            }
                        }
                    }
                }
                else
                {
                    extraAttrCountCanBeProcessNum = -1;
                }

                // Check item count
                itemCostCountCanBeProcessNum = 0;
                if (scheme.ItemCosta.Count > 0)
                {
                    for (int i = 0; i < scheme.ItemCosta.Count; i++)
                    {
                        int num =
                            Mathf.FloorToInt(
                                BattleHelper.SceneHeroInfo.GetItemNumber(scheme.ItemCosta[i].ItemId) /
                                (float)scheme.ItemCosta[i].Count);
                        if (i == 0)
                        {
                            itemCostCountCanBeProcessNum = num;
                        }
                        else
                        {
                            if (num < itemCostCountCanBeProcessNum)
                            {
                                itemCostCountCanBeProcessNum = num;
                            }
                        }
                    }
                }
                else
                {
                    itemCostCountCanBeProcessNum = -1;
                }

                List<int> nums = new List<int>
                {
                    partsCanBeProcessNum,
                    extraAttrCountCanBeProcessNum,
                    itemCostCountCanBeProcessNum
                };
                // Example: 7 parts at 2 each gives 3, attributes 10/4 and 9/3 give min(2, 3) = 2,
                // and no item cost gives -1. Sorted, that is (-1, 2, 3), and the first
                // non-negative value is 2. If all three are -1, FirstOrDefault returns 0.
                nums.Sort();
                var currentNum = nums.FirstOrDefault(num => num >= 0);
                // Only a larger count replaces the stored one, so the recipe reports its best
                // scheme.
                if (currentNum > processData.CountCanBeProcess)
                {
                    processData.CountCanBeProcess = currentNum;
                }
            }
        }
    }

    /// <summary>
    /// Turns on the frame of the given element and turns it off on every other list element.
    /// </summary>
    public void ActiveElementFrame(UIItemProcessElement3 element)
    {
        for (int i = 0; i < _cacheList.Count; i++)
        {
            _cacheList[i].ActiveFrame(_cacheList[i] == element);
        }
    }

    /// <summary>
    /// Ignored while a craft is running, so the target cannot change under OnClickProcess.
    /// Otherwise it shows the tip, frames the element, sets CurrentTarget, toggles each element's
    /// selected and unselected marks by Id, and rebuilds the right side.
    /// </summary>
    public void OnSelectListElement(UIItemProcessElement3 element)
    {
        if (_isProcessClicked)
        {
            return;
        }

        OnPointerEneterListElement(element);
        CurrentTarget = element.Data;
        ActiveElementFrame(element);

        for (int i = 0; i < _cacheList.Count; i++)
        {
            _cacheList[i].Trans_Selected.gameObject.SetActive(CurrentTarget.Id == _cacheList[i].Data.Id);
            _cacheList[i].Trans_UnSelected.gameObject.SetActive(CurrentTarget.Id != _cacheList[i].Data.Id);
        }

        // 加载相应方案
        FreshShemeView();
    }

    /// <summary>
    /// Closes any open tip before opening the one for this element, then frames only this element.
    /// </summary>
    public void OnPointerEneterListElement(UIItemProcessElement3 element)
    {
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }

        if (element.Data != null)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.ItemData,
                PrefabSingleton<UIItemProcessPanel3>.Instance.Trans_DetailPos.transform.position,
                new Vector3(0, 0, 0), ETipAlignmentType.LeftCenter);
        }

        ActiveElementFrame(element);
    }

    /// <summary>
    /// Closes the tip, unframes the element, hides its Image_New mark and removes its ItemData Id
    /// from the scene hero's ProcessDataIds. FreshView passes this method to each element in two
    /// callback positions.
    /// </summary>
    public void OnPointerExitListElement(UIItemProcessElement3 element)
    {
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }

        element.ActiveFrame(false);
        element.Image_New.gameObject.SetActive(false);
        BattleHelper.SceneHeroData.ProcessDataIds.Remove(element.ItemData.Id);
    }

    public void OnClickListElement(UIItemProcessElement3 element)
    {
        OnSelectListElement(element);
    }

    /// <summary>
    /// 打开菜单
    /// </summary>
    public void OpenMenuPanel()
    {
        // Toggles the module menu, so a second press closes it. It requires Open to have finished
        // and UIRoot to allow key-opened panels.
        if (!_isOpenningFinish)
        {
            return;
        }

        if (!PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel)
        {
            return;
        }

        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
            return;
        }
        else
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo,
                UIModuleMenuPanel.EInfoPanelType.ItemMachining);
        }
    }

    /// <summary>
    /// Cycles the filter backwards through the enum values 1 to 6 by integer value, wrapping from 1
    /// to 6. The call is not awaited, and _isSwitching blocks further switches until the refresh
    /// ends.
    /// </summary>
    public void SwitchToPreviousType()
    {
        if (!_isOpenningFinish)
        {
            return;
        }

        if (_isSwitching)
        {
            return;
        }

        int curIndex = (int)_curProcessType;
        curIndex--;
        if (curIndex < 1)
        {
            curIndex = 6;
        }

        var type = (EItemResultType)curIndex;
        OnClickItemProcessFilterButton(type);
    }

    /// <summary>
    /// Cycles forwards through the same range, wrapping from 6 to 1, and is guarded in the same
    /// way.
    /// </summary>
    public void SwitchToNextType()
    {
        if (!_isOpenningFinish)
        {
            return;
        }

        if (_isSwitching)
        {
            return;
        }

        int curIndex = (int)_curProcessType;
        curIndex++;
        if (curIndex > 6)
        {
            curIndex = 1;
        }

        var type = (EItemResultType)curIndex;
        OnClickItemProcessFilterButton(type);
    }

    /// <summary>
    /// Rebuilds the six type entries each time and opens them under the type label. Each entry
    /// applies its type without forcing, so choosing the current type does nothing.
    /// </summary>
    public void InitTypeMenu()
    {
        if (!_isOpenningFinish)
        {
            return;
        }

        if (_isSwitching)
        {
            return;
        }

        PrefabSingleton<UIItemProcessTypeMenuPanel>.Instance.Close();

        List<SubMenuSelectionViewData> names = new List<SubMenuSelectionViewData>();
        SubMenuSelectionViewData SubMenuSelectionViewDataTemp = new SubMenuSelectionViewData
        {
            ButtonLocKey = "全部",
            Callback = () =>
            {
                OnClickItemProcessFilterButton(EItemResultType.All);
            }
        };
        names.Add(SubMenuSelectionViewDataTemp);
        SubMenuSelectionViewData SubMenuSelectionViewDataTemp2 = new SubMenuSelectionViewData
        {
            ButtonLocKey = "武器",
            Callback = () =>
            {
                OnClickItemProcessFilterButton(EItemResultType.Weapon);
            }
        };
        names.Add(SubMenuSelectionViewDataTemp2);
        SubMenuSelectionViewData SubMenuSelectionViewDataTemp3 = new SubMenuSelectionViewData
        {
            ButtonLocKey = "装备",
            Callback = () =>
            {
                OnClickItemProcessFilterButton(EItemResultType.Equipe);
            }
        };
        names.Add(SubMenuSelectionViewDataTemp3);
        SubMenuSelectionViewData SubMenuSelectionViewDataTemp4 = new SubMenuSelectionViewData
        {
            ButtonLocKey = "药品",
            Callback = () =>
            {
                OnClickItemProcessFilterButton(EItemResultType.Drug);
            }
        };
        names.Add(SubMenuSelectionViewDataTemp4);
        SubMenuSelectionViewData SubMenuSelectionViewDataTemp5 = new SubMenuSelectionViewData
        {
            ButtonLocKey = "魔法",
            Callback = () =>
            {
                OnClickItemProcessFilterButton(EItemResultType.Magic);
            }
        };
        names.Add(SubMenuSelectionViewDataTemp5);
        SubMenuSelectionViewData SubMenuSelectionViewDataTemp6 = new SubMenuSelectionViewData
        {
            ButtonLocKey = "其它",
            Callback = () =>
            {
                OnClickItemProcessFilterButton(EItemResultType.Other);
            }
        };
        names.Add(SubMenuSelectionViewDataTemp6);
        // The menu keeps the label's x and z and moves by TabYaxisOffset on y.
        PrefabSingleton<UIItemProcessTypeMenuPanel>.Instance.Open(names,
            new Vector3(
                Image_TypeKeyWordsBG.gameObject.transform.position.x,
                Image_TypeKeyWordsBG.gameObject.transform.position.y + TabYaxisOffset,
                Image_TypeKeyWordsBG.gameObject.transform.position.z),
            ETipAlignmentType.Center);
    }

    /// <summary>
    /// The tip is active exactly when the stored key is empty, so an empty search with no key set
    /// is dropped, while an empty search with a key set clears it. The forced All filter then
    /// rebuilds using the key.
    /// </summary>
    public async void SearchForTargetItem(string s)
    {
        if (Trans_SearchKeyWordsTip.gameObject.activeInHierarchy && string.IsNullOrEmpty(s))
        {
            return;
        }

        BindStringOfSearchKeyWords(s);
        OnClickItemProcessFilterButton(EItemResultType.All, true);
    }

    /// <summary>
    /// Keeps the placeholder tip, the stored key and the displayed text in step: the tip shows only
    /// while the key is empty.
    /// </summary>
    public void BindStringOfSearchKeyWords(string s)
    {
        Trans_SearchKeyWordsTip.gameObject.SetActive(string.IsNullOrEmpty(s));
        _curSearchKey = s;
        Text_SearchKeyWords.text = _curSearchKey;
    }

    /// <summary>
    /// Opens the text input with the current key prefilled and SearchForTargetItem as the callback.
    /// </summary>
    public async void OnSearchButtonClick()
    {
        if (!_isOpenningFinish)
        {
            return;
        }
        await PrefabSingleton<UIInputNumPanel>.Instance.Open("加工搜索内容提示", Text_SearchKeyWords.text, SearchForTargetItem,
            false, true);
    }

    // 控制搜索框状态效果
    public void ActiveSearchButtonFrame(bool isActive)
    {
        Image_SearchButton_Frame.gameObject.SetActive(isActive);
    }

    // 控制类型搜索框状态效果
    public void ActiveTypeKeyWordsFrame(bool isActive)
    {
        Image_TypeKeyWords_Frame.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Resolves every scene reference from fixed child paths before base.Awake runs. A renamed or
    /// moved child makes Find return null, and the GetComponent call on it then throws.
    /// </summary>
    protected override void Awake()
    {
        Pool_ShemePool = ((Component)this).gameObject.transform.Find("Pool_ShemePool").GetComponent<FastPrefabPool>();
        Pool_TargetItemPool = ((Component)this).gameObject.transform.Find("Pool_TargetItemPool").GetComponent<FastPrefabPool>();
        Pool_TargetItemIconPool = ((Component)this).gameObject.transform.Find("Pool_TargetItemIconPool").GetComponent<FastPrefabPool>();
        Image_Transparent = ((Component)this).gameObject.transform.Find("Image_Transparent").GetComponent<Image>();
        Anim_Content = ((Component)this).gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_ProcessContent = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent").GetComponent<Transform>();
        Trans_ProcessBgContent = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent").GetComponent<Transform>();
        Trans_ProcessBg_01 = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent/Trans_ProcessBg_01").GetComponent<Transform>();
        Trans_ProcessBg_02 = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent/Trans_ProcessBg_02").GetComponent<Transform>();
        Trans_ProcessBg_03 = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent/Trans_ProcessBg_03").GetComponent<Transform>();
        Trans_ProcessBg_05 = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent/Trans_ProcessBg_05").GetComponent<Transform>();
        Trans_ProcessBg_07 = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent/Trans_ProcessBg_07").GetComponent<Transform>();
        Trans_ProcessBg_06 = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent/Trans_ProcessBg_06").GetComponent<Transform>();
        Trans_ProcessBg_04 = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_ProcessContent/Trans_ProcessBgContent/Trans_ProcessBg_04").GetComponent<Transform>();
        Trans_DetailPos = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_DetailPos").GetComponent<Transform>();
        Trans_Bg = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg").GetComponent<Transform>();
        Trans_DataContent = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent").GetComponent<Transform>();
        Trans_StaticRes = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes").GetComponent<Transform>();
        Trans_Filter = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_Filter").GetComponent<Transform>();
        Image_SearchButton = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_Filter/Image_SearchButton").GetComponent<Image>();
        Image_SearchButton_Frame = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_Filter/Image_SearchButton/Image_SearchButton_Frame").GetComponent<Image>();
        Image_SearchKeyWordsBG = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_Filter/Image_SearchKeyWordsBG").GetComponent<Image>();
        Text_SearchKeyWords = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_Filter/Image_SearchKeyWordsBG/Text_SearchKeyWords").GetComponent<Text>();
        Trans_SearchKeyWordsTip = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_Filter/Image_SearchKeyWordsBG/Trans_SearchKeyWordsTip").GetComponent<Transform>();
        Button_Search = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_Filter/Button_Search").GetComponent<Button>();
        Trans_FilterTitle = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_FilterTitle").GetComponent<Transform>();
        Image_TypeKeyWordsBG = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_FilterTitle/Image_TypeKeyWordsBG").GetComponent<Image>();
        Text_TypeKeyWords = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_FilterTitle/Image_TypeKeyWordsBG/Text_TypeKeyWords").GetComponent<Text>();
        Image_TypeArrow = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_FilterTitle/Image_TypeKeyWordsBG/Image_TypeArrow").GetComponent<Image>();
        Button_TypeKeyWords = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_FilterTitle/Image_TypeKeyWordsBG/Button_TypeKeyWords").GetComponent<Button>();
        Image_TypeKeyWords_Frame = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_FilterTitle/Image_TypeKeyWordsBG/Button_TypeKeyWords/Image_TypeKeyWords_Frame").GetComponent<Image>();
        Trans_HandlerKeySwtich = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_StaticRes/Trans_FilterTitle/Trans_HandlerKeySwtich").GetComponent<Transform>();
        Trans_DynamicRes = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes").GetComponent<Transform>();
        Trans_Right = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right").GetComponent<Transform>();
        Trans_Target = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_Target").GetComponent<Transform>();
        Text_TargetName = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_Target/Text_TargetName").GetComponent<Text>();
        Image_TargetImage = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_Target/Image_TargetImage").GetComponent<Image>();
        Text_TargetDes = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_Target/Text_TargetDes").GetComponent<Text>();
        Trans_ElementScheme = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ElementScheme").GetComponent<Transform>();
        Trans_LR2ndArrow = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ElementScheme/Trans_LR2ndArrow").GetComponent<Transform>();
        Image_ShemeLeftArrow = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ElementScheme/Trans_LR2ndArrow/Image_ShemeLeftArrow").GetComponent<Image>();
        Image_ShemeRightArrow = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ElementScheme/Trans_LR2ndArrow/Image_ShemeRightArrow").GetComponent<Image>();
        Trans_ConfirmButton = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ConfirmButton").GetComponent<Transform>();
        Trans_ConfirmInput = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ConfirmButton/Trans_ConfirmInput").GetComponent<Transform>();
        Button_Process = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ConfirmButton/Button_Process").GetComponent<Button>();
        Text_Process = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Trans_ConfirmButton/Button_Process/Text_Process").GetComponent<Text>();
        Text_SchemeTitle = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Right/Text_SchemeTitle").GetComponent<Text>();
        Trans_Left = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Left").GetComponent<Transform>();
        Trans_ElementScrollView = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Left/Trans_ElementScrollView").GetComponent<Transform>();
        Image_UpArrow = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Left/Image_UpArrow").GetComponent<Image>();
        Image_DownArrow = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_DynamicRes/Trans_Left/Image_DownArrow").GetComponent<Image>();
        Trans_Empty = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_Empty").GetComponent<Transform>();
        Trans_ProcessBg_empty = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_Empty/Trans_ProcessBg_empty").GetComponent<Transform>();
        Image_EmptyMark = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_Empty/Image_EmptyMark").GetComponent<Image>();
        Text_Empty = ((Component)this).gameObject.transform.Find("Anim_Content/Trans_Bg/Trans_DataContent/Trans_Empty/Text_Empty").GetComponent<Text>();
        Button_Close = ((Component)this).gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu = ((Component)this).gameObject.transform.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        Image_BG = ((Component)this).gameObject.transform.Find("Image_BG").GetComponent<Image>();
        Image_BG_02 = ((Component)this).gameObject.transform.Find("Image_BG_02").GetComponent<Image>();


        base.Awake();
    }

    /// <summary>
    /// Ids of every recipe listed by the last refresh with the All filter and no search key,
    /// makeable or not. It is cleared on Close and read by _OnClickItemElement.
    /// </summary>
    private List<int> _allItemCanProcess = new List<int>();
}
