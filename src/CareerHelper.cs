/*
 * Career focus-skill effects are fired for a trigger event across the hero's team and, during
 * battle, every living ally not already in that team. Each role has up to two focus-skill slots.
 * For each unlocked slot, a check definition and an effect definition are assembled from the
 * role's career and the shared career table in ResManager, and the check-and-trigger step runs
 * only when both are found. That step tests the trigger list and the condition, skips a clue
 * trigger that a slot has already handled, picks base or advanced options depending on whether the
 * role is originally good at the skill, and awaits each option in order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Game.SkillData;
using MOD;

public static class CareerHelper
{
    /// <summary>
    /// 触发所有队伍成员的职业专精技能效果
    /// </summary>
    public static async Task TriggerAllTeammatesCareerFocusSkillEffect(ECareerEffectTrigger trigger, params object[] args)
    {
        List<BattleRole> targets = BattleHelper.GetHeroTeamRoleList();
        // Allies are added only during battle, skipping dead ones and any already present, so no
        // role is triggered twice from one call. Roles are then processed one after another, each
        // awaited before the next.
        if (BattleHelper.IsInBattle)
        {
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                BattleRole role = BattleHelper.FightContent.Allies[i];
                if (!role.IsDeath && !targets.Contains(role))
                {
                    targets.Add(role);
                }
            }
        }
    
        for (int i = 0; i < targets.Count; i++)
        {
            await TriggerCareerFocusSkillEffect(targets[i], trigger, args);
        }
    }

    /// <summary>
    /// 触发职业专精技能效果
    /// </summary>
    public static async Task TriggerCareerFocusSkillEffect(this BattleRole role, ECareerEffectTrigger trigger, params object[] args)
    {
        if (role == null || trigger == ECareerEffectTrigger.None)
        {
            return;
        }
        
        if (role.Data == null || role.Data.Career == null || role.Data.CareerUnlockRecord == null)
        {
            return;
        }
        
        // 处理第一个专精技能
        CareerUnlockData focusSkill1Record = role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord;
        // A slot fires only when it is unlocked, has a positive UnlockIndex and has a skill
        // chosen. An index other than 1, 2 or 3 leaves checkData null, so the slot does nothing.
        if (focusSkill1Record.IsUnlock && focusSkill1Record.UnlockIndex > 0 && focusSkill1Record.FocusSkill != GamePlayEvent.EExploreSkill.None)
        {
            FocusSkillCheckData checkData = null;
            FocusSkillEffectData effectData = null;
            // Slot one takes its check data from the career entry matching UnlockIndex, and its
            // effect data from the shared table entry for the chosen skill.
            switch (focusSkill1Record.UnlockIndex)
            {
                case 1:
                    checkData = role.Data.Career.FocusSkillCheckData1;
                    break;
                case 2:
                    checkData = role.Data.Career.FocusSkillCheckData2;
                    break;
                case 3:
                    checkData = role.Data.Career.FocusSkillCheckData3;
                    break;
            }
            
            if (Singleton<ResManager>.Instance.CareerCommonData != null && Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas != null)
            {
                CareerFocusSkillData effectDataData = Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas.Find(o =>
                {
                    return o.Skill == focusSkill1Record.FocusSkill;
                });
                if (effectDataData != null)
                {
                    effectData = effectDataData.EffectData;
                }
            }
            
            if (checkData != null && effectData != null)
            {
                await CheckAndTriggerCareerFocusSkillEffect(role, trigger, focusSkill1Record.FocusSkill, checkData, effectData, false, args);
            }
        }
        
        // 处理第二个专精技能
        CareerUnlockData focusSkill2Record = role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord;
        if (focusSkill2Record.IsUnlock && focusSkill2Record.UnlockIndex > 0 && focusSkill2Record.FocusSkill != GamePlayEvent.EExploreSkill.None)
        {
            FocusSkillCheckData checkData = null;
            FocusSkillEffectData effectData = null;
            // Slot two is assembled the other way round: effect data comes from the career by
            // UnlockIndex, and check data from the shared table entry for the skill.
            switch (focusSkill2Record.UnlockIndex)
            {
                case 1:
                    effectData = role.Data.Career.FocusSkillEffectData1;
                    break;
                case 2:
                    effectData = role.Data.Career.FocusSkillEffectData2;
                    break;
                case 3:
                    effectData = role.Data.Career.FocusSkillEffectData3;
                    break;
            }
            
            if (Singleton<ResManager>.Instance.CareerCommonData != null && Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas != null)
            {
                CareerFocusSkillData checkDataData = Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas.Find(o =>
                {
                    return o.Skill == focusSkill2Record.FocusSkill;
                });
                if (checkDataData != null)
                {
                    checkData = checkDataData.CheckData;
                }
            }
            
            if (checkData != null && effectData != null)
            {
                await CheckAndTriggerCareerFocusSkillEffect(role, trigger, focusSkill2Record.FocusSkill, checkData, effectData, true, args);
            }
        }
    }
    
    /// <summary>
    /// 检查并触发职业专精技能效果
    /// </summary>
    public static async Task CheckAndTriggerCareerFocusSkillEffect(BattleRole role, ECareerEffectTrigger trigger, GamePlayEvent.EExploreSkill skill, FocusSkillCheckData checkData, FocusSkillEffectData effectData, bool isFocukSkill2, params object[] args)
    {
        if (role == null || role.Data == null || role.Data.Career == null)
        {
            return;
        }

        bool canTrigger = false;
        if (checkData != null && checkData.Triggers != null && checkData.Triggers.Contains(trigger) && checkData.CheckData != null)
        {
            //如果是线索收集猎手，要多检测一个线索类型
            bool isReigster = true;
            // For GetClue, args[0] is the clue id. A clue already recorded for this slot blocks
            // the trigger. Each slot keeps a separate list, so one clue can fire each slot once.
            if (trigger == ECareerEffectTrigger.GetClue && args != null)
            {
                string id = args[0].ToString();
                if (role.Data.CareerUnlockRecord != null)
                {
                    if (isFocukSkill2)
                    {
                        if (role.Data.CareerUnlockRecord.FocusSkill2ClueRecord.Contains(id))
                        {
                            isReigster = false;
                        }
                    }
                    else
                    {
                        if (role.Data.CareerUnlockRecord.FocusSkill1ClueRecord.Contains(id))
                        {
                            isReigster = false;
                        }
                    }
                }
            }
            
            // IsReach receives the role data and the raw args. If the trigger is missing from
            // Triggers, or CheckData is absent, canTrigger stays false.
            canTrigger = checkData.CheckData.IsReach(role.Data, null, args) && isReigster;
        }
        
        if (canTrigger && effectData != null)
        {
            // Roles originally good at the skill run AdvanceOpts; all other roles run BaseOpts.
            bool originGoodAtWordCard = role.Data.IsOriginGoodAtSkill(skill);
            List<CareerBaseOption> realOpts = new List<CareerBaseOption>();
            if (!originGoodAtWordCard)
            {
                realOpts.AddRange(effectData.BaseOpts);
            }
            else
            {
                realOpts.AddRange(effectData.AdvanceOpts);
            }

            //然后触发
            await realOpts.TriggerOpts(role, args);
            
            // The clue id is recorded only after the options finish. For example, clue "c1" fires
            // slot one and is then stored, so a second GetClue with "c1" is blocked for that slot.
            if (trigger == ECareerEffectTrigger.GetClue && args != null)
            {
                string id = args[0].ToString();
                if (role.Data.CareerUnlockRecord != null)
                {
                    if (isFocukSkill2)
                    {
                        role.Data.CareerUnlockRecord.FocusSkill2ClueRecord.Add(id);
                    }
                    else
                    {
                        role.Data.CareerUnlockRecord.FocusSkill1ClueRecord.Add(id);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Options run sequentially, each awaited before the next starts. Null entries are skipped, and
    /// a null list does nothing.
    /// </summary>
    public static async Task TriggerOpts(this List<CareerBaseOption> opts, BattleRole target, object[] args = null)
    {
        if (opts == null)
        {
            return;
        }

        for (int i = 0; i < opts.Count; i++)
        {
            if (opts[i] != null)
            {
                await opts[i].Run(target, args);
            }
        }
    }
}
