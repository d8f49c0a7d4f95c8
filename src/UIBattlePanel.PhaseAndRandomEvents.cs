using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using HeathenEngineering.SteamworksIntegration;
using MOD;
using Rewired;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Text = NPOI.SS.Formula.Functions.Text;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    [SerializeField] Color _nextPhaseSelectColor=Color.black;
    
    [SerializeField] Color _nextPhaseDeselectColor=Color.white;
    
    private List<UIBattleRandomEventElement> _battleRandomEventElements= new();

    public async Task UpdateBattlePhaseInfo(Game.EFightPhase fp)
    {
        switch (fp)
        {
            case Game.EFightPhase.PreprepareStage:
            {
                // Only the round-start banner hides the battle message panel; the action-start
                // banner leaves it as it is.
                HideBattleMessagePanel(true);
                Anim_RoundSwitch.gameObject.SetActive(true);
                // The mask stays on for the whole 1.15 s banner and is turned off together with
                // it.
                Trans_Mask.gameObject.SetActive(true);
                Text_RoundTip.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("新一轮开始");
                await new WaitForSeconds(1.15f);
                Anim_RoundSwitch.gameObject.SetActive(false);
                Trans_Mask.gameObject.SetActive(false);
                break;
            }
            case Game.EFightPhase.ResultStage:
            {
                Anim_RoundSwitch.gameObject.SetActive(true);
                Trans_Mask.gameObject.SetActive(true);
                Text_RoundTip.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("开始行动");
                await new WaitForSeconds(1.15f);
                Anim_RoundSwitch.gameObject.SetActive(false);
                Trans_Mask.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// 显示随机事件(如果达到条件)
    /// </summary>
    public async Task UpdateRandomEvents()
    {
        // Random events are offered only when the hero is an Investigator or a Partner.
        if(BattleHelper.BattleHeroData.RoleType!=ERoleType.Investigator&&BattleHelper.BattleHeroData.RoleType != ERoleType.Partner)
            return;
        if(!BattleHelper.FightContent.EnableRandomEvent||BattleHelper.FightContent.RandomEventRecorder==null)
            return;
        var data=BattleHelper.FightContent.RandomEventRecorder.DrawCards(_heroRole);
        // Exactly three cards are required. Any other count shows nothing, and
        // _battleRandomEventElements must hold at least three elements.
        if(data.Count!=3)
            return;
        Trans_RandomEvent.gameObject.SetActive(true);
        Text_ActionTitle.SetLocalization("选择随机事件");
        
        await new WaitForSeconds(0.3f);
        
        // Picking a card hides the panel, resets every card, applies the picked event and restores
        // the title for the current ShowType.
        UnityAction<BattleRandomEventData> action = (o) =>
        {
            Trans_RandomEvent.gameObject.SetActive(false);
            _battleRandomEventElements.ForEach(a=>a.Reset());
            _TriggerRandomEventEffects(o);
            _UpdateTitleText(ShowType);
        };
        for (int i = 0; i < data.Count; i++)
        {
            _battleRandomEventElements[i].SetElement(data[i],action);
            // Cards appear one by one, 0.2 s apart.
            await new WaitForSeconds(0.2f);
        }
    }

   
#if OTHER_VERSION // uses BattleRole.Skills, BattleHelper.FightWave, InjectManager, IBattleActionService and the extend-action elements, which this version lacks; nothing calls it (this version lists skills in _ShowSkillSelectMenu, UIBattlePanel.SkillSelectMenu.cs)
    /// <summary>
    /// 显示技能列表
    /// </summary>
    private async Task UpdateBattleSkillElementsByBattleActionType(EBattleActionType type)
    {
        var showSkills = _heroRole.Skills
            .Where(o => o.Config != null && o.Config.ActionType == type && !o.Config.HideInSkillSelectList).ToList();
        // Escape is offered only in the Attack category, outside important battles, and only when
        // the fight is multi-performance or has at most three wave types.
        var showEscape = type == EBattleActionType.Attack && !BattleHelper.FightWave.IsImportantBattle() &&
                         (BattleHelper.FightContent.IsMultiPerformance || BattleHelper.FightWaveTypeCount <= 3);
        // With no skills and no escape, the category is left untouched.
        if (!showSkills.Any() && !showEscape)
        {
            return;
        }

        showSkills = showSkills.OrderBy(a => a.ShowPriority).ToList();

        var available = _heroRole.CurCan_Use_SkillID[(int)type];
        var usageRecord = _heroRole.CurCan_Use_SkillUseRecord;		//技能使用记录，每1个技能数量=本场战斗中剩余的对应技能使用次数

        List<SkillInfoElementData> screenedShowSkills = null;
        // Attack and Defend list only skills whose PerSecCostValue is 0. Skills that cannot be
        // used now are listed only when _showUnselectableSkills is set.
        if (type is EBattleActionType.Attack or EBattleActionType.Defend)
        {
            //筛选出可被使用的技能
            screenedShowSkills =
                showSkills.Where(a => a.PerSecCostValue == 0).Select(a => new { a.Index, a.SkillID })
                    .Select(o => new SkillInfoElementData(o.SkillID, available.Contains(o.Index),
                        _heroRole.DicRoleSkillStrengthenNumRecord[o.Index]))
                    .Where(a => a.Available||_showUnselectableSkills)
                    .ToList();
        }
        else
        {
            // Because && binds tighter than ||, a skill is listed when any of these holds:
            // unselectables are hidden and it has a per-second cost; it is usable now; or it has
            // no per-second cost and uses remain in the usage record.
            screenedShowSkills = showSkills.Where(a=>!_showUnselectableSkills&&a.PerSecCostValue != 0 ||
                                                   available.Contains(a.Index) ||
                                                   (a.PerSecCostValue == 0 &&
                                                    usageRecord.ContainsKey(a.Index) &&
                                                    usageRecord[a.Index] > 0))
                .Select(a => new { a.Index, a.SkillID })
                .Select(o => new SkillInfoElementData(o.SkillID, available.Contains(o.Index),
                    _heroRole.DicRoleSkillStrengthenNumRecord[o.Index]))
                .ToList();
        }

        // Any category other than the four listed throws.
        var skillElements = type switch
        {
            EBattleActionType.Attack => Trans_BattleAttackSkillElement,
            EBattleActionType.Defend => Trans_BattleDefendSkillElement,
            EBattleActionType.Ability => Trans_BattleAbilitySkillElement,
            EBattleActionType.Item => Trans_BattleItemSkillElement,
            _ => throw new ArgumentOutOfRangeException()
        };
        bool first = true;
        bool setParentActive = false;
        int index = 0;
        //设置从左往右顺序
        for (int i = 0; i < screenedShowSkills.Count; i++)
        {
            var skill = screenedShowSkills[i];
            // Each slot is revealed 0.2 s after the previous one.
            await new WaitForSeconds(0.2f);
            if (first)
            {
                foreach (var t in skillElements)
                {
                    if(index==i) continue;      //留一个用作模板复制
                    // On the first pass the existing slots are filled in order, and i advances
                    // with each filled slot. Slots left over are hidden.
                    if (i < screenedShowSkills.Count)
                    {
                        if (!setParentActive)
                        {
                            // The shared parent is activated once, the first time a slot is
                            // filled.
                            t.transform.parent.gameObject.SetActive(true);
                            setParentActive = true;
                        }
                        t.RefreshSelectState(screenedShowSkills[i]);
                        t.gameObject.SetActive(true);
                        ++i;
                    }
                    else
                    {
                        t.gameObject.SetActive(false);
                    }
                }

                first = false;
                --i;
            }
            else
            {
                // A further slot is cloned from the kept template slot under the same parent.
                var w = Instantiate(skillElements[index], skillElements[index].transform.parent);
                w.RefreshSelectState(skill);
                w.gameObject.SetActive(true);
            }
        }

        //添加一个逃跑选项到攻击面板
        if (type == EBattleActionType.Attack && !showEscape && _showUnselectableSkills)
        {
            var availableList = InjectManager.GetService<IBattleActionService>()
                .GetAvailableBattleEndSkills(BattleHelper.FightContent.HeroRole);
            if (availableList.Exists(a => a.Type == BattleEndSkillType.Run))
            {
                showEscape = true;
            }
        }

        //逃跑技能
        if (showEscape)
        {
            var availableList = InjectManager.GetService<IBattleActionService>()
                .GetAvailableBattleEndSkills(BattleHelper.FightContent.HeroRole);
            var run = availableList.FirstOrDefault(a => a.Type == BattleEndSkillType.Run);
            // The first child of the extend-action parent is cloned as the template, so that
            // parent must always have at least one child.
            UIBattleExtendActionSelectElement go =
                Instantiate(Trans_BattleExtendActionSelectionElementParent.GetChild(0))
                    .GetComponent<UIBattleExtendActionSelectElement>();
            // Passing false keeps the clone's local position and scale under the new parent,
            // rather than its world placement.
            go.transform.SetParent(Trans_BattleExtendActionSelectionElementParent, false);
            // The entry is created even when Run is not available; run.Available controls whether
            // it can be selected, and run.Cost is shown.
            go.RefreshSelectState(new
                BattleExtendActionSelectElement(Singleton<LocalizationHandler>.Instance.GetGlobalValue("逃跑"), run.Available,
                    run.Cost)
            {
                Data = new EscapeExtendActionData(),
                BattleRole = BattleHelper.FightContent.HeroRole,
                ExtendType=BattleExtendActionType.Escape
            });
            Trans_BattleExtendActionSelectionElementParent.gameObject.SetActive(true);
        }
    }
#endif

    #region SkillSelection

    #region 技能范围选择

    /// <summary>
    /// 此集合包含使用物品时不可选择作为目标的角色
    /// </summary>
    List<Game.BattleRole> _itemUsageTargets=new();

    private float _actionButtonPosOffset = 4f;

    private List<Game.BattleRole> _allNeedSelectRole = new();

    private Dictionary<Game.BattleRole, int> _rolePosRecord = new();
    
    #endregion
    
    #region 技能选择面板

    private List<UICheckDetailElement> _checkDetailElements = new();

    private List<Transform> _checkLineElements = new();

    #endregion

    #endregion

    #region BattleEnhanceSelect

    private List<UIBattleEnhanceSelectElement> _battleEnhanceSelectElements=new();
    
    private List<BattleEnhanceRecordData> _curWaveData=new();

    #endregion
}
