/*
 * Runs the death screen, shown when the hero's life state turns to dead outside battle, or opened
 * directly after a death in battle. Opening closes other UI, moves the view into a dedicated death
 * room, plays a sound and builds a pooled list of choice buttons whose set depends on the current
 * module. Each button handler has its own busy flag, exits the battle at most once per opening
 * through _exitBattleFinish, closes the panel, then hands off to the game world, the hall, the
 * battle-over panel or the module-clear panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using System.Threading.Tasks;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using MOD;
[ResourceConfig("UI/Prefabs/UIDeathPanel/UIDeathPanel", false)]
[AsyncLoadEnable(false)]
public class UIDeathPanel : PrefabSingleton<UIDeathPanel>
{
    /// <summary>
    /// Buttons currently shown, in display order; each entry comes from Pool_Btn and goes back to
    /// it in _ClearElement.
    /// </summary>
    public List<UIDeathButtonElement> ButtonElements = new List<UIDeathButtonElement>();
    public bool IsOpen;
    public bool IsDeathInBattle;
    /// <summary>
    /// Set once ExitBattle has run for this opening, so a later handler does not exit the battle
    /// again; Open resets it.
    /// </summary>
    private bool _exitBattleFinish;
    /// <summary>
    /// Busy flags for the three click handlers; while one is set, a repeated click returns at once.
    /// </summary>
    public bool IsRestGame;
    public bool IsCancelRole;
    public bool IsRestartBattle;
    public FastPrefabPool Pool_Btn;
    public UnityEngine.Animator Anim_Content;
    public UnityEngine.Transform Trans_Button;
    protected override void Initialize()
    {
        // Subscribes to role life-state changes; Uninitialize removes the same handler.
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.LifeStateChange, OpenListenerEvent);
    }
    protected override void Uninitialize()
    {
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.LifeStateChange, OpenListenerEvent);
    }
    public void OnKeyDownEscape()
    {
    }
    /// <summary>
    /// Records the mode and resets _exitBattleFinish before any await, so handlers started later
    /// see the state of this opening.
    /// </summary>
    public async void Open(bool deathInBattle = false)
    {
        UIHelper.CloseAllUI(deathInBattle);
        IsDeathInBattle = deathInBattle;
        _exitBattleFinish = false;
        IsOpen = true;
        
        // 打开切换面板
        if (!deathInBattle)
        {
            // Outside battle the switch panel covers the scene change; it is closed at the end
            // only if it is still open.
            await PrefabSingleton<UISwitchPanel>.Instance.Open();
        }
        
        // 角色死亡场景切换
        BattleHelper.WorldContent.CloseVolume();
        // Leaves the map, hides the hero's room, waits for the hero to be hidden, then shows the
        // room looked up by name.
        BattleHelper.MapContent.LeaveMap();
        BattleRoom roomSelf = BattleHelper.MapContent.GetRoom("死亡房间");
        BattleHelper.MapHero.Room.SetActive(false);
        await BattleHelper.MapHero.SetActive(false);
        roomSelf.SetActive(true);
        
        // 死亡屏幕效果及音效
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.BadEnd);
        // Buttons are built before the content becomes visible, so the first one can be selected.
        FreshElement();
        
        // 死亡界面弹出
        await new WaitForEndOfFrame();
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        Anim_Content.gameObject.SetActive(true);
        
        // 关闭切换面板
        if (PrefabSingleton<UISwitchPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UISwitchPanel>.Instance.Close(true);
        }
    }
    /// <summary>
    /// Resets the open state and returns buttons to the pool; the busy flags are left to the
    /// handlers that set them.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        IsDeathInBattle = false;
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        _ClearElement();
    }
    private void _ClearElement()
    {
        // Recycles each button's transform; the list is then cleared so recycled buttons are not
        // touched again.
        ButtonElements.ForEach((o) =>
        {
            Pool_Btn.Recycle(o.transform);
        });
        ButtonElements.Clear();
    }
    /// <summary>
    /// Rebuilds the buttons from scratch. Example: a death in battle in an ordinary module, with no
    /// creator project, gives restart, rewind and dissolve; outside battle in a rule module it
    /// gives rewind and settle.
    /// </summary>
    public void FreshElement()
    {
        _ClearElement();

        // With no current module all three stay false, which leads to the dissolve button.
        bool isNoConsume = false;
        bool isGuideModule = false;
        bool isRuleModule = false;
        if (BattleHelper.CurModule != null)
        {
            isNoConsume = BattleHelper.CurModule.IsNoConsume;
            isGuideModule = BattleHelper.CurModule.IsPrefab;
            if(BattleHelper.CurModule.Config != null)
            {
                isRuleModule = BattleHelper.CurModule.Config.Type == EModuleType.Rule;
            }
        }
        
        // 重开战斗
        if (IsDeathInBattle)
        {
            UIDeathButtonElement restartBtnElement = Pool_Btn.Alloc<UIDeathButtonElement>();
            // The lambda captures isGuideModule as computed now, not as it is at click time.
            restartBtnElement.Fresh("重新战斗", "重新战斗并获得强化效果", ()=> { OnClickRestartBattle(isGuideModule); }, UIDeathButtonElement.EButtonType.RestartBattle, 0);
            ButtonElements.Add(restartBtnElement);
        }

        // 导航
        UIDeathButtonElement btnElement;
        btnElement = Pool_Btn.Alloc<UIDeathButtonElement>();
        btnElement.Fresh("时空回溯", "回到最近存档", () => { OnClickRestGame(); }, UIDeathButtonElement.EButtonType.Continue, 0);
        ButtonElements.Add(btnElement);
        
        // 创意工坊
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            // With a creator project manager present, only restart and rewind are listed and no
            // button is selected here.
            return;
        }
        
        // 模组导出
        if (isGuideModule == false)
        {
            // Guide modules get no give-up button; rule modules offer settling the module, others
            // offer dissolving the role.
            if (isRuleModule == true)
            {
                UIDeathButtonElement settleBtnElement;
                settleBtnElement = Pool_Btn.Alloc<UIDeathButtonElement>();
                settleBtnElement.Fresh("开始结算", "开始结算", () => { ClearModuleOnRoleDeath(); }, UIDeathButtonElement.EButtonType.GiveUp);
                ButtonElements.Add(settleBtnElement);
            }
            else
            {
                UIDeathButtonElement dissolveBtnElement;
                dissolveBtnElement = Pool_Btn.Alloc<UIDeathButtonElement>();
                dissolveBtnElement.Fresh("意识分解", "意识分解提示", () => { OnClickCancelRole(); }, UIDeathButtonElement.EButtonType.GiveUp);
                ButtonElements.Add(dissolveBtnElement);
            }
        }
        
        // select
        this.ButtonElements[0].Button_Click.Select();
    }
    // 回退游戏
    public async Task OnClickRestGame()
    {
        // Ignores clicks while an earlier rewind is still awaiting.
        if (IsRestGame)
        {
            return;
        }

        IsRestGame = true;
        try
        {
            // In battle the battle is exited before the game restarts, and only once even if
            // another handler already exited it.
            if (IsDeathInBattle && _exitBattleFinish == false)
            {
                await PrefabSingleton<UIBattleOverPanel>.Instance.ExitBattle(true);
                _exitBattleFinish = true;
            }
            Close();
            Singleton<GameWorld>.Instance.ReStartGame();
            IsRestGame = false;
        }
        catch
        {
            // On any exception only the flag is cleared, so a later click can try again.
            IsRestGame = false;
        }
    }
    // 放弃
    public async Task OnClickCancelRole()
    {
        if (IsCancelRole)
        {
            return;
        }

        IsCancelRole = true;
        try
        {
            // Becomes true only through the first callback passed to ShowOpt; otherwise the
            // handler just clears its busy flag.
            bool cancle = false;
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("死亡界面放弃角色", "确定", "取消", () => { cancle = true; }, null, true, true, true, "");
            if (IsDeathInBattle && _exitBattleFinish == false && cancle)
            {
                await PrefabSingleton<UIBattleOverPanel>.Instance.ExitBattle(true);
                _exitBattleFinish = true;
            }
            if (cancle)
            {
                Close();
                // The role is cancelled before the launcher goes back to the hall.
                Singleton<HallWorld>.Instance.OnCancelRole();
                await MonoSingleton<Launcher>.Instance.BackToHall(false);
            }
            IsCancelRole = false;
        }
        catch
        {
            IsCancelRole = false;
        }
    }
    // 重开战斗
    public async Task OnClickRestartBattle(bool isGuildModule)
    {
        if (IsRestartBattle)
        {
            return;
        }

        IsRestartBattle = true;
        try
        {
            // Stays false unless there is nothing to warn about or the prompt's first callback
            // runs.
            bool isRestart = false;
            // 临时判断提示
            if (BattleHelper.FightContent != null)
            {
                // Refreshes the tips before reading them, so the prompt shows the current fight.
                BattleHelper.FightContent.UpdateAllEnemyTips();
                if (BattleHelper.FightContent.AllEnemyTips != null && BattleHelper.FightContent.AllEnemyTips.Count > 0)
                {
                    string context = "";
                    foreach (var pair in BattleHelper.FightContent.AllEnemyTips)
                    {
                        string tip = "";
                        if (pair.Value != null && pair.Value.Count > 0)
                        {
                            for (int tipIndex = 0; tipIndex < pair.Value.Count; tipIndex++)
                            {
                                var o = pair.Value[tipIndex];
                                string dialog = o.GetValue();
                                if (!string.IsNullOrEmpty(dialog))
                                {
                                    // A lone tip is used as is; several are each prefixed with a
                                    // bullet and no-break space and joined by newlines. Example:
                                    // tips A and B give "● A\n● B".
                                    if (pair.Value.Count == 1)
                                    {
                                        tip += dialog;
                                    }
                                    else
                                    {
                                        tip += $"●\u00A0{dialog}";
                                    }
                                    if (tipIndex < pair.Value.Count - 1)
                                    {
                                        tip += "\n";
                                    }
                                }
                            }
                        }
                        // Each entry's text is appended with no separator between entries.
                        context += tip;
                    }
                    Singleton<LocalizationHandler>.Instance.GetGlobalValue("死亡界面重置时空", "");
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(context, "重开战斗", "取消", async () => { isRestart = true; }, async () => { isRestart = false; } , true, true, true, "重开战斗提示");
                }
                else
                {
                    // With no tips, or with no fight content, the restart goes ahead without a
                    // prompt.
                    isRestart = true;
                }
            }
            else
            {
                isRestart = true;
            }

            if(isRestart)
            {
                Close();
                // The panel is closed before the battle restarts.
                await PrefabSingleton<UIBattleOverPanel>.Instance.RestartBattle(true);
            }
            IsRestartBattle = false;
        }
        catch
        {
            IsRestartBattle = false;
        }
    }
    /// <summary>
    /// Exits the battle with false, unlike the other handlers, then closes and opens the
    /// module-clear panel in load-and-back mode.
    /// </summary>
    public async Task ClearModuleOnRoleDeath()
    {
        if (IsDeathInBattle && _exitBattleFinish == false)
        {
            await PrefabSingleton<UIBattleOverPanel>.Instance.ExitBattle(false);
            _exitBattleFinish = true;
        }
        Close();
        PrefabSingleton<UIModuleClearPanel>.Instance.Open("", new LocalizationGlobalKeyData() { InputText = "角色死亡" }, EModuleClearMode.LoadAndBack, true, null, null);
    }
    // 状态
    public bool IsCanOpen
    {
        get
        {
            // True only outside battle, with a dead scene hero, the panel closed and a game world
            // present; the IsOpen check keeps repeated life-state events from reopening it.
            if (!BattleHelper.IsInBattle && BattleHelper.SceneHeroData != null && BattleHelper.SceneHeroData.LifeState == ELifeState.Death && !IsOpen && Singleton<GameWorld>.HasInstance)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Matches the event listener signature; the arguments are ignored and the panel opens in
    /// non-battle mode only when IsCanOpen holds.
    /// </summary>
    public async Task OpenListenerEvent(int eventId = 0, object[] parms = null)
    {
        if (!IsCanOpen)
        {
            return;
        }

        Open(false);
    }
    // 操作
    public void SetElementSelect(UIDeathButtonElement element)
    {
        // Selects only the matching element and deselects the rest; an element not in the list
        // deselects all.
        for (int i = 0; i < ButtonElements.Count; i++)
        {
            if (ButtonElements[i] != element)
            {
                ButtonElements[i].SetSelect(false);
            }
            else
            {
                ButtonElements[i].SetSelect(true);
            }
        }
    }
    public void ActiveElementFrame(UIDeathButtonElement element)
    {
        for (int i = 0; i < ButtonElements.Count; i++)
        {
            // Shows the frame only on the given element.
            ButtonElements[i].ActiveFrame(ButtonElements[i] == element);
        }
    }
    protected override void Awake()
    {
        // Finds the child components by path under this object before base.Awake runs; the paths
        // must match the prefab.
        Pool_Btn = this.gameObject.transform.Find("Pool_Btn").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<UnityEngine.Animator>();
        Trans_Button = this.gameObject.transform.Find("Anim_Content/Trans_Button").GetComponent<UnityEngine.Transform>();
        base.Awake();
    }
}
