/*
 * A singleton overlay with a settings button and, during story playback, speed-up and auto-play
 * toggles. Each frame Update checks these buttons' visibility rules against the open state of
 * other panels and the battle and plot state. It shows or hides the buttons and refreshes the
 * toggle icons from GamePlayStateManager. Button clicks and keyboard shortcuts both go through the
 * same OnClick handlers, which change flags on GamePlayStateManager. Hiding the plot buttons
 * resets both flags and reactivates the hall panel.
 */
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UISetAndTimeCtrlPanel/UISetAndTimeCtrlPanel", false)]
[AsyncLoadEnable(false)]
public class UISetAndTimeCtrlPanel : PrefabSingleton<UISetAndTimeCtrlPanel>
{
    public Animator Anim_Content;
    public Transform Trans_PlotButtons;
    public Button Button_SpeedUp;
    public UIImageSwitch ImageSwitch_SpeedUp;
    public Button Button_AutoPlay;
    public UIImageSwitch ImageSwitch_AutoPlay;
    public Button Button_Setting;

    protected override void Awake()
    {
        // Each child is looked up by a fixed hierarchy path, so renaming or moving a child in the
        // prefab makes Find return null and this line throw.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_PlotButtons = gameObject.transform.Find("Anim_Content/Trans_PlotButtons").GetComponent<Transform>();
        Button_SpeedUp = gameObject.transform.Find("Anim_Content/Trans_PlotButtons/Button_SpeedUp").GetComponent<Button>();
        ImageSwitch_SpeedUp = gameObject.transform.Find("Anim_Content/Trans_PlotButtons/Button_SpeedUp/ImageSwitch_SpeedUp").GetComponent<UIImageSwitch>();
        Button_AutoPlay = gameObject.transform.Find("Anim_Content/Trans_PlotButtons/Button_AutoPlay").GetComponent<Button>();
        ImageSwitch_AutoPlay = gameObject.transform.Find("Anim_Content/Trans_PlotButtons/Button_AutoPlay/ImageSwitch_AutoPlay").GetComponent<UIImageSwitch>();
        Button_Setting = gameObject.transform.Find("Anim_Content/Button_Setting").GetComponent<Button>();

        base.Awake();
    }

    protected override void Initialize()
    {
        base.Initialize();

        // The content root starts hidden until Open is called.
        Anim_Content.gameObject.SetActive(false);

        Button_SpeedUp.onClick.AddListener(OnClickSpeedUp);
        Button_AutoPlay.onClick.AddListener(OnClickAutoPlay);
        Button_Setting.onClick.AddListener(OnClickOpenSetPanel);

        // Both button groups start hidden, and Update shows them again once their visibility rules
        // hold.
        Trans_PlotButtons.gameObject.SetActive(false);
        Button_Setting.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
    }

    // 是否正在显示提示弹窗
    private bool _isShowMsgPanel;

    /// <summary>
    /// 点击加速跳过按钮
    /// </summary>
    public void OnClickSpeedUp()
    {
        // A confirm dialog may already be waiting for an answer, so a second click is ignored
        // until either dialog callback clears the flag.
        if (_isShowMsgPanel)
        {
            return;
        }

        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        // Until the PlayerPrefs key exists, a click opens a confirm dialog instead of toggling.
        // Only the confirm callback stores the key, so cancelling means the prompt appears again
        // on the next click.
        if (!PlayerPrefs.HasKey("关闭加速跳过功能提示"))
        {
            _isShowMsgPanel = true;

            UIMsgConfirmPanel.Instance.ShowOpt("加速跳过功能开启提示",
                "开启并不再提示",
                "取消",
                () =>
                {
                    PlayerPrefs.SetInt("关闭加速跳过功能提示", 1);
                    _isShowMsgPanel = false;

                    // The confirm path always turns speed-up on rather than flipping it.
                    GamePlayStateManager.Instance.SetPlotSpeedUp(true);
                    Button_SpeedUp.animator.SetTrigger("Click");
                },

                () =>
                {
                    _isShowMsgPanel = false;
                }, true, true, true);
        }
        else
        {
            // Once the prompt has been accepted, each click flips the current state. The icon is
            // updated in Update by _UpdataPlotStateTip.
            GamePlayStateManager.Instance.SetPlotSpeedUp(!GamePlayStateManager.Instance.IsPlotSpeedUp);

            Button_SpeedUp.animator.SetTrigger("Click");
        }
    }

