/*
 * Runs the end-of-module settlement screen. Open moves the hero into a dedicated settlement room,
 * hides every other room, resets the panel and, after a fixed wait, calls Fresh. Fresh plays the
 * ending's description lines one click at a time, then either starts the tally (BeginCalculate,
 * ClearModule, FreshDetailedInformation) or only shows buttons, depending on the clear mode and on
 * whether an editor project is present. The tally fills pooled rows group by group, waits for each
 * group's row animations to report back through the tally callbacks, animates the point counter
 * and builds the ending records that the buttons later store or hand to the hub. ClickScreen sets
 * the shared flags that the polling loops wait on, and Close recycles the rows and resets the
 * per-run state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MOD;
using System.Threading.Tasks;
using DG.Tweening;
using GamePlayEvent;
using GamePlayEvent.Transfer;

/// <summary>
/// The singleton panel is built from the prefab at this resource path, with asynchronous loading
/// turned off by the second attribute.
/// </summary>
[ResourceConfig("UI/Prefabs/UIModuleClearPanel/UIModuleClearPanel")]
[AsyncLoadEnable(false)]
public class UIModuleClearPanel : PrefabSingleton<UIModuleClearPanel>
{
    /// <summary>
    /// Set true by Open and false by Close; Fresh checks it after its awaited steps so a panel
    /// closed in the meantime shows no buttons.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Multiplier applied once to the final point total in FreshDetailedInformation. Open resets it
    /// to 1; at 0.5, a total of 45 becomes 22 because the int cast truncates.
    /// </summary>
    public float SpacePointRatio;
    /// <summary>
    /// Raised by ClickScreen and cleared by PrintDesc before each wait, so every click releases
    /// exactly one waiting step of the description.
    /// </summary>
    public bool IsCheckClickScreen;
    /// <summary>
    /// When true, the next FreshDetailedInformation adds every known achievement id to the clear
    /// data; it is reset to false right after, so it affects one run only.
    /// </summary>
    public bool IsDebug;
    /// <summary>
    /// Pools the rows are taken from; each row list below is recycled back into its matching pool
    /// by _ClearElement or _ClearDesText.
    /// </summary>
    public FastPrefabPool Pool_Mythology;
    public FastPrefabPool Pool_Highlight;
    public FastPrefabPool Pool_Experiences;
    public FastPrefabPool Pool_Item;
    public FastPrefabPool Pool_Trait;
    public FastPrefabPool Pool_AdvancedCareer;
    public FastPrefabPool Pool_DescElement;
    //动画
    public Animator Anim_Content;
    //动画对象 1#
    public Transform Trans_NavArea;
    public Text Text_ModuleName;
    //动画对象 2#
    public Transform Trans_Des;
    public Text Text_EndingName;
    public ScrollRect ScrollView_Des;
    public Transform Trans_Tip;
    public Image Image_Space;
    public Image Image_Key;
    public Text Text_tip;
    //动画对象 3#
    public Transform Trans_Clear;
    public Transform Trans_VortexMask;
    public Transform Trans_VortexList;
    public Image Image_FakeVortex;
    public Transform Trans_VortexFrame;
    public Image Image_VortexFrame_1;
    public Transform Trans_shines;
    public Transform Trans_shineMask;
    /// <summary>
    /// Open plays its reset state and FreshDetailedInformation plays the point animation once every
    /// group has been tallied.
    /// </summary>
    public Animator Anim_SpacePoint;
    /// <summary>
    /// Point counter written step by step by _addPoint; Open resets it to "0".
    /// </summary>
    public Text Text_SpacePoint;
    public ScrollRect ScrollView_Clear;
    public Transform Trans_Mythical;
    public Transform Trans_HighLight;
    public Transform Trans_Experience;
    public Transform Trans_Traits;
    public Transform Trans_AdvancedCareer;
    public Transform Trans_ItemClear;
    public Transform Trans_Left;
    /// <summary>
    /// Its interactable state doubles as a "recorded already" marker: FreshDetailedInformation and
    /// AddEnding turn it off after storing, and AddEnding returns early while it is off.
    /// </summary>
    public LimitedButton LimitedButton_SaveEnding;
    public Text Text_SaveEnding;
    public Transform Trans_SelectSaveEnding;
    public Text Text_SaveEndingSelect;
    public LimitedButton LimitedButton_CheckEnding;
    public Text Text_CheckEnding;
    public Transform Trans_SelectCheckEnding;
    public Text Text_CheckEndingSelect;
    public Transform Trans_Button;
    public LimitedButton LimitedButton_Load;
    public Transform Trans_SelectLoad;
    public LimitedButton LimitedButton_Again;
    public Transform Trans_SelectAgain;
    public LimitedButton LimitedButton_Clear;
    public Transform Trans_SelectClear;
    public LimitedButton LimitedButton_Back;
    public Transform Trans_SelectBack;
    /// <summary>
    /// Resolves every reference by its path under this transform before base.Awake runs. A renamed
    /// or moved child makes transform.Find return null, and the chained GetComponent call then
    /// throws a NullReferenceException.
    /// </summary>
    protected override void Awake()
    {
        Pool_Mythology = transform.Find("Pool_Mythology").GetComponent<FastPrefabPool>();
        Pool_Highlight = transform.Find("Pool_Highlight").GetComponent<FastPrefabPool>();
        Pool_Experiences = transform.Find("Pool_Experiences").GetComponent<FastPrefabPool>();
        Pool_Item = transform.Find("Pool_Item").GetComponent<FastPrefabPool>();
        Pool_Trait = transform.Find("Pool_Trait").GetComponent<FastPrefabPool>();
        Pool_AdvancedCareer = transform.Find("Pool_AdvancedCareer").GetComponent<FastPrefabPool>();
        Pool_DescElement = transform.Find("Pool_DescElement").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_NavArea = transform.Find("Anim_Content/Trans_NavArea").GetComponent<Transform>();
        Text_ModuleName = transform.Find("Anim_Content/Title/Title/Text_ModuleName").GetComponent<Text>();
        Trans_Des = transform.Find("Anim_Content/Trans_Des").GetComponent<Transform>();
        Text_EndingName = transform.Find("Anim_Content/Trans_Des/Right/Text_EndingName").GetComponent<Text>();
        ScrollView_Des = transform.Find("Anim_Content/Trans_Des/Right/ScrollView_Des").GetComponent<ScrollRect>();
        Trans_Tip = transform.Find("Anim_Content/Trans_Des/Right/bottom/Trans_Tip").GetComponent<Transform>();
        Image_Space = transform.Find("Anim_Content/Trans_Des/Right/bottom/Trans_Tip/Image_Space").GetComponent<Image>();
        Image_Key = transform.Find("Anim_Content/Trans_Des/Right/bottom/Trans_Tip/Image_Key").GetComponent<Image>();
        Text_tip = transform.Find("Anim_Content/Trans_Des/Right/bottom/Trans_Tip/Text_tip").GetComponent<Text>();
        Trans_Clear = transform.Find("Anim_Content/Trans_Clear").GetComponent<Transform>();
        Trans_VortexMask = transform.Find("Anim_Content/Trans_Clear/Right/SpacePoint/Trans_VortexMask").GetComponent<Transform>();
        Trans_VortexList = transform.Find("Anim_Content/Trans_Clear/Right/SpacePoint/Trans_VortexMask/Trans_VortexList").GetComponent<Transform>();
        Image_FakeVortex = transform.Find("Anim_Content/Trans_Clear/Right/SpacePoint/Image_FakeVortex").GetComponent<Image>();
        Trans_VortexFrame = transform.Find("Anim_Content/Trans_Clear/Right/SpacePoint/Trans_VortexFrame").GetComponent<Transform>();
        Image_VortexFrame_1 = transform.Find("Anim_Content/Trans_Clear/Right/SpacePoint/Trans_VortexFrame/Image_VortexFrame_1").GetComponent<Image>();
        Trans_shines = transform.Find("Anim_Content/Trans_Clear/Right/SpacePoint/Trans_shines").GetComponent<Transform>();
        Trans_shineMask = transform.Find("Anim_Content/Trans_Clear/Right/SpacePoint/Trans_shines/Trans_shineMask").GetComponent<Transform>();
        Anim_SpacePoint = transform.Find("Anim_Content/Trans_Clear/Right/Anim_SpacePoint").GetComponent<Animator>();
        Text_SpacePoint = transform.Find("Anim_Content/Trans_Clear/Right/Anim_SpacePoint/Text_SpacePoint").GetComponent<Text>();
        ScrollView_Clear = transform.Find("Anim_Content/Trans_Clear/Right/ScrollView_Clear").GetComponent<ScrollRect>();
        Trans_Mythical = transform.Find("Anim_Content/Trans_Clear/Right/ScrollView_Clear/Viewport/Content/Trans_Mythical").GetComponent<Transform>();
        Trans_HighLight = transform.Find("Anim_Content/Trans_Clear/Right/ScrollView_Clear/Viewport/Content/Trans_HighLight").GetComponent<Transform>();
        Trans_Experience = transform.Find("Anim_Content/Trans_Clear/Right/ScrollView_Clear/Viewport/Content/Trans_Experience").GetComponent<Transform>();
        Trans_Traits = transform.Find("Anim_Content/Trans_Clear/Right/ScrollView_Clear/Viewport/Content/Trans_Traits").GetComponent<Transform>();
        Trans_AdvancedCareer = transform.Find("Anim_Content/Trans_Clear/Right/ScrollView_Clear/Viewport/Content/Trans_AdvancedCareer").GetComponent<Transform>();
        Trans_ItemClear = transform.Find("Anim_Content/Trans_Clear/Right/ScrollView_Clear/Viewport/Content/Trans_ItemClear").GetComponent<Transform>();
        Trans_Left = transform.Find("Anim_Content/Trans_Clear/Trans_Left").GetComponent<Transform>();
        LimitedButton_SaveEnding = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_SaveEnding").GetComponent<LimitedButton>();
        Text_SaveEnding = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_SaveEnding/Text_SaveEnding").GetComponent<Text>();
        Trans_SelectSaveEnding = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_SaveEnding/Trans_SelectSaveEnding").GetComponent<Transform>();
        Text_SaveEndingSelect = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_SaveEnding/Trans_SelectSaveEnding/Text_SaveEndingSelect").GetComponent<Text>();
        LimitedButton_CheckEnding = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_CheckEnding").GetComponent<LimitedButton>();
        Text_CheckEnding = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_CheckEnding/Text_CheckEnding").GetComponent<Text>();
        Trans_SelectCheckEnding = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_CheckEnding/Trans_SelectCheckEnding").GetComponent<Transform>();
        Text_CheckEndingSelect = transform.Find("Anim_Content/Trans_Clear/Trans_Left/Buttom/Buttons/LimitedButton_CheckEnding/Trans_SelectCheckEnding/Text_CheckEndingSelect").GetComponent<Text>();
        Trans_Button = transform.Find("Anim_Content/Trans_Button").GetComponent<Transform>();
        LimitedButton_Load = transform.Find("Anim_Content/Trans_Button/LimitedButton_Load").GetComponent<LimitedButton>();
        Trans_SelectLoad = transform.Find("Anim_Content/Trans_Button/LimitedButton_Load/Trans_SelectLoad").GetComponent<Transform>();
        LimitedButton_Again = transform.Find("Anim_Content/Trans_Button/LimitedButton_Again").GetComponent<LimitedButton>();
        Trans_SelectAgain = transform.Find("Anim_Content/Trans_Button/LimitedButton_Again/Trans_SelectAgain").GetComponent<Transform>();
        LimitedButton_Clear = transform.Find("Anim_Content/Trans_Button/LimitedButton_Clear").GetComponent<LimitedButton>();
        Trans_SelectClear = transform.Find("Anim_Content/Trans_Button/LimitedButton_Clear/Trans_SelectClear").GetComponent<Transform>();
        LimitedButton_Back = transform.Find("Anim_Content/Trans_Button/LimitedButton_Back").GetComponent<LimitedButton>();
        Trans_SelectBack = transform.Find("Anim_Content/Trans_Button/LimitedButton_Back/Trans_SelectBack").GetComponent<Transform>();
        base.Awake();
    }
    /// <summary>
    /// Wires the buttons, each playing the normal button sound first. RemoveAllListeners comes
    /// before every AddListener so a repeated Initialize does not stack duplicate handlers. It also
    /// registers ClickScreen for touch-up events, which Uninitialize removes.
    /// </summary>
    protected override void Initialize()
    {
        LimitedButton_Clear.onClick.RemoveAllListeners();
        LimitedButton_Clear.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // With an editor project loaded, Clear returns to the editor instead of running the
            // hub return.
            if (CreatorProjectManager.HasInstance)
            {
                GameHelper.BackToEditor();
            }
            else
            {
                // A plain return to the hub with no restart, so the loading panel is closed early
                // and role selection is not reopened.
                BackToHall(false);
            }
        });
        LimitedButton_Again.onClick.RemoveAllListeners();
        LimitedButton_Again.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // Restart path: BackToHall restores the module key and opens role selection
            // afterwards.
            BackToHall(true);
        });
        LimitedButton_Load.onClick.RemoveAllListeners();
        LimitedButton_Load.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Load();
        });
        // A touch-up anywhere calls ClickScreen, which both advances the description and makes a
        // running counter jump to its end value.
        InputListenerManager.RegisterTouchUpEvent(ClickScreen);
        // The tip stays hidden until PrintDesc has shown every line.
        Trans_Tip.gameObject.SetActive(false);
        LimitedButton_CheckEnding.onClick.RemoveAllListeners();
        LimitedButton_CheckEnding.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OpenEndingPanel();
        });
        LimitedButton_SaveEnding.onClick.RemoveAllListeners();
        LimitedButton_SaveEnding.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            AddEnding();
        });
        LimitedButton_Back.onClick.RemoveAllListeners();
        LimitedButton_Back.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Back();
        });
    }
    protected override void Uninitialize()
    {
        // Pairs with the registration in Initialize so the handler does not outlive the panel's
        // initialised state.
        InputListenerManager.UnRegisterTouchUpEvent(ClickScreen);
    }
    /// <summary>
    /// Non-mythical items gathered by SetValue for the item tally; SetValue appends to it and Close
    /// empties it.
    /// </summary>
    private List<MOD_Dynamic_Item> _itemList = new();
    /// <summary>
    /// Description Text rows allocated by PrintDesc and returned to Pool_DescElement by
    /// _ClearDesText.
    /// </summary>
    private List<Text> _textList = new();
    /// <summary>
    /// Chosen in Open; decides whether Fresh starts the tally and which buttons ClearModule shows.
    /// </summary>
    EModuleClearMode _clearMode = EModuleClearMode.Normal;
    
    /// <summary>
    /// Keyboard route to ClickScreen. Unlike the touch-up route, it only works while the
    /// description section is visible, so a key press during the tally sets no flags.
    /// </summary>
    public void OnKeyDown()
    {
        if (!Trans_Des.gameObject.activeSelf)
        {
            return;
        }
        this.ClickScreen();
    }
    /// <summary>
    /// Runs the steps in order: hides the AVG presenter when that mode is on, clears old text,
    /// closes all other UI, collects items, fills the cover, moves the hero into the settlement
    /// room, resets the panel, waits 2.5 seconds, then awaits Fresh. Being async void, callers
    /// can't await it or see its exceptions.
    /// </summary>
    public async void Open(string endingKey, LocalizationKeyData name, EModuleClearMode clearMode = EModuleClearMode.Normal, bool isDeath = false, ClearTextData textData = null, List<BaseOption> opts = null)
    {
        if (AvgPresenterHelper.IsAvgMode)
        {
            await MonoSingleton<AvgPresenter>.Instance.SetActive(false);
        }
        _ActiveTransButton(false);
        this._isDeath = isDeath;
        this.Trans_Left.gameObject.SetActive(false);
        this._ClearDesText();
        // Other UI is closed before this panel registers itself with UIRoot further down.
        UIHelper.CloseAllUI();
        IsOpen = true;
        Text_SpacePoint.text = "0";
        // Gathers the hero's non-mythical items for the item tally; mythical items come from the
        // record manager's clear data instead.
        SetValue(BattleHelper.SceneHeroInfo.AllItem);
        var rooms = BattleHelper.WorldContent.Rooms;
        // The world must contain a room with this key: List.Find returns null otherwise, and the
        // later use of clearRoom.Nodes throws.
        var clearRoom = rooms.Find(o => o.RoomEntity.Config.RoomKey == "模组结算");
        var originPos = BattleHelper.MapHero.transform.position;
        BattleHelper.MapHero.CurrentNestElement = null;
        BattleHelper.WorldContent.CloseVolume();
        var nodes = clearRoom.Nodes;
        // The cover node is optional; when it or the module is missing, the cover step is skipped.
        var coverSprite = nodes.Find(o => o.Data.Key == "模组封面");
        _clearMode = clearMode;
        if (_curModule != null && coverSprite != null)
        {
            Sprite coverSpr = null;
            // The callback stores the loaded sprite, and the assignment below only runs after the
            // awaited load has finished.
            await ResourceLibraryHelper.GetResLoad(_curModule.Config.IntroduceConfig.ModuleCoverReference, (o) =>
            {
                coverSpr = o;
            });
            coverSprite.transform.Find("cover").GetComponent<SpriteRenderer>().sprite = coverSpr;
        }
        // The hero's position from before the move is passed to EnterRoom.
        await BattleHelper.MapHero.EnterRoom(clearRoom, originPos);
        // Once the hero is inside, every room except the settlement room is deactivated.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            if (BattleHelper.WorldContent.Rooms[i] != clearRoom)
            {
                BattleHelper.WorldContent.Rooms[i].SetActive(false);
            }
        }
        UIRoot.Instance.AddOpenPanel(this.gameObject);
        // Resets the ratio and all tally counters, because the wait loops compare these counters
        // against row counts.
        this.SpacePointRatio = 1.0f;
        this._mythicalCount = 0;
        this._desCount = 0;
        this._itemCount = 0;
        this._traitCount = 0;
        // Cleared so the first wait in PrintDesc needs a fresh click rather than one left over
        // from earlier.
        IsCheckClickScreen = false;
        Anim_Content.enabled = true;
        // Returns the counter animation to its start before the new run.
        Anim_SpacePoint.Play("ResetSpacePoint");
        this.LimitedButton_Load.gameObject.SetActive(false);
        this.LimitedButton_Clear.gameObject.SetActive(false);
        this.LimitedButton_Back.gameObject.SetActive(false);
        this.LimitedButton_Again.gameObject.SetActive(false);
        this.Trans_Des.gameObject.SetActive(true);
        this.Trans_Clear.gameObject.SetActive(false);
        this.Trans_Mythical.gameObject.SetActive(false);
        this.Trans_HighLight.gameObject.SetActive(false);
        this.Trans_Experience.gameObject.SetActive(false);
        this.Trans_Traits.gameObject.SetActive(false);
        this.Trans_AdvancedCareer.gameObject.SetActive(false);
        this.Trans_ItemClear.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(true);
        Trans_Tip.gameObject.SetActive(false);
        // The module name is shown. The check-ending button is hidden for prefab modules, and the
        // save-ending button is shown only for a non-prefab module whose hero is alive.
        if (_curModule != null)
        {
            GameHelper.SetLocalization(this.Text_ModuleName, _curModule.Config.IntroduceConfig.Localization_Name);
            LimitedButton_CheckEnding.gameObject.SetActive(!_curModule.IsPrefab);
            LimitedButton_SaveEnding.interactable = true;
            LimitedButton_SaveEnding.gameObject.SetActive(!_curModule.IsPrefab && !BattleHelper.SceneHeroInfo.IsDeath);
        }
        // A fixed 2.5 second pause before the description starts.
        await new WaitForSeconds(2.5f);
        await Fresh(endingKey, name, textData, opts);
    }
    /// <summary>
    /// Resets every per-run field, recycles both the description and tally rows, turns off all
    /// selection highlights, stops plot speed-up and auto-play if the state manager exists, and
    /// unregisters the panel from UIRoot.
    /// </summary>
    public void Close()
    {
        _ClearDesText();
        _ClearElement();
        _endingName = null;
        _endingKey = "";
        _isDeath = false;
        _moduleKey = "";
        _itemList.Clear();
        SetButtonLoadSelect(false);
        SetButtonBackSelect(false);
        SetButtonAgainSelect(false);
        SetButtonSaveEndingSelect(false);
        SetButtonCheckEndingEndingSelect(false);
        _clearTextData = null;
        IsOpen = false;
        this.Anim_Content.gameObject.SetActive(false);
        if (Singleton<GamePlayStateManager>.HasInstance)
        {
            Singleton<GamePlayStateManager>.Instance.SetPlotSpeedUp(false);
            Singleton<GamePlayStateManager>.Instance.SetPlotAutoPlay(false);
        }
        UIRoot.Instance.RemoveClosePanel(gameObject);
    }
    /// <summary>
    /// Each list is returned to the pool it was allocated from, then emptied, so the next tally
    /// starts with no rows.
    /// </summary>
    void _ClearElement()
    {
        MythicalItemList.ForEach(o =>
        {
            Pool_Mythology.Recycle(o.transform);
        });
        MythicalItemList.Clear();
        HighlightList.ForEach(o =>
        {
            Pool_Highlight.Recycle(o.transform);
        });
        HighlightList.Clear();
        ExpList.ForEach(o =>
        {
            Pool_Experiences.Recycle(o.transform);
        });
        ExpList.Clear();
        TraitList.ForEach(o =>
        {
            Pool_Trait.Recycle(o.transform);
        });
        TraitList.Clear();
        AdvancedCareerList.ForEach(o =>
        {
            Pool_AdvancedCareer.Recycle(o.transform);
        });
        AdvancedCareerList.Clear();
        ItemList.ForEach(o =>
        {
            Pool_Item.Recycle(o.transform);
        });
        ItemList.Clear();
    }
    /// <summary>
    /// Sets both shared flags. _isAddOver makes a running _addPoint write its end value and stop,
    /// and IsCheckClickScreen releases the current wait in PrintDesc.
    /// </summary>
    public void ClickScreen()
    {
        _isAddOver = true;
        IsCheckClickScreen = true;
    }
    /// <summary>
    /// Shows a popup and stops when the module has no save data; otherwise it opens the save panel.
    /// </summary>
    public void Load()
    {
        if (!Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData())
        {
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("当前模组无存档", false);
            return;
        }
        PrefabSingleton<UISavePanel>.Instance.Open(false, true);
    }
    /// <summary>
    /// Re-entry is blocked through IsBacking. The player must confirm; only the confirm callback
    /// sets isSave, so cancelling clears the flag and returns. After confirming, it records the
    /// module result, deletes the role save and goes back to the hub. It then fires the first
    /// matching module-clear node event and, on restart, returns the hero to the spawn point and
    /// reopens role selection.
    /// </summary>
    public async void BackToHall(bool isRestar)
    {
        if (IsBacking)
        {
            return;
        }
        IsBacking = true;
        bool isSave = false;
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("保存结局将会清除所有存档,是否继续?", "确认", "取消", () =>
        {
            isSave = true;
        });
        if (!isSave)
        {
            IsBacking = false;
            return;
        }
        var moudleKey = "";
        // The module key is kept for the restart path, because SetModuleKey("") below clears it in
        // the hub.
        if (_curModule != null)
        {
            moudleKey = _curModule.Key;
        }
        // _roleEnding is only set at the very end of FreshDetailedInformation when a module
        // exists, and a dead hero skips FinishModule.
        if (_roleEnding != null && !_isDeath)
        {
            await Singleton<HallWorld>.Instance.FinishModule(_roleEnding, _curModule, _clearMode);
        }
        // These are copied before Close, because Close resets _endingKey, _moduleKey and _isDeath
        // to their defaults and the node check further down needs the old values.
        var endkey = _endingKey;
        var modulekey = _moduleKey;
        var isDeath = _isDeath;
        Close();
        Singleton<SaveManager>.Instance.DeleteRoleSaveData();
        Singleton<HallWorld>.Instance.SetModuleKey("");
        Singleton<HallWorld>.Instance.ClearCurrrentRole();
        await MonoSingleton<Launcher>.Instance.BackToHall(true);
        // True when the hero's room record is marked active but the room object itself is not. In
        // that case leaving the personal room is skipped and the room is reactivated below
        // instead.
        bool activeRoom = BattleHelper.MapHero != null && BattleHelper.MapHero.Room != null && BattleHelper.MapHero.Room.Record.IsActive && !BattleHelper.MapHero.Room.IsActive;
        if (!activeRoom)
        {
            await PrefabSingleton<UIPersonRoomPanel>.Instance.OnLeaveClick();
        }
        // On restart the loading panel is kept up until role selection has opened, and closed at
        // the end instead.
        if (!isRestar)
        {
            PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        }
        var nodes = new List<MOD_Entity_Node>();
        if (BattleHelper.World != null && BattleHelper.World.Content != null)
        {
            nodes = BattleHelper.World.Content.GetAllNode();
        }
        // Only the first node that passes BackHallEvenCheck is used: its room is activated, its
        // module-clear event is awaited, and the loop breaks.
        for (int i = 0; i < nodes.Count; i++)
        {
            MOD_Entity_Node node = nodes[i];
            if (node != null && node.Room != null && BattleHelper.BackHallEvenCheck(node, isDeath, endkey, modulekey))
            {
                node.Room.SetActive(true);
                await BattleHelper.OnTriggerModuleClear(node, isDeath, endkey, modulekey);
                break;
            }
        }
        if (isRestar)
        {
            if (BattleHelper.MapHero != null)
            {
                BattleRoom room = BattleHelper.MapHero.Room;
                // Unless the hero is already in the room with this key, an EnterRoomOption moves
                // the hero to the spawn node named in the option.
                if (room != null && room.RoomEntity != null && room.RoomEntity.Config != null && room.RoomEntity.Config.RoomKey != "穷极之门")
                {
                    var option = new EnterRoomOption();
                    option.Target_Role.IsHero = true;
                    option.Target_Node.TargetNodeKey = "穷极之门_出生点";
                    await option.Enter(BattleHelper.MapHero, true);
                }
            }
            // Restores the module key captured before Close so role selection opens for the same
            // module.
            Singleton<HallWorld>.Instance.SetModuleKey(moudleKey);
            PrefabSingleton<UIRoleSelectPanel>.Instance.Open();
        }
        // The hero's room is reactivated both when it was found inactive above and on every
        // restart.
        if (activeRoom || isRestar)
        {
            if (BattleHelper.MapHero != null && BattleHelper.MapHero.Room != null)
            {
                BattleHelper.MapHero.Room.SetActive(true);
            }
        }
        if (isRestar)
        {
            PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        }
        IsBacking = false;
    }
    /// <summary>
    /// Guards Back only; BackToHall uses the separate public IsBacking below.
    /// </summary>
    bool _isBacking = false;
    public bool IsBacking = false;
    /// <summary>
    /// Returns to the hub directly through the launcher, without BackToHall's confirmation, save
    /// deletion or ending record. The flag is cleared whether the await succeeds or throws, and any
    /// exception is swallowed.
    /// </summary>
    public async void Back()
    {
        if(_isBacking)
        {
            return;
        }
        _isBacking = true;
        try
        {
            await MonoSingleton<Launcher>.Instance.BackToHall();
            _isBacking = false;
        }
        catch
        {
            _isBacking = false;
        }
    }
    /// <summary>
    /// Set by Open, read by BackToHall to skip FinishModule, and reset by Close.
    /// </summary>
    bool _isDeath = false;
    /// <summary>
    /// Built at the end of FreshDetailedInformation and consumed by BackToHall.
    /// </summary>
    EndingExperienceData _roleEnding = null;
    /// <summary>
    /// Module ending record created fresh on each tally run and stored by FreshDetailedInformation
    /// or AddEnding.
    /// </summary>
    ModuleEndingData _ending = null;
    /// <summary>
    /// Keeps items that have a config and lack the Mythical attribute, and appends them. With three
    /// items, one without a config and one mythical, only one is added.
    /// </summary>
    public void SetValue(List<MOD_Dynamic_Item> itemList)
    {
        var onlyList = itemList.FindAll(o => o.Config != null && !o.Config.ItemAttrValue.Contains(EItemAttr.Mythical));
        _itemList.AddRange(onlyList);
    }
    /// <summary>
    /// Hides navigation and buttons, shows the clear section, then starts ClearModule without
    /// waiting, since it is async void.
    /// </summary>
    public void BeginCalculate()
    {
        Trans_NavArea.gameObject.SetActive(false);
        LimitedButton_Load.gameObject.SetActive(false);
        LimitedButton_Back.gameObject.SetActive(false);
        LimitedButton_Clear.gameObject.SetActive(false);
        _ActiveTransButton(false);
        Trans_Clear.gameObject.SetActive(true);
        ClearModule();
    }
    /// <summary>
    /// Clears the previous role ending, hides the description, fires the FinishModule event for
    /// every teammate and triggers the switch animation. After about 1.5 seconds it runs the whole
    /// tally, then shows buttons by clear mode and fires the module-clear buffs.
    /// </summary>
    public async void ClearModule()
    {
        this._roleEnding = null;
        this.Trans_Des.gameObject.SetActive(false);
        await BattleHelper.TriggerAllTeammatesEvent(EGameEvent_GamePlay.FinishModule, false, false);
        Anim_Content.SetTrigger("IsSwitch");
        // Accumulates Time.deltaTime frame by frame until at least 1.5 seconds have passed; at 60
        // fps that is about 90 frames.
        float timeNum = 0f;
        while (timeNum < 1.5f)
        {
            timeNum += Time.deltaTime;
            await new WaitForEndOfFrame();
        }
        await FreshDetailedInformation();
        Trans_NavArea.gameObject.SetActive(true);
        _ActiveTransButton(true);
        Trans_Left.gameObject.SetActive(true);
        // Load is hidden only in AutoCalculate, and Again is shown only in LoadAndBack.
        LimitedButton_Load.gameObject.SetActive(_clearMode != EModuleClearMode.AutoCalculate);
        LimitedButton_Again.gameObject.SetActive(_clearMode == EModuleClearMode.LoadAndBack);
        LimitedButton_Clear.gameObject.SetActive(true);
        // Back needs a module that is not the guide, and a mode other than LoadAndBack.
        if (_curModule != null && !_curModule.IsGuide && _clearMode != EModuleClearMode.LoadAndBack)
        {
            LimitedButton_Back.gameObject.SetActive(true);
        }
        await BattleHelper.SceneHeroInfo?.TriggerBuffs(EBuffTriggerType.ModuleClear);
        // The animator is turned off last, after the buttons are set up, so it stops updating the
        // content it animates.
        Anim_Content.enabled = false;
    }
    void _ActiveTransButton(bool active)
    {
        Trans_Button.gameObject.SetActive(active);
    }
    /// <summary>
    /// Stores the ending key, name and text data for the tally and the ending records, then shows
    /// the name. PrintDesc gets an empty key, so the lines come from textData. After any trigger
    /// options run, it starts the tally or only shows buttons.
    /// </summary>
    public async Task Fresh(string endingKey, LocalizationKeyData clearName, ClearTextData textData = null, List<BaseOption> opts = null)
    {
        _endingKey = endingKey;
        _endingName = clearName;
        this._clearTextData = textData;
        GameHelper.SetLocalization(Text_EndingName, clearName);
        await PrintDesc("", textData);
        if (opts != null)
        {
            await BattleHelper.TriggerOpts(opts, BattleHelper.MapHero);
        }
        // Close may run during the awaits above; returning here keeps buttons off a closed panel.
        if (!IsOpen)
        {
            return;
        }
        _ActiveTransButton(true);
        Trans_Tip.gameObject.SetActive(false);
        // Without an editor project the clear mode decides: four modes start the tally, and
        // OnlyLoad only shows Load. An unlisted mode does nothing here.
        if (!CreatorProjectManager.HasInstance)
        {
            switch (_clearMode)
            {
                case EModuleClearMode.None:
                case EModuleClearMode.Normal:
                case EModuleClearMode.AutoCalculate:
                case EModuleClearMode.LoadAndBack:
                    this.BeginCalculate();
                    break;
                case EModuleClearMode.OnlyLoad:
                    LimitedButton_Load.gameObject.SetActive(true);
                    break;
            }
        }
        else
        {
            // With an editor project the tally is skipped and the exit buttons are shown directly.
            LimitedButton_Load.gameObject.SetActive(true);
            LimitedButton_Clear.gameObject.SetActive(true);
            if (_curModule != null && !_curModule.IsGuide && _clearMode != EModuleClearMode.LoadAndBack)
            {
                LimitedButton_Back.gameObject.SetActive(true);
            }
        }
        Trans_NavArea.gameObject.SetActive(true);
    }
    /// <summary>
    /// Compared by EndingCheck against the module's stored endings, and passed to the hub node
    /// check after BackToHall.
    /// </summary>
    string _endingKey = "";
    LocalizationKeyData _endingName = null;
    /// <summary>
    /// Set only once the tally has built the ending records.
    /// </summary>
    string _moduleKey = "";
    /// <summary>
    /// Summed by the tally callbacks and compared with the row counts in the wait loops; _desCount
    /// is shared by the highlight and experience groups.
    /// </summary>
    int _mythicalCount;
    int _desCount;
    int _traitCount;
    int _itemCount;
    /// <summary>
    /// Raised by ClickScreen or the tally to make _addPoint jump to its end value; lowered by
    /// _addPoint when it starts.
    /// </summary>
    bool _isAddOver;
    ClearTextData _clearTextData;
    /// <summary>
    /// Waits for one click, then builds the line list: a single globally localised value when
    /// clearDes is set, otherwise every textData entry. Each line is added as a faded-in Text,
    /// voiced, and held until a click stops its voice. A final click after the tip appears ends it.
    /// With no lines, it still needs the first click and the final click.
    /// </summary>
    public async Task PrintDesc(string clearDes, ClearTextData textData)
    {
        //点击任意位置跳过
        while (!IsCheckClickScreen)
        {
            await new WaitForEndOfFrame();
        }
        //在播放文字前，预先确认要说的话
        List<string> twoLine = new List<string>();
        if (!string.IsNullOrEmpty(clearDes))
        {
            var value = Singleton<LocalizationHandler>.Instance.GetGlobalValue(clearDes, "");
            if (!string.IsNullOrEmpty(value))
            {
                twoLine.Add(value);
            }
        }
        else
        {
            if (textData != null)
            {
                for (int i = 0; i < textData.Datas.Count; i++)
                {
                    twoLine.Add(textData.Datas[i].GetValue());
                }
            }
        }
        for (int i = 0; i < twoLine.Count; i++)
        {
            // Reset before each line so the click that ended the previous line does not skip this
            // one. A click made while the voice call is still being awaited sets the flag again,
            // though, and the line then ends at once.
            IsCheckClickScreen = false;
            var text = Pool_DescElement.Alloc<Text>();
            var col = text.color;
            col.a = 0;
            text.color = col;
            GameHelper.SetLocalization(text, twoLine[i]);
            text.gameObject.SetActive(true);
            text.DOFade(1f, 2f);
            _textList.Add(text);
            await PrefabSingleton<AudioManager>.Instance.PlayVoice(VoiceConfig.Instance.DefaultSpeakerRole, twoLine[i]);
            // The voice id is read right after PlayVoice returns and is used to stop that voice
            // once the player clicks.
            var idx = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
            //点击任意位置跳过
            while (!IsCheckClickScreen)
            {
                await new WaitForEndOfFrame();
            }
            PrefabSingleton<AudioManager>.Instance.StopVoice(idx);
        }
        // The tip appears only after every line, and the flag is cleared so a fresh click is
        // needed to let Fresh continue.
        Trans_Tip.gameObject.SetActive(true);
        IsCheckClickScreen = false;
        while (!IsCheckClickScreen)
        {
            await new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Clears the ending name and returns every description row to its pool.
    /// </summary>
    private void _ClearDesText()
    {
        Text_EndingName.text = "";
        _textList.ForEach(o=> 
        {
            Pool_DescElement.Recycle(o.transform);
        });
        _textList.Clear();
    }
    /// <summary>
    /// Loads the paper effect prefab on each call and spawns it at the start transform. It then
    /// drives a Bezier move towards Trans_shineMask, polls IsMove every frame and destroys the
    /// instance once the move ends.
    /// </summary>
    async Task _loadFx(Transform start)
    {
        var item = GameHelper.LoadRes<GameObject>("UI/Prefabs/UIModuleClearPanel/PaperFX");
        GameObject fx = Instantiate(item, start.position, start.rotation);
        BezierMovePartic move = fx.GetComponent<BezierMovePartic>();
        move.StartPoint = start;
        move.EndPoint = Trans_shineMask;
        move.MoveFunc();
        while (move.IsMove)
        {
            await new WaitForEndOfFrame();
        }
        Destroy(fx);
    }
    //加积分
    public async Task FreshDetailedInformation()
    {
        var clearData = Singleton<GameRecordManager>.Instance.GenerateClearData();
        if (IsDebug)
        {
            Singleton<ResManager>.Instance.AchievementFactory.Achievements.ForEach((o) =>
            {
                // The Contains check keeps the debug pass from adding an achievement twice.
                if (!clearData.Achievements.Contains(o.AchievementId))
                {
                    clearData.Achievements.Add(o.AchievementId);
                }
            });
        }
        IsDebug = false;
        this._ending = new ModuleEndingData();
        this._ClearElement();
        int spacePoint = 0;
        var mythicalItemList = clearData.MythicalItemList;
        this.Trans_Mythical.gameObject.SetActive(mythicalItemList.Count != 0);
        //神话物品基础点数
        int itemPoint = 0;
        #region 神话物品结算
            for (int i = 0; i < mythicalItemList.Count; i++)
            {
                var item = Pool_Mythology.Alloc<UIMythicalItemClearElement>();
                var itemData = Singleton<ResManager>.Instance.ItemFactory.Find(mythicalItemList[i]);
                // Only mythical items the hub does not own yet score. With three items of which
                // one is owned and a MythItemPoint of 10, itemPoint becomes 2 × 10 = 20.
                bool isOwn = Singleton<HallWorld>.Instance.CheckMythicalItem(itemData.MythicalId);
                if (!isOwn)
                {
                    itemPoint ++;
                }
                item.Fresh(mythicalItemList[i], !isOwn);
                MythicalItemList.Add(item);
            }

            MythicalItemList.ForEach(o =>
            {
                o.PlayAnim(MythicalItemTally);
            });
            while (_mythicalCount < MythicalItemList.Count)
            {
                await new WaitForEndOfFrame();
            }
            if (mythicalItemList.Count > 0)
            {
                await _loadFx(Trans_Mythical);
            }
            itemPoint = itemPoint * BattleConfig.Instance.RecoveryConfig.MythItemPoint;
            // Counts the display up from the old total to the new one; the running total is
            // advanced on the next line.
            _addPoint(spacePoint, spacePoint + itemPoint);
            spacePoint += itemPoint;
            // Hands the mythical item ids to the hub together with the current module's key.
            Singleton<HallWorld>.Instance.AddMythicalItems(mythicalItemList, _curModule.Key, true);
        #endregion 

        #region 伟动物技能结算
        //伟大存在加载
        for (int i = 0; i < clearData.GreatOldOnesList.Count; i++)
        {
            // Only great old ones that the character factory resolves get a row; unresolved ids
            // are skipped.
            if (Singleton<ResManager>.Instance.CharaFactory.Find(clearData.GreatOldOnesList[i]) != null)
            {
                var des = Pool_Highlight.Alloc<UIDescriptionElement>();
                des.Fresh(clearData.GreatOldOnesList[i], ScrollView_Clear);
                HighlightList.Add(des);
            }
        }
        #endregion 
        #region 成就结算
        //成就
        for (int i = 0; i < clearData.Achievements.Count; i++)
        {
            var achar = Singleton<ResManager>.Instance.AchievementFactory.Find(clearData.Achievements[i]);
            if (achar != null)
            {
                var des = Pool_Highlight.Alloc<UIDescriptionElement>();
                des.Fresh(achar, ScrollView_Clear);
                HighlightList.Add(des);
            }
        }
        // Great old ones and achievements share this list, its section and the _desCount counter.
        this.Trans_HighLight.gameObject.SetActive(HighlightList.Count != 0);
        HighlightList.ForEach(o =>
        {
            o.PlayAnim(DesTally);
        });
        while (_desCount < HighlightList.Count)
        {
            await new WaitForEndOfFrame();
        }
        if (HighlightList.Count != 0)
        {
            await _loadFx(Trans_HighLight);
        }
        // HighlightPoint times the number of rows shown; with 4 rows and a HighlightPoint of 5
        // that adds 20.
        var highlightTotal = BattleConfig.Instance.RecoveryConfig.HighlightPoint * HighlightList.Count;
        _addPoint(spacePoint, spacePoint + highlightTotal);
        spacePoint += highlightTotal;
        // Reset because the experience group below reuses DesTally and _desCount.
        this._desCount = 0;
        this.Trans_Experience.gameObject.SetActive(clearData.Exp.Count != 0);
        for (int i = 0; i < clearData.Exp.Count; i++)
        {
            var des = Pool_Experiences.Alloc<UIDescriptionElement>();
            des.Fresh(clearData.Exp[i], ScrollView_Clear);
            ExpList.Add(des);
        }
        ExpList.ForEach(o =>
        {
            o.PlayAnim(DesTally);
        });
        while (_desCount < ExpList.Count)
        {
            await new WaitForEndOfFrame();
        }
        if (clearData.Exp.Count > 0)
        {
            await _loadFx(Trans_Experience);
        }
        //单次记录成就点
        var achievementTotal = clearData.Exp.Count * BattleConfig.Instance.RecoveryConfig.AchievementCluePoint;
        _addPoint(spacePoint, spacePoint + achievementTotal);
        spacePoint += achievementTotal;
        // Each trait callback adds to this counter, which must start from zero before the wait
        // below.
        this._traitCount = 0;
        for (int i = 0; i < clearData.Traits.Count; i++)
        {
            var item = Singleton<ResManager>.Instance.TraitFactory.Find(clearData.Traits[i]);
            if (item != null)
            {
                var des = Pool_Trait.Alloc<UIDescriptionElement>();
                des.Fresh(item, ScrollView_Clear, false);
                TraitList.Add(des);
            }
        }
        TraitList.ForEach(o =>
        {
            o.PlayAnim(TraitTally);
        });
        while (_traitCount < TraitList.Count)
        {
            await new WaitForEndOfFrame();
        }
        this.Trans_Traits.gameObject.SetActive(clearData.Traits.Count != 0);
        if (clearData.Traits.Count > 0)
        {
            await _loadFx(Trans_Traits);
            // Scores clearData.Traits.Count, which includes ids the trait factory could not
            // resolve, not the number of rows shown.
            var traitPointTotal = clearData.Traits.Count * BattleConfig.Instance.RecoveryConfig.TraitPoint;
            _addPoint(spacePoint, spacePoint + traitPointTotal);
            spacePoint += traitPointTotal;
        }
        // The advanced career section is hidden on every run.
        this.Trans_AdvancedCareer.gameObject.SetActive(false);
        #endregion 

        #region 道具结算
        this.Trans_ItemClear.gameObject.SetActive(true);
        _itemCount = 0;
        //剧情物品加载
        int storyItemPointTotal = 0;
        var storyItems = new List<MOD.ItemData>();
        // Items with the StoryProp attribute are worth 20 points each, so three story props give
        // 60.
        for (int i = 0; i < _itemList.Count; i++)
        {
            var data = _itemList[i].Config;
            if (data != null && data.ItemAttrValue.Contains(EItemAttr.StoryProp))
            {
                storyItems.Add(data);
            }
        }
        storyItemPointTotal += storyItems.Count * 20;
        // Remembers the total before the item points so that a single counter animation covers
        // both item rows.
        int currentPoint = spacePoint;
        spacePoint += storyItemPointTotal;

        // The story row is added even at zero points, so ItemList always holds exactly two rows
        // and the item effect always plays.
        var itemStory = Pool_Item.Alloc<UIItemClearElement>();
        itemStory.Fresh("回收剧情道具", storyItemPointTotal);
        ItemList.Add(itemStory);

        int itemPointTotal = 0;
        var nomalItemList = new List<MOD_Dynamic_Item>();
        for (int i = 0; i < _itemList.Count; i++)
        {
            var data = _itemList[i];
            if (data.Config != null && !data.Config.ItemAttrValue.Contains(EItemAttr.StoryProp))
            {
                nomalItemList.Add(data);
            }
        }
        // Items that disassemble into item ids or parts score GetTotalParts × 2; any other item
        // scores 5. An item with 4 total parts plus one with no Disassemble gives 8 + 5 = 13.
        for (int i = 0; i < nomalItemList.Count; i++)
        {
            var data = nomalItemList[i];
            if (data.Config != null && data.Config.Disassemble != null)
            {
                if (data.Config.Disassemble.Items.Ids.Count != 0 || data.Config.Disassemble.PartsCount != 0)
                {
                    itemPointTotal += BattleHelper.GetTotalParts(data.Config, 0) * 2;
                }
                else
                {
                    itemPointTotal += 5;
                }
            }
            else
            {
                itemPointTotal += 5;
            }
        }
        spacePoint += itemPointTotal;

        var itemNormal = Pool_Item.Alloc<UIItemClearElement>();
        itemNormal.Fresh("回收普通道具", itemPointTotal);
        ItemList.Add(itemNormal);
        ItemList.ForEach(o =>
        {
            o.PlayAnim(ItemTally);
        });
        while (_itemCount < ItemList.Count)
        {
            await new WaitForEndOfFrame();
        }
        await _loadFx(Trans_ItemClear);
        // Counts from the pre-item total across both item groups, ending at the same value
        // spacePoint holds.
        _addPoint(currentPoint, currentPoint + itemPointTotal + storyItemPointTotal);
        #endregion
        // _addPoint runs synchronously up to its first wait, so the item counter started just
        // above is already waiting. Setting this flag makes it write its end value on its next
        // step instead of counting up.
        _isAddOver = true;
        Anim_SpacePoint.Play("SpacePoint");
        //死亡减分
        spacePoint = (int)(SpacePointRatio * spacePoint);
        EndingExperienceData roleEnding = null;
        //结局
        var endingDes = new List<LocalizationKeyData>();
        // The ending records reuse the description lines that Fresh received.
        if (_clearTextData != null)
        {
            if (_clearTextData.Datas != null)
            {
                endingDes.AddRange(_clearTextData.Datas);
            }
        }
        if (_curModule != null)
        {
            roleEnding = new EndingExperienceData();
            // For the guide module, a prompt is shown when the hub's guide completion check
            // passes. The last stored ending's points are then subtracted, floored at zero, so 30
            // − 50 gives 0.
            if (_curModule.IsGuide)
            {
                if (Singleton<HallWorld>.Instance.GuideModuleCompleteCheck())
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("引导模组结算提示", "确定", "取消", null, null, true, false);
                }
                if (_curModule.Endings != null && _curModule.Endings.Count != 0)
                {
                    //引导模组的时候要找到当前的结算对象
                    var lastEnding = _curModule.Endings[_curModule.Endings.Count - 1];
                    spacePoint = UnityEngine.Mathf.Clamp(spacePoint - lastEnding.SpacePoint, 0, int.MaxValue);
                }
            }
            // Both records get the same points, items, experiences, achievements, traits and
            // magics. The flag passed is true for every mode except LoadAndBack.
            roleEnding.Create(_endingKey, _endingName, endingDes, spacePoint, clearData.MythicalItemList, itemPointTotal + storyItemPointTotal, clearData.Exp
                , clearData.Achievements, clearData.Traits, clearData.GreatOldOnesList, _clearMode != EModuleClearMode.LoadAndBack, "", new List<string>(), clearData.Magics);
            _moduleKey = _curModule.Key;
            this._ending.Create(_endingKey, _endingName, endingDes, spacePoint, clearData.MythicalItemList, itemPointTotal + storyItemPointTotal, clearData.Exp
                , clearData.Achievements, clearData.Traits, _curModule.Key, BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold), 
                clearData.GreatOldOnesList, _clearMode != EModuleClearMode.LoadAndBack, clearData.Magics);
            // For a non-prefab module, after half a second, a new ending key is stored at once,
            // the button is marked recorded, and a living hero sees a prompt. A key that already
            // exists leaves the button enabled for overwriting. A prefab module stores the ending
            // without asking.
            if (!_curModule.IsPrefab)
            {
                await new WaitForSeconds(0.5f);
                if (_curModule != null)
                {
                    if (!_curModule.EndingCheck(_endingKey))
                    {
                        LimitedButton_SaveEnding.interactable = false;
                        Singleton<HallWorld>.Instance.AddModuleEnding(this._ending);
                        GameHelper.SetLocalization(Text_SaveEnding,"已记录");
                        GameHelper.SetLocalization(Text_SaveEndingSelect, "已记录");
                        if (!BattleHelper.SceneHeroInfo.IsDeath)
                        {
                            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("模组结局保存提示", "确定", "取消", ()=>
                            {
                            },null, true, false);
                        }
                    }
                    else
                    {
                        LimitedButton_SaveEnding.interactable = true;
                        GameHelper.SetLocalization(Text_SaveEnding, "覆盖此结局");
                        GameHelper.SetLocalization(Text_SaveEndingSelect, "覆盖此结局");
                    }
                }
            }
            else
            {
                Singleton<HallWorld>.Instance.AddModuleEnding(this._ending);
            }
            // Assigned last, so a BackToHall that runs before the tally ends has no role ending
            // and skips FinishModule.
            _roleEnding = roleEnding;
        }
    }
    /// <summary>
    /// Read from BattleHelper on every access rather than cached, so it follows whatever module is
    /// current at that moment.
    /// </summary>
    private StoryModuleData _curModule
    { 
        get
        {
            return BattleHelper.CurModule;
        }
    }

    /// <summary>
    /// Does nothing once the ending is recorded. When the module already has this ending key, the
    /// ending is stored only if the overwrite prompt is confirmed, and the button is then disabled.
    /// Otherwise it is stored directly.
    /// </summary>
    public async void AddEnding()
    {
        if (!LimitedButton_SaveEnding.interactable)
        {
            return;
        }
        if (_curModule != null && _curModule.EndingCheck(_endingKey))
        {
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("覆盖模组结局提示", "确定", "取消", () =>
            {
                LimitedButton_SaveEnding.interactable = false;
                GameHelper.SetLocalization(Text_SaveEnding, "已记录");
                Singleton<HallWorld>.Instance.AddModuleEnding(this._ending);
            });
        }
        else
        {
            Singleton<HallWorld>.Instance.AddModuleEnding(this._ending);
        }
    }
    /// <summary>
    /// Thin entry points for UI events, routing to the same methods the button listeners call.
    /// </summary>
    public void OnAddEndingClick()
    {
        AddEnding();
    }

    public void OnCheckEndingClick()
    {
        OpenEndingPanel();
    }
    /// <summary>
    /// Opens the ending list for the hub's current module rather than the one held by BattleHelper.
    /// </summary>
    public void OpenEndingPanel()
    {
        var moduleData = Singleton<HallWorld>.Instance.GetCurrentModule();
        PrefabSingleton<UIModuleEndingPanel>.Instance.Open(moduleData, false, true);
    }

    /// <summary>
    /// Rows shown in each settlement group; each is owned by the pool of the same name and emptied
    /// by _ClearElement.
    /// </summary>
    public List<UIMythicalItemClearElement> MythicalItemList = new List<UIMythicalItemClearElement>();
    public List<UIDescriptionElement> HighlightList = new List<UIDescriptionElement>();
    public List<UIDescriptionElement> ExpList = new List<UIDescriptionElement>();
    public List<UIDescriptionElement> TraitList = new List<UIDescriptionElement>();
    public List<UIDescriptionElement> AdvancedCareerList = new List<UIDescriptionElement>();
    public List<UIItemClearElement> ItemList = new List<UIItemClearElement>();
    /// <summary>
    /// Tally callbacks passed to each row's PlayAnim. They add the reported value to the counter
    /// that the matching wait loop compares with its row count.
    /// </summary>
    public void MythicalItemTally(int value)
    {
        _mythicalCount += value;
    }
    public void DesTally(int value)
    {
        _desCount += value;
    }
    public void TraitTally(int value)
    {
        _traitCount += value;
    }
    public void ItemTally(int value)
    {
        _itemCount += value;
    }
    /// <summary>
    /// Moves the description scroll view by a fixed ±10 through UIHelper.
    /// </summary>
    public void OnScrollUp()
    {
        UIHelper.OnScrollRectMove(ScrollView_Des, 10);
    }
    public void OnScrollDown()
    {
        UIHelper.OnScrollRectMove(ScrollView_Des, -10);
    }
    /// <summary>
    /// Selection highlight toggles for the buttons; Close turns all of them off.
    /// </summary>
    public void SetButtonLoadSelect(bool active)
    {
        Trans_SelectLoad.gameObject.SetActive(active);
    }
    public void SetButtonBackSelect(bool active)
    {
        Trans_SelectBack.gameObject.SetActive(active);
    }
    public void SetButtonAgainSelect(bool active)
    {
        Trans_SelectAgain.gameObject.SetActive(active);
    }
    public void SetButtonSaveEndingSelect(bool active)
    {
        Trans_SelectSaveEnding.gameObject.SetActive(active);
    }
    public void SetButtonCheckEndingEndingSelect(bool active)
    {
        Trans_SelectCheckEnding.gameObject.SetActive(active);
    }
    /// <summary>
    /// Writes every value from start to end inclusive, pausing briefly between steps; 20 to 40
    /// shows 21 values. The flag is cleared at the start so an earlier click does not skip it. A
    /// later ClickScreen makes it write end and stop. When start exceeds end, nothing is written.
    /// </summary>
    async Task _addPoint(int start,int end)
    {
        _isAddOver = false;
        for (int i = start; i <= end; i++)
        {
            if (_isAddOver)
            {
                Text_SpacePoint.text = end.ToString();
                break;
            }
            Text_SpacePoint.text = i.ToString();
            await new WaitForSeconds(0.00001f);
        }
    }
}
