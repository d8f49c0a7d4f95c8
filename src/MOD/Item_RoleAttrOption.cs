/*
 * Item effect that applies a list of attribute, extra-attribute and skill changes to the target's
 * Data, or reverses them when IsRemove is set. It snapshots each affected value first, so that
 * during the battle result stage it can log the difference between the new and old values. It
 * fires the heal-others trait at most once per battle when one role restores another's HP. It
 * raises the enemy san-reduction event when an enemy action lowered the target's current san.
 */
using ES3Internal;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MOD
{
    /// <summary>
    /// 人物属性修改
    /// </summary>
    [LabelText("修改人物属性")]
    public class Item_RoleAttrOption : ItemBaseOption
    {
        public List<ChangeAttrData> Datas = new List<ChangeAttrData>();

        public bool IsRemove = false;
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            BattleRole role = target as BattleRole;

            bool isSanReduce = false;
            bool haveHpRecover = false;
            //预记录数值变更
            Dictionary<ChangeAttrData, int> logRecord = new Dictionary<ChangeAttrData, int>();
            // Each entry is keyed by the first non-None kind among attribute, extra attribute and
            // skill, checked in that order. Entries where all three are None get no snapshot and
            // no log.
            for (int i = 0; i < Datas.Count; i++)
            {
                if (Datas[i].RoleAttr.Type != EHeroAttribute.None)
                {
                    logRecord[Datas[i]] = role.Data.GetAttributeValue(Datas[i].RoleAttr.Type);
                    continue;
                }

                if (Datas[i].RoleExAttr.Type != ERoleExtraAttribute.None)
                {
                    // An HP entry counts as recovery when its value text has no minus sign, so
                    // "20" counts but "-20" does not. This is judged from the config, not from the
                    // result.
                    if(Datas[i].RoleExAttr.Type == ERoleExtraAttribute.CurrentHp && !Datas[i].RoleExAttr.Value.Contains("-"))
                    {
                        haveHpRecover = true;
                    }

                    logRecord[Datas[i]] = role.Data.GetRoleExtraAttrValue(Datas[i].RoleExAttr.Type);
                    continue;
                }

                if (Datas[i].RoleSkill.Type != EExploreSkill.None)
                {
                    logRecord[Datas[i]] = role.Data.GetSkillValue(Datas[i].RoleSkill.Type);
                    continue;
                }
            }
           
            // When the item has IsRepiringOldItemEffect set, both show flags passed to ChangeAttr
            // are false.
            bool isShowLog = !item.IsRepiringOldItemEffect;
            // ChangeAttr's first argument is true to apply and false to remove, so IsRemove flips
            // the direction of the same Datas.
            await role.Data.ChangeAttr(!IsRemove, Datas, item.SourceKey, isShowLog, isShowLog, source);
            // The battle record key limits the heal-others trait to once per battle. It fires only
            // when source restores HP to a different role and the fight has CreateInfo.
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.CreateInfo != null && source != target && haveHpRecover && !BattleHelper.FightContent.HaveBattleRecord(BattleFightContent.HEAL_TRAIT_TRIGGER_RECORD_KEY))
            {
                await TraitHelper.TriggerConceptTrait(source, EConceptTraitTrigger.HealOtherInBattle,0,0, BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                BattleHelper.FightContent.AddBattleRecord(BattleFightContent.HEAL_TRAIT_TRIGGER_RECORD_KEY);
            }

            //结算输出记录
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage && BattleHelper.FightContent.LogRecorder != null)
            {
                foreach (var record in logRecord)
                {
                    LocalizationKeyData name = new LocalizationKeyData();
                    // changeValue holds the value read before ChangeAttr, so targetValue -
                    // changeValue is the change. For example, san 50 before and 42 after logs -8
                    // and sets isSanReduce.
                    int changeValue = record.Value;
                    int targetValue = 0;
                    if(record.Key.RoleAttr.Type != EHeroAttribute.None)
                    {
                        name = BattleHelper.GetLocalizationKeyData(record.Key.RoleAttr.Type);
                        targetValue = role.Data.GetAttributeValue(record.Key.RoleAttr.Type);
                    }
                    else
                    {
                        if (record.Key.RoleExAttr.Type != ERoleExtraAttribute.None)
                        {
                            name = BattleHelper.GetLocalizationKeyData(record.Key.RoleExAttr.Type);
                            targetValue = role.Data.GetRoleExtraAttrValue(record.Key.RoleExAttr.Type);
                            if (record.Key.RoleExAttr.Type == ERoleExtraAttribute.CurrentSan && targetValue - changeValue < 0)
                            {
                                isSanReduce = true;
                            }
                        }
                        else
                        {
                            if (record.Key.RoleSkill.Type != EExploreSkill.None)
                            {
                                name = BattleHelper.GetLocalizationKeyData(record.Key.RoleSkill.Type);
                                targetValue = role.Data.GetSkillValue(record.Key.RoleSkill.Type);
                            }
                        }
                    }

                    BattleSkillEffectLogData logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ValueChange };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData,target, name, targetValue - changeValue);
                }
            }


            // The event is raised only in battle, and only when three things hold: the target's
            // current san dropped, that drop was logged in the result stage, and source is a
            // different, non-allied role.
            bool sourceAlly = BattleHelper.CheckAlly(source, target);
            //自身消耗san
            if (BattleHelper.IsInBattle && isSanReduce && !sourceAlly && source != target)
            {
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.BattleSelfSanReduceByEnemyAction, target);
            }
        }

        public override string GetOptionLocalization()
        {
            return BattleHelper.GetAttrChangeLocalization(Datas);
        }

        public override List<UIItemManagementNumDetailElementData> GetNumChangeData()
        {
            // Removal shows no number details, because the base returns null.
            if(IsRemove)
            {
                return base.GetNumChangeData();
            }
            else
            {
                return BattleHelper.GetNumChangeDataByChangeAttr(Datas);
            }
        }
    }

}
