/*
 * Drives the battle panel's dice display and its battle log. The dice methods show results on each
 * role's HUD, wait fixed delays, then hide or clear them and refresh skill icons through
 * UpdateSkillIconShowOnDiceAnimFinish. The check-resolving paths also raise SkillCheckOver, fire
 * equipment UseSkill effects for skill checks, and apply after-check buff effects through
 * _TriggerAfterDiceCheckBuffEffect. Compare outcomes come from BattleHelper.GetLevel. The log
 * method rebuilds pooled elements from the fight's log recorder, one per round, and then scrolls
 * to the newest entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System.Threading.Tasks;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// Shows and resolves a batch of dice results one entry at a time. Each entry gets a 0.1 s
    /// pause, and the batch ends with a 1 s pause.
    /// </summary>
    public async Task CreateDiceElement(List<BattleDiceData> list, bool isCompare)
    {
        // HUD dice are reset once, before any entry is shown, and only for the two roles of the
        // first entry. Roles that appear only in later entries are not reset here.
        if (list.Count >= 1)
        {
            BattleDiceData data = list[0];
            var source = data.SelfData;
            var target = data.TargetData;
            if (source != null &&
                source.Role != null &&
                source.Role.Model != null &&
                source.Role.Model.Hud != null)
            {
                source.Role.Model.Hud.ResetDiceElement();
            }
            if (target != null &&
                target.Role != null &&
                target.Role.Model != null &&
                target.Role.Model.Hud != null)
            {
                target.Role.Model.Hud.ResetDiceElement();
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            var data = list[i];
            // Either role stays null when its data or its role is missing. Later steps skip the
            // HUD display and buff work for a null role.
            Game.BattleRole source = null;
            Game.BattleRole target = null;
            if (data.SelfData != null && data.SelfData.Role != null)
            {
                source = data.SelfData.Role;
            }
            if (data.TargetData != null && data.TargetData.Role != null)
            {
                target = data.TargetData.Role;
            }
            // Negative check values are clamped in place, so a -3 reaches the HUD, the events and
            // the buffs as 0. The caller's data is changed too.
            if (data.SelfData != null && data.SelfData.CheckValue < 0)
            {
                data.SelfData.CheckValue = 0;
            }
            if (data.TargetData != null && data.TargetData.CheckValue < 0)
            {
                data.TargetData.CheckValue = 0;
            }
            if (source != null && source.Model != null && source.Model.Hud != null)
            {
                // Both HUD calls get list.Count + 1 and the opposite side's data, so each HUD
                // receives its own roll together with the other side's.
                source.Model.Hud.ShowBattleDice(data.SelfData, list.Count + 1, data.TargetData, isCompare);
            }
            // 非比拼且目标未死亡时显示
            if (!data.IsCompare && target != null && !target.IsDeath && target.Model != null && target.Model.Hud != null)
            {
                target.Model.Hud.ShowBattleDice(data.TargetData, list.Count + 1, data.SelfData, isCompare);
            }
            // These stay None outside a compare, so non-compare buff effects receive no win or
            // loss.
            EDiceResult sourceResult = EDiceResult.None;
            EDiceResult targetResult = EDiceResult.None;
            if (isCompare)
            {
                if (data.SelfData != null)
                {
                    Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.SkillCheckOver, source, (int)data.SelfData.CheckType, data.SelfData.CheckId, (int)data.SelfData.Result); //完成检定骰点时触发
                }
                if (source != null && data.SelfData != null && data.SelfData.CheckType == EDiceValueType.Skill)
                {
                    source.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill);
                }
                // In a compare, the target is reported separately only when it is a different
                // role. A role compared against itself therefore gets one SkillCheckOver and one
                // equipment trigger.
                if (data.TargetData != null && data.TargetData.Role != null && data.TargetData.Role != source)
                {
                    Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.SkillCheckOver, target, (int)data.TargetData.CheckType, data.TargetData.CheckId, (int)data.TargetData.Result); //完成检定骰点时触发
                    if (data.TargetData.CheckType == EDiceValueType.Skill)
                    {
                        target.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill);
                    }
                }
                if (data.SelfData != null && data.TargetData != null)
                {
                    // The source wins only with a strictly higher level. With levels 2 and 2, the
                    // else branch gives the source Fail and the target Success. If either side's
                    // data is null, both results stay None.
                    if (BattleHelper.GetLevel(data.SelfData.Result) > BattleHelper.GetLevel(data.TargetData.Result))
                    {
                        sourceResult = EDiceResult.Success;
                        targetResult = EDiceResult.Fail;
                    }
                    else
                    {
                        sourceResult = EDiceResult.Fail;
                        targetResult = EDiceResult.Success;
                    }
                }
            }
            else
            {
                if (data.SelfData != null)
                {
                    Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.SkillCheckOver, source, (int)data.SelfData.CheckType, data.SelfData.CheckId, (int)data.SelfData.Result); //完成检定骰点时触发
                }
                if (source != null && data.SelfData != null && data.SelfData.CheckType == EDiceValueType.Skill)
                {
                    source.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill);
                }
                // Unlike the compare branch, the target event fires whenever TargetData exists,
                // even when its role is the source or is null. Only the equipment trigger checks
                // for a role.
                if (data.TargetData != null)
                {
                    Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.SkillCheckOver, target, (int)data.TargetData.CheckType, data.TargetData.CheckId, (int)data.TargetData.Result); //完成检定骰点时触发
                    if (target != null && data.TargetData.CheckType == EDiceValueType.Skill)
                    {
                        target.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill);
                    }
                }
            }
            // The pause separates the events above from the buff effects below. The source's buff
            // pass is awaited before the target's starts.
            await new WaitForSeconds(0.1f);
            if (source != null)
            {
                // A non-null source implies that SelfData is set, so reading its CheckType here
                // cannot hit a null SelfData.
                await _TriggerAfterDiceCheckBuffEffect(source, data.SelfData, isCompare, data.SelfData.CheckType == EDiceValueType.Custom, sourceResult);
            }
            if (target != null)
            {
                await _TriggerAfterDiceCheckBuffEffect(target, data.TargetData, isCompare, data.TargetData.CheckType == EDiceValueType.Custom, targetResult);
            }
        }
        await new WaitForSeconds(1f);
    }

    /// <summary>
    /// Shows one result's HUD dice for 1.5 s, hides them, then refreshes skill icons for that
    /// result.
    /// </summary>
    public async Task PlayDiceAnim(DiceResultData target, bool ignoreDeath = false)
    {
        if(target != null)
            ActiveHUDNormalDice(true, target, ignoreDeath);
        await new WaitForSeconds(1.5f);
        if(target != null)
            ActiveHUDNormalDice(false, target, ignoreDeath);
        UpdateSkillIconShowOnDiceAnimFinish(new List<DiceResultData>() { target });
    }
    /// <summary>
    /// List form of the overload above, with the same 1.5 s show-and-hide cycle applied to every
    /// target.
    /// </summary>
    public async Task PlayDiceAnim(List<DiceResultData> targets, bool ignoreDeath = false)
    {
        if(targets != null)
            ActiveHUDNormalDice(true, targets, ignoreDeath);
        await new WaitForSeconds(1.5f);
        if (targets != null)
            ActiveHUDNormalDice(false, targets, ignoreDeath);
        UpdateSkillIconShowOnDiceAnimFinish(targets);
    }

    public async Task PlayDiceAnim(DiceResultData source, List<DiceResultData> targets, bool ignoreDeath = false)
    {
        // The source's dice appear only if it made a check other than None, and they appear 0.2 s
        // before the targets'. A shown source therefore stays up 1.7 s, against the targets' 1.5
        // s.
        if(source != null && source.CheckType != EDiceValueType.None)
        {
            ActiveHUDNormalDice(true, source, ignoreDeath);
            await new WaitForSeconds(0.2f);
        }
        if (targets != null)
        {
            ActiveHUDNormalDice(true, targets, ignoreDeath);
        }
        await new WaitForSeconds(1.5f);
        ActiveHUDNormalDice(false, source, ignoreDeath);
        if (targets != null)
        {
            ActiveHUDNormalDice(false, targets, ignoreDeath);
        }
        // The source goes first, followed by any targets, so icons refresh for every participant
        // in one call.
        List<DiceResultData> results = new List<DiceResultData>();
        results.Add(source);
        if (targets != null)
        {
            results.AddRange(targets);
        }
        UpdateSkillIconShowOnDiceAnimFinish(results);
    }


    /// <summary>
    /// selfCompare picks whose HUD shows both dice: the source's when true, the target's when
    /// false. If either data is null, or the chosen HUD is missing, the method returns before any
    /// events or effects.
    /// </summary>
    public async Task PlayCompareDiceAnim(DiceResultData sourceData, DiceResultData targetData, bool selfCompare)
    {
        if (sourceData != null && targetData != null)
        {
            if (selfCompare)
            {
                if(sourceData.Role == null || sourceData.Role.Model == null || sourceData.Role.Model.Hud == null)
                    return;
                sourceData.Role.Model.Hud.ShowSkillCompareDice(sourceData, targetData);
            }
            else
            {
                if(targetData.Role == null || targetData.Role.Model == null || targetData.Role.Model.Hud == null)
                    return;
                targetData.Role.Model.Hud.ShowSkillCompareDice(sourceData, targetData);
            }
            // Both dice stay on the chosen HUD for 1.8 s. The clear below uses the same HUD that
            // was chosen above.
            await new WaitForSeconds(1.8f);
            if(selfCompare)
            {
                sourceData.Role.Model.Hud.ClearDiceShow();
            }
            else
            {
                targetData.Role.Model.Hud.ClearDiceShow();
            }
            // Dice counts are cleared on both sides before the icons refresh and before the
            // outcome is resolved.
            sourceData.ClearDiceCount();
            targetData.ClearDiceCount();
            UpdateSkillIconShowOnDiceAnimFinish(new List<DiceResultData> { sourceData, targetData });
            // Unlike CreateDiceElement, every event and effect here is awaited, so the source's
            // report, equipment and buffs finish before the target's start.
            await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.SkillCheckOver, sourceData.Role, (int)sourceData.CheckType, sourceData.CheckId, (int)sourceData.Result); //完成检定骰点时触发
            if(sourceData.CheckType == EDiceValueType.Skill)
            {
                await sourceData.Role.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill);
            }
            EDiceResult sourceResult = EDiceResult.None;
            EDiceResult targetResult = EDiceResult.None;
            // Ties go to the target, as in CreateDiceElement.
            if (BattleHelper.GetLevel(sourceData.Result) > BattleHelper.GetLevel(targetData.Result))
            {
                sourceResult = EDiceResult.Success;
                targetResult = EDiceResult.Fail;
            }
            else
            {
                sourceResult = EDiceResult.Fail;
                targetResult = EDiceResult.Success;
            }
            await _TriggerAfterDiceCheckBuffEffect(sourceData.Role, sourceData, true, sourceData.CheckType == EDiceValueType.Custom, sourceResult);
            // A self-compare resolves only the source side, so that role gets one event, one
            // equipment trigger and one buff pass.
            if (targetData.Role != sourceData.Role)
            {
                await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_GamePlay>(EGameEvent_GamePlay.SkillCheckOver, targetData.Role, (int)targetData.CheckType, targetData.CheckId, (int)targetData.Result); //完成检定骰点时触发 
                if(targetData.CheckType == EDiceValueType.Skill)
                {
                    await targetData.Role.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill);
                }
                await _TriggerAfterDiceCheckBuffEffect(targetData.Role, targetData, true, targetData.CheckType == EDiceValueType.Custom, targetResult);
            }
        }
    }

    /// <summary>
    /// Rebuilds the log view from scratch. Old elements are cleared, then one pooled element is
    /// added per round of the recorder's table, in the table's enumeration order.
    /// </summary>
    async Task _UpdateBattleLogMessage()
    {
        ClearLogElements();
        if(BattleHelper.FightContent.LogRecorder != null && BattleHelper.FightContent.LogRecorder.AllLogTable.Count > 0) //战斗记录加载
        {
            Trans_EmptyBattleLog.gameObject.SetActive(false);
            foreach (var roundKV in BattleHelper.FightContent.LogRecorder.AllLogTable)
            {
                var logElement = Pool_BattleLogElement.Alloc<BattleLogElement>(null);
                string content = "";
                // Empty log strings are skipped. A newline follows each entry except the one at
                // the last index. So logs "A", "", "B" give "▶ A" and "▶ B" on two lines, with a
                // non-breaking space after each arrow.
                if(roundKV.Value != null && roundKV.Value.Count > 0)
                {
                    for(int i = 0; i < roundKV.Value.Count; i++)
                    {
                        var roundLog = roundKV.Value[i].GetLogString();
                        if (!string.IsNullOrEmpty(roundLog))
                        {
                            content += "▶" + "\u00A0" + roundLog;
                            if (i < roundKV.Value.Count - 1)
                            {
                                content += "\n";
                            }
                        }
                    }
                }
                // The localized round prompt serves as a format string, with the round key as its
                // argument.
                string title = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("回合提示", ""), roundKV.Key);
                logElement.SetElement(title, content);
                _logElements.Add(logElement);
            }
            // Waiting to the end of the frame lets the new elements lay out before the scroll
            // position is set. Position 0 then refers to the new content height.
            await new WaitForEndOfFrame();
            Trans_BattleLogScroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;//自动定位到底部
        }
        else
        {
            // With no recorder, or a recorder with no rounds, the empty-state object and its
            // localized text are shown instead.
            Trans_EmptyBattleLog.gameObject.SetActive(true);
            Text_EmptyText.text = Singleton<LocalizationHandler>.Instance.GetValue("暂无战斗记录", "");
        }
    }

}
