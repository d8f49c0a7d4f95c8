/*
 * Reward option that changes base attributes, extra attributes or skills on each target from
 * GetTargets. It works either from a list of fixed changes or from a fraction of one stat's
 * maximum. For every change it reads the value before, awaits Data.ChangeAttr, reads the value
 * after, and writes the difference to the fight's log recorder while a battle is running.
 * ChangeByValue is checked first, so it wins if both flags are set; with neither set, Run changes
 * nothing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 【Task化】配置【战斗触发机制】奖励选项 数值变化
    /// </summary>
    [LabelText("数据变化")]
    public class BattleRandomEvent_ChangeValueOption : BattleRandomEventBaseOption
    {
        /// <summary>
        /// The editor hides each mode flag while the other is on, so normally only one mode is
        /// chosen.
        /// </summary>
        [ShowIf("@ChangeByPercent == false"), LabelText("按数值变化")]
        public bool ChangeByValue;
        
        [ShowIf("@ChangeByValue == false"), LabelText("按比例变化")]
        public bool ChangeByPercent;
        
        [ShowIf("@ChangeByValue == true")]
        [LabelText("数值变化列表")]
        public List<ChangeAttrData> Datas = new List<ChangeAttrData>();
        
        /// <summary>
        /// Percent mode uses only one of the three stat fields; the ShowIf conditions hide the
        /// others once one is set, and Run takes Attribute first, then ExtraAttribute, then Skill.
        /// </summary>
        [ShowIf("@ChangeByPercent == true && ExtraAttribute == ERoleExtraAttribute.None && Skill == EExploreSkill.None")]
        [LabelText("基础属性")]
        public EHeroAttribute Attribute;
        
        [ShowIf("@ChangeByPercent == true && Attribute == EHeroAttribute.None && Skill == EExploreSkill.None")]
        [LabelText("额外属性")]
        public ERoleExtraAttribute ExtraAttribute;
        
        [ShowIf("@ChangeByPercent == true && Attribute == EHeroAttribute.None && ExtraAttribute == ERoleExtraAttribute.None")]
        [LabelText("技能")]
        public EExploreSkill Skill;
        
        /// <summary>
        /// Fraction of the chosen stat's maximum, from -1 to 1; a negative value gives a negative
        /// change amount.
        /// </summary>
        [ShowIf("@ChangeByPercent == true"), Range(-1, 1f)]
        public float Percent;
        
        [LabelText("目标类型")]
        public ETargetType TargetType;
        
        public override async Task Run(BattleRole role)
        {
            // With no source role there is no side to target from, so nothing changes.
            if (role == null)
            {
                return;
            }

            var targets = GetTargets(role, TargetType);
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                
                if (ChangeByValue)
                {
                    // Snapshot of each listed stat before the change, keyed by its entry, so the
                    // log can show the net change after ChangeAttr applies the whole list.
                    var logRecord = new Dictionary<ChangeAttrData, int>();
                    for (int j = 0; j < Datas.Count; j++)
                    {
                        // Each entry is classed by its first type that is not None, in the order
                        // base attribute, extra attribute, skill; an entry with all three None is
                        // not recorded and so is never logged.
                        if (Datas[j].RoleAttr.Type != EHeroAttribute.None)
                        {
                            logRecord[Datas[j]] = target.Data.GetAttributeValue(Datas[j].RoleAttr.Type);
                        }
                        else if (Datas[j].RoleExAttr.Type != ERoleExtraAttribute.None)
                        {
                            logRecord[Datas[j]] = target.Data.GetRoleExtraAttrValue(Datas[j].RoleExAttr.Type);
                        }
                        else if (Datas[j].RoleSkill.Type != EExploreSkill.None)
                        {
                            logRecord[Datas[j]] = target.Data.GetSkillValue(Datas[j].RoleSkill.Type);
                        }
                    }
                    // The whole list is applied in one awaited call, after every before-value has
                    // been read.
                    await target.Data.ChangeAttr(true, Datas);
                    
                    // Logging happens only in battle with a recorder present; outside a battle the
                    // change is still applied.
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                    {
                        foreach (var log in logRecord)
                        {
                            LocalizationKeyData attrName = new LocalizationKeyData();
                            int preValue = log.Value;
                            int value = 0;
                            if (log.Key.RoleAttr.Type != EHeroAttribute.None)
                            {
                                attrName = BattleHelper.GetLocalizationKeyData(log.Key.RoleAttr.Type);
                                value = target.Data.GetAttributeValue(log.Key.RoleAttr.Type);
                            }
                            else if (log.Key.RoleExAttr.Type != ERoleExtraAttribute.None)
                            {
                                attrName = BattleHelper.GetLocalizationKeyData(log.Key.RoleExAttr.Type);
                                value = target.Data.GetRoleExtraAttrValue(log.Key.RoleExAttr.Type);
                            }
                            else if (log.Key.RoleSkill.Type != EExploreSkill.None)
                            {
                                attrName = BattleHelper.GetLocalizationKeyData(log.Key.RoleSkill.Type);
                                value = target.Data.GetSkillValue(log.Key.RoleSkill.Type);
                            }
                            
                            BattleSkillEffectLogData logData = new BattleSkillEffectLogData()
                            {
                                LogType = EBattleLogType.BattleSkill,
                                EffectType = EBattleLogEffectType.ValueChange,
                            };
                            // The logged change is after minus before; for example, 40 before and
                            // 55 after logs 15.
                            BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, attrName, value - preValue);
                        }
                    }
                }
                else if (ChangeByPercent)
                {
                    ChangeAttrData data = new ChangeAttrData();
                    LocalizationKeyData attrName = new LocalizationKeyData();
                    int preValue = 0;
                    int value = 0;
                    if (Attribute != EHeroAttribute.None)
                    {
                        attrName = BattleHelper.GetLocalizationKeyData(Attribute);
                        preValue = target.Data.GetAttributeValue(Attribute);
                        // The amount is the stat's maximum times Percent, rounded up: a maximum of
                        // 100 with Percent -0.15 gives -15, and a maximum of 7 with 0.5 gives 3.5,
                        // which rounds up to 4 (with -0.5 it gives -3.5, which rounds up to -3).
                        var max = Mathf.CeilToInt((float)target.Data.Attribute.GetMaxValue(Attribute) * Percent);
                        data = new ChangeAttrData(Attribute, max.ToString(), false);
                        await target.Data.ChangeAttr(true, data);
                        // Reading the value back after the await makes the logged change the
                        // stat's actual change rather than the requested amount.
                        value = target.Data.GetAttributeValue(Attribute);
                    }
                    else if (ExtraAttribute != ERoleExtraAttribute.None)
                    {
                        attrName = BattleHelper.GetLocalizationKeyData(ExtraAttribute);
                        preValue = target.Data.GetRoleExtraAttrValue(ExtraAttribute);
                        var max = Mathf.CeilToInt((float)target.Data.GetRoleExtraAttrMaxValue(ExtraAttribute) * Percent);
                        data = new ChangeAttrData(ExtraAttribute, max.ToString(), false);
                        await target.Data.ChangeAttr(true, data);
                        value = target.Data.GetRoleExtraAttrValue(ExtraAttribute);
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        attrName = BattleHelper.GetLocalizationKeyData(Skill);
                        preValue = target.Data.GetSkillValue(Skill);
                        int max = 0;
                        max = Mathf.CeilToInt((float)target.Data.GetSkillMaxValue(Skill) * Percent); 
                        data = new ChangeAttrData(Skill, max.ToString(), false);
                        await target.Data.ChangeAttr(true, data);
                        value = target.Data.GetSkillValue(Skill);
                    }
                    
                    // If none of the three stat fields is set, preValue and value both stay 0, so
                    // a zero change is still logged under a default LocalizationKeyData name.
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                    {
                        BattleSkillEffectLogData logData = new BattleSkillEffectLogData()
                        {
                            LogType = EBattleLogType.BattleSkill,
                            EffectType = EBattleLogEffectType.ValueChange,
                        };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, attrName, value - preValue);
                    }
                }
            }
        }
    }
}
