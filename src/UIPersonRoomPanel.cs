/*
 * Runs the conversation room opened on a person. Open finds the person's dialog config by name
 * key: in the hall record when no GameWorld exists, and in the current story module otherwise. It
 * turns that config into an option list with GetOptions and runs the dialog's open actions.
 * ShowOptions hands the list to the option presenter while IsShow allows it, and SetOptionAwake
 * gates it together with the NPC chat. Leaving runs the close actions, shuts this panel and its
 * helper panels, and restores the hero's room and camera. _GetElement supplies the entity on whose
 * behalf all these actions run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using MOD;

/// <summary>
/// 通用对话界面
/// </summary>
[ResourceConfig("UI/Prefabs/UIPersonRoomPanel/UIPersonRoomPanel", false)]
[AsyncLoadEnable(false)]
public class UIPersonRoomPanel : PrefabSingleton<UIPersonRoomPanel>
{
    #region 属性

    public PersonDialogData PersonDialog;
    /// <summary>
    /// Option list built by GetOptions on open. ReSortOption reorders it in place.
    /// </summary>
    private OperationViewData _viewData;

    /// <summary>
    /// Set by SetOptionAwake. While false, IsShow stays false and ShowOptions returns early.
    /// </summary>
    private bool _isAwake;

    public bool IsShow
    {
        get
        {
            // Options are shown only while this panel is open and awake with a loaded dialog, and
            // while no NPC talk, save panel or module menu is covering it.
            if (!IsOpen || !_isAwake || PersonDialog == null || UIHallNpcDialogPanel.Instance.IsTalk ||
                UISavePanel.Instance.IsOpen || UIModuleMenuPanel.Instance.IsOpen)
            {
                return false;
            }
            return true;
        }
    }
    
    public bool IsShowExitBtn
    {
        get
        {
            // During plot playback inside a game world the exit button is hidden; in the hall it
            // is always shown. LateUpdate turns this into the animator's ShowType.
            if (GameWorld.HasInstance && 
                GameWorld.Instance.GameInstance.PlotState == GameWorldInstance.EPlotState.Play)
            {
                return false;
            }
            return true;
        }
    }

    #endregion
    
    #region 字段

    public bool IsOpen;

    //控制动画组件
    public Animator Anim_Content;

    public Transform Trans_PrefabDialog;

    public Button Button_Back;

    #endregion

    #region 方法

    protected override void Initialize()
    {
        Button_Back.onClick.RemoveAllListeners();
        Button_Back.onClick.AddListener(() => { OnButtonClick(); });
        Anim_Content.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
    }

    public void OnButtonClick()
    {
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The click sound plays even when leaving is refused during plot playback.
        if (GameWorld.HasInstance && BattleHelper.World.PlotState == GameWorldInstance.EPlotState.Play)
        {
            return;
        }

        OnLeaveClick();
    }

    public async Task OnLeaveClick()
    {
        // Putting options to sleep also breaks the NPC chat. It happens first, so nothing can
        // reopen the option list while the room is being left.
        SetOptionAwake(false);
        UISceneBlindPanel.Instance.Close();
        await LeaveRoom();
    }

    public async Task ShowOptions()
    {
        if (!IsShow)
        {
            return;
        }

        // An open shop is closed and awaited before the option panel opens.
        if (UIShopPanel.Instance.IsOpen)
        {
            await UIShopPanel.Instance.Close();
        }

        var element = _GetElement();
        await OptionOperationPresenter.Instance.OpenOptionOperationPanel(element, _viewData, null, true, false, true);
    }

    /// <summary>
    /// 设置选项是否能打开
    /// </summary>
    /// <param name="awake"></param>
    public void SetOptionAwake(bool awake)
    {
        _isAwake = awake;
        UIHallNpcDialogPanel.Instance.BreakChat(!awake);
    }

    public async Task ReSortOption()
    {
        // Moves the first three options to just before the last one, which GetOptions appends as
        // the extra question entry, so the next options come to the front. For example,
        // [A,B,C,D,E,X] becomes [D,E,X], then [D,E] after X is removed, then [D,E,A,B,C,X].
        if (_viewData != null  || _viewData.Options.Count>4)
        {
            List<OperationViewData.OptionViewData> temp = new List<OperationViewData.OptionViewData>();
            for (int i = 0; i < 3; i++)
            {
                temp.Add(_viewData.Options[i]);
            }
            
            temp.ForEach(o=>_viewData.Options.Remove(o));

            int lastIndex = _viewData.Options.Count-1;

            var lastOp = _viewData.Options[lastIndex];
            _viewData.Options.Remove(lastOp);
            
            _viewData.Options.AddRange(temp);
            _viewData.Options.Add(lastOp);
        }
        await ShowOptions();
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public async Task Open(string dialogkey)
    {
        // A second Open while already open is ignored, so the dialog lookup and open actions run
        // only once per visit.
        if (IsOpen)
        {
            return;
        }

        UIRoot.Instance.AddOpenPanel(gameObject);
        SetOptionAwake(true);
        // The previous dialog is dropped before the lookup. An unknown key or a missing current
        // module leaves PersonDialog null, which makes RunOpenEvent skip its actions.
        PersonDialog = null;
        if (BattleHelper.MapHero!=null)
        {
            BattleHelper.MapHero.CurrentNestElement = null;
        }

        if (!GameWorld.HasInstance)
        {
            var t = HallWorld.Instance.HallInstance.HallRecord.HallWorldData;
            PersonDialog = t.PersonDialog.PersonDialogs.Find(o => o.NameKey == dialogkey);
        }
        else
        {
            StoryModuleData dialog = BattleHelper.CurModule;
            PersonDialog = dialog?.Config.PersonDialog.PersonDialogs.Find(o => o.NameKey == dialogkey);
        }

        if (PersonDialog != null)
        {
            _viewData = GetOptions(PersonDialog);
        }

        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);
        // Open actions run after the content is activated and IsOpen is set.
        await RunOpenEvent(); //打开时调用先调用开始行为
    }

    public void Close()
    {
        if(UIHallNpcDialogPanel.Instance.IsChatInputOpen)
        {
            UIHallNpcDialogPanel.Instance.Close();
        }

        UIRoot.Instance.RemoveClosePanel(this.gameObject);
        Anim_Content.gameObject.SetActive(false);
        IsOpen = false;
    }

    public void OnKeyDownEscape()
    {
        // Escape does nothing while the hero has no control in a game world. Otherwise it closes
        // the innermost layer first: the option panel, then the chat input, and only then the room
        // itself.
        if (GameWorld.HasInstance && !BattleHelper.MapHero.IsEnableControl)
        {
            return;
        }
        
        if (UIOptionOperationPanel.Instance.IsOpen)
        {
            OptionOperationPresenter.Instance.CloseOptionPanel();
            return;
        }
        
        if (UIHallNpcDialogPanel.Instance.IsChatInputOpen)
        {
            UIHallNpcDialogPanel.Instance.CloseChat();
            return;
        }
        
        OnLeaveClick();
    }

    /// <summary>
    /// 离开房间
    /// </summary>
    public async Task LeaveRoom(bool isClose = false)
    {
        UIMythicalItemPanel.Instance.Close();
        // Close actions are awaited before Close hides this panel.
        await RunCloseShopEvent();
        Close();
        //关闭商店
        if (UIShopPanel.Instance.IsOpen)
        {
            UIShopPanel.Instance.Close();
        }
        
        OptionOperationPresenter.Instance.CloseOptionPanel();
        UIHallNpcDialogPanel.Instance.ActiveDialog(false);
        // With isClose set, the switch transition is skipped, but the room restore below still
        // runs.
        if(!isClose)
            await UISwitchPanel.Instance.Open();
        
        BattleRoom room = BattleHelper.MapHero.Room;
        // The previously active room gets its leave event and is closed only when it differs from
        // the hero's room, so returning to the same room fires no leave event.
        if (BattleHelper.WorldContent.CurrentActiveRoom != null && BattleHelper.WorldContent.CurrentActiveRoom != room)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.TriggerLeaveRoomEvent();
            BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
        }

        BattleHelper.WorldContent.CurrentActiveRoom = room;
        UISwitchPanel.Instance.Close(true);
        if (UIOptionOperationPanel.Instance.IsOpen)
        {
            OptionOperationPresenter.Instance.CloseOptionPanel();
        }

        // The hero's room is reopened, the hero re-enabled and the camera pointed at the hero
        // model's center before the hall panel is reactivated.
        room.OpenRoom();
        BattleHelper.MapHero.SetActive(true);
        await room.RoomEntity.SetFollowCamera(BattleHelper.WorldContent.HeroModel.Model.Trans_Center);
        UIHallPanel.Instance.ActivePanel();
    }

    public OperationViewData GetOptions(PersonDialogData personDialog)
    {
        OperationViewData viewData = new OperationViewData();
        List<DialogueData> tempDatas = new List<DialogueData>();
        GroupDialogData dialog = new GroupDialogData();
        
        // Picks the first group whose ActiveChecks are null or pass for the hero. If none matches,
        // the default-constructed group created above is used.
        if (personDialog != null && personDialog.ModuleDialogueConfigDatas != null)
        {
            for (int i = 0; i < personDialog.ModuleDialogueConfigDatas.Count; i++)
            {
                GroupDialogData data = personDialog.ModuleDialogueConfigDatas[i];
                if (data.ActiveChecks == null ||
                    BattleHelper.TriggerChecks(data.ActiveChecks, BattleHelper.MapHero))
                {
                    dialog = data;
                    break;
                }
            }
        }

        // Dialogues of the chosen group come first, then the person's own dialogues. Each is kept
        // only when its Checks are null or pass for the hero.
        for (int i = 0; i < dialog.DialogueConfigDatas.Count; i++)
        {
            DialogueData data = dialog.DialogueConfigDatas[i];
            if (data.Checks == null || BattleHelper.TriggerChecks(data.Checks, BattleHelper.MapHero))
            {
                tempDatas.Add(data);
            }
        }

        if (personDialog != null && personDialog.DialogueConfigDatas != null)
        {
            for (int i = 0; i < personDialog.DialogueConfigDatas.Count; i++)
            {
                DialogueData data = personDialog.DialogueConfigDatas[i];
                if (data.Checks == null || BattleHelper.TriggerChecks(data.Checks, BattleHelper.MapHero))
                {
                    tempDatas.Add(data);
                }
            }
        }

        var element = _GetElement();
        tempDatas.ForEach(o =>
        {
            OperationViewData.OptionViewData opt = new OperationViewData.OptionViewData();

            opt.OptionNameKey = new TextParamPlotViewData();
            opt.OptionNameKey.KeyData = o.Localization_Name;
            for (int i = 0; i < o.Options.Count; i++)
            {
                GamePlayEvent.BaseOption func = o.Options[i];
                // Each of the dialogue's options is wired into the entry's callback to await its
                // Enter with the element resolved once above, and the entry is flagged as a double
                // action.
                opt.Callback += opt.Callback = async () => { await func.Enter(element); };
                opt.ActionType |= EOperationActionType.DoubleAction;
            }

            viewData.Options.Add(opt);
        });
        
        // With more than three entries, one more entry is appended at the end whose callback calls
        // ReSortOption. With three or fewer, no extra entry is added.
        if(viewData.Options.Count > 3)
        {
            OperationViewData.OptionViewData opt = new OperationViewData.OptionViewData();
            string name = "别的问题";
            opt.OptionNameKey = new TextParamPlotViewData();
            opt.OptionNameKey.KeyData = new LocalizationGlobalKeyData(){InputText = name}; 
            opt.Callback += opt.Callback = async ()=>
            {
                await ReSortOption();
            };
            viewData.Options.Add(opt);
        }

        return viewData;
    }
    
    public async Task WakeOption()
    {
        await ShowOptions();
    }

    private MOD_Entity_BaseUnit _GetElement()
    {
        if (!GameWorld.HasInstance)
        {
            // In the hall, the current trigger node is returned as is. In a game world, a null
            // trigger node falls back to the hero model.
            return HallWorld.Instance.HallInstance.World.CurrentTriggerNode;
        }
        
        MOD_Entity_BaseUnit element = GameWorld.Instance.GameInstance.World.CurrentTriggerNode;
        if (element == null)
        {
            element = GameWorld.Instance.GameInstance.World.HeroModel;
        }
        return element;
    }

    /// <summary>
    /// 运行打开时方法
    /// </summary>
    private async Task RunOpenEvent()
    {
        if (PersonDialog == null)
        {
            return;
        }
        await BattleHelper.TriggerOpts(PersonDialog.OpenOpt, _GetElement());
    }

    /// <summary>
    /// 运行关闭时的方法
    /// </summary>
    private async Task RunCloseShopEvent()
    {
        if (PersonDialog == null)
        {
            return;
        }

        await BattleHelper.TriggerOpts(PersonDialog.CloseOpt, _GetElement());
    }

    /// <summary>
    /// 运行点击角色时方法
    /// </summary>
    private async Task RunClickEvent()
    {
        await BattleHelper.TriggerOpts(PersonDialog.ClickRoleOpt, _GetElement());
    }

    private void LateUpdate()
    {
        if (!IsOpen)
        {
            return;
        }
        
        // ShowType is 0 while the exit button should show and 1 otherwise. It is set every frame
        // the panel is open, so it follows changes in plot state.
        if (IsShowExitBtn)
        {
            Anim_Content.SetInteger("ShowType", 0);
            return;
        }
        
        Anim_Content.SetInteger("ShowType", 1);
    }


    #endregion

    protected override void Awake()
    {
        // Children are found by fixed prefab paths before base.Awake runs.
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_PrefabDialog = this.gameObject.transform.Find("Anim_Content/Trans_PrefabDialog").GetComponent<Transform>();
        Button_Back = this.gameObject.transform.Find("Anim_Content/Trans_PrefabDialog/Button_Back").GetComponent<Button>();
        base.Awake();
    }
}