    /// <summary>
    /// 点击自动播放按钮
    /// </summary>
    public void OnClickAutoPlay()
    {
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        // Auto-play has no first-use prompt, and each click simply flips the flag.
        GamePlayStateManager.Instance.SetPlotAutoPlay(!GamePlayStateManager.Instance.IsPlotAutoPlay);

        Button_AutoPlay.animator.SetTrigger("Click");
    }

    /// <summary>
    /// 点击游戏设置按钮
    /// </summary>
    public void OnClickOpenSetPanel()
    {
        // A hidden settings button blocks this handler, except in Xbox controller mode. That
        // exception lets the controller shortcut open settings even while the button is not shown.
        if (!Button_Setting.gameObject.activeSelf && KeyboardEventManager.Instance.CtrlMode != EInputCtrlMode.XboxHandle)
        {
            return;
        }

        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        Button_Setting.animator.SetTrigger("Click");

        UIGameSetPanel.Instance.Open();
    }


    public void Open()
    {
        Anim_Content.gameObject.SetActive(true);
    }

    public void Close()
    {
        // Hiding the content also calls ClosePlotStateButton, which resets speed-up and auto-play
        // if the plot buttons were visible.
        Anim_Content.gameObject.SetActive(false);

        ClosePlotStateButton();
    }

    private void Update()
    {
        // The settings button's active state is set every frame. The plot buttons change only on a
        // transition, and the icons are refreshed last.
        CheckGamesetDisplay();

        CheckPlotBtnDisplay();

        _UpdataPlotStateTip();
    }

    #region 显示控制

    /// <summary>
    /// 显示剧情状态按钮
    /// </summary>
    public bool IsShowPlotStateBtn
    {
        get
        {
            // A missing World returns false before any of its members are read. Plot controls need
            // the Play plot state and no battle, and each panel checked below also hides them.
            if (BattleHelper.World == null ||
                BattleHelper.World.PlotState != GameWorldInstance.EPlotState.Play ||
                BattleHelper.IsInBattle)
            {
                return false;
            }

            if (UICreateCharacterPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIGameSetPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIPersonRoomPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIMultipleDicePanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIRelationSelectPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIDicePanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIItemStoragePanel.Instance.IsOpen)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 显示设置菜单按钮
    /// </summary>
    public bool IsShowSettingBtn
    {
        get
        {
            // Any of these panels being open hides the settings button. HasInstance is checked
            // first, so a panel that was never created counts as closed.
            if (UIGameSetPanel.HasInstance && UIGameSetPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UILoadingPanel.HasInstance && UILoadingPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIDicePanel.HasInstance && UIDicePanel.Instance.IsOpen)
            {
                return false;
            }

            if (UILoginPanel.HasInstance && UILoginPanel.Instance.IsOpen)
            {
                return false;
            }

            // 在战斗中还没有胜利结局
            if (BattleHelper.IsInBattle)
            {
                // In battle the button is hidden during enhancement selection. It is also hidden
                // once the fight is over with a result other than None, so a finished fight with
                // result None still shows it.
                if (UIBattlePanel.HasInstance && UIBattlePanel.Instance.IsInBattleEnhanceSelect)
                {
                    return false;
                }

                if (BattleHelper.FightContent.IsFightOver && BattleHelper.FightContent.CurrentResult != Game.EFightResult.None)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// 显示操作角色的提示
    /// </summary>
    public bool IsShowMoveBtn
    {
        get
        {
            if (UIGameSetPanel.HasInstance && UIGameSetPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UILoadingPanel.HasInstance && UILoadingPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIModuleClearPanel.HasInstance && UIModuleClearPanel.Instance.IsOpen)
            {
                return false;
            }

            if (UIDicePanel.HasInstance && UIDicePanel.Instance.IsOpen)
            {
                return false;
            }


            if (UILoginPanel.HasInstance && UILoginPanel.Instance.IsOpen)
            {
                return false;
            }

            // The move hint needs explore mode and a map hero. A null MapHero returns false here,
            // before IsEnableControl is read on it.
            if (!BattleHelper.IsInExplore || BattleHelper.MapHero == null)
            {
                return false;
            }

            if (!BattleHelper.MapHero.IsEnableControl)
            {
                return false;
            }

            // The move hint and the plot controls are never shown together, and the plot controls
            // take precedence.
            if (IsShowPlotStateBtn)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 检查设置按钮显示状态
    /// </summary>
    public void CheckGamesetDisplay()
    {
        ActiveSetbtn(IsShowSettingBtn);
    }

    /// <summary>
    /// 显示设置按钮
    /// </summary>
    public void ActiveSetbtn(bool isActive)
    {
        Button_Setting.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 关闭按钮显示
    /// </summary>
    public void CloseButton()
    {
        ActiveSetbtn(false);
        Trans_PlotButtons.gameObject.SetActive(false);
    }

    public void CheckPlotBtnDisplay()
    {
        if (!IsShowPlotStateBtn)
        {
            ClosePlotStateButton();
            return;
        }

        // Nothing needs doing if the buttons are already visible. Showing them and refreshing the
        // icons happens only on the hidden-to-visible step.
        if (Trans_PlotButtons.gameObject.activeSelf)
        {
            return;
        }

        Trans_PlotButtons.gameObject.SetActive(true);

        _UpdataPlotStateTip();
    }

    /// <summary>
    /// 关闭剧情状态按钮
    /// </summary>
    public void ClosePlotStateButton()
    {
        // This only acts when the buttons were visible. So the flag reset and the hall panel
        // reactivation run once when plot controls go away, not on every frame where
        // IsShowPlotStateBtn is false.
        if (Trans_PlotButtons.gameObject.activeSelf)
        {
            GamePlayStateManager.Instance.SetPlotSpeedUp(false);
            GamePlayStateManager.Instance.SetPlotAutoPlay(false);

            Trans_PlotButtons.gameObject.SetActive(false);

            // 剧情结束后的处理
            UIHallPanel.Instance.ActivePanel();
        }
    }

    /// <summary>
    /// 更新左上角剧情状态图标
    /// </summary>
    private void _UpdataPlotStateTip()
    {
        // Image index 1 shows the on state and index 0 the off state.
        ImageSwitch_SpeedUp.SetImage(GamePlayStateManager.Instance.IsPlotSpeedUp ? 1 : 0);
        ImageSwitch_AutoPlay.SetImage(GamePlayStateManager.Instance.IsPlotAutoPlay ? 1 : 0);
    }

    #endregion

    #region 快捷键

    /// <summary>
    /// 快捷键按下-显示设置面板
    /// </summary>
    public void KeyDownShowSetPanel()
    {
        // Without a settings panel instance, the shortcut does nothing.
        if (!UIGameSetPanel.HasInstance)
        {
            return;
        }

        // If the panel is closed, it opens when the settings button is allowed or in Xbox
        // controller mode. Otherwise Close is called on the already closed panel. If the panel is
        // open, it is closed, so the key toggles it.
        if (!UIGameSetPanel.Instance.IsOpen)
        {
            if (IsShowSettingBtn)
            {
                OnClickOpenSetPanel();
            }
            else if (KeyboardEventManager.Instance.CtrlMode == EInputCtrlMode.XboxHandle)
            {
                OnClickOpenSetPanel();
            }
            else
            {
                UIGameSetPanel.Instance.Close();
            }
        }
        else
        {
            UIGameSetPanel.Instance.Close();
        }
    }

    /// <summary>
    /// 快捷键按下-自动按钮
    /// </summary>
    public void KeyDownAutoPlay()
    {
        // The shortcut is ignored unless the plot buttons would be shown, so it follows the same
        // visibility rule as the on-screen button.
        if (IsShowPlotStateBtn)
        {
            OnClickAutoPlay();
        }
    }

    /// <summary>
    /// 快捷键按下-加速剧情
    /// </summary>
    public void KeyDownPlotSpeed()
    {
        // The shortcut goes through OnClickSpeedUp, so the first-use confirm prompt and its
        // open-dialog guard apply here as well.
        if (IsShowPlotStateBtn)
        {
            OnClickSpeedUp();
        }
    }

    #endregion
}
