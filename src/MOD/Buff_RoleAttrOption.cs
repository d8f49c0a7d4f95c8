/*
 * Changes attributes, extra attributes and skills of buff targets, and reverts them on removal.
 * OnAction clones Datas and may scale every entry by one multiplier: the buff layer, the count of
 * matching buffs on the role passed in, a layer change from paramArgs, or the number of good-at
 * skills at 90 or more. It then applies the list per target through _AvgShowHpTip when the
 * text-mode check passes, and through ChangeAttr otherwise. In battle with a log recorder each
 * entry's change is logged, and a SAN drop caused by a non-ally other role raises a game event.
 * OnRemove reverses the unscaled Datas; IsRemove makes OnAction call OnRemove instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using GamePlayEvent;
using Random = UnityEngine.Random;

namespace MOD
{
    /// <summary>
    /// 修改人物属性
    /// </summary>
    [LabelText("修改人物属性")]
    public class Buff_RoleAttrOption : BaseBuffOption
    {
        [LabelText("生效目标")] public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        /// <summary>
        /// Template entries: OnAction scales and applies clones of them, while OnRemove hands these
        /// entries themselves to ChangeAttr.
        /// </summary>
        public List<ChangeAttrData> Datas = new List<ChangeAttrData>();
        /// <summary>
        /// The ShowIf rules make the four multiplier modes exclusive in the inspector; in code they
        /// are tried in the order IsBuffLayer, IsBuffType, ChangeByBuffLayerChange,
        /// ChangeByMaxGoodAtSkillCount, and only the first one set applies.
        /// </summary>
        [LabelText("开启buff层数影响")]
        [ShowIf("@IsBuffType == false && ChangeByBuffLayerChange == false && ChangeByMaxGoodAtSkillCount == false")]
        public bool IsBuffLayer;
        [LabelText("开启buff类型影响")]
        [ShowIf("@IsBuffLayer == false && ChangeByBuffLayerChange == false && ChangeByMaxGoodAtSkillCount == false")]
        public bool IsBuffType;
        [LabelText("buff 类型")]
        [ShowIf("@IsBuffType == true && IsBuffLayer == false && ChangeByBuffLayerChange == false && ChangeByMaxGoodAtSkillCount == false")]
        public EBuffEffectType BuffEffectType;
        /// <summary>
        /// Caps the matching-buff count used as the multiplier; zero or less means no cap.
        /// </summary>
        [LabelText("最大倍数限制")]
        [ShowIf("@IsBuffType == true && IsBuffLayer == false && ChangeByBuffLayerChange == false && ChangeByMaxGoodAtSkillCount == false")]
        public int MaxCount;
        [LabelText("根据buff层数变化修改（只能与层数变化trigger搭配）")]
        [ShowIf("@IsBuffType == false && IsBuffLayer == false && ChangeByMaxGoodAtSkillCount == false")]
        public bool ChangeByBuffLayerChange;
        [LabelText("根据达到90的本职技能数量修改")]
        [ShowIf("@IsBuffType == false && IsBuffLayer == false && ChangeByBuffLayerChange == false")]
        public bool ChangeByMaxGoodAtSkillCount;
        /// <summary>
        /// Per target, each entry's value becomes the distance from the current value to ceil(max ×
        /// MaxRatio), replacing any multiplier scaling. Extra attributes are rewritten only for
        /// current HP, MP and SAN; other extra-attribute entries keep their configured value.
        /// </summary>
        [LabelText("变化到最大值(仅针对基础属性，技能和部分二级属性生效)")]
        public bool ChangeToMax;
        [LabelText("最大值比例")]
        [ShowIf("@ChangeToMax == true")]
        public float MaxRatio = 1.0f;
        /// <summary>
        /// When set, OnRemove changes nothing, and so neither does an action with IsRemove.
        /// </summary>
        [LabelText("buff 移除时不还原")]
        public bool CannnotRecoverOnRemove;
        /// <summary>
        /// When set, OnAction only runs OnRemove and returns.
        /// </summary>
        [LabelText("是否移除")]
        public bool IsRemove;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (IsRemove)
            {
                await OnRemove(buff, target);
                return;
            }

            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            // The scaling below acts on these GameHelper.Clone results rather than on the Datas
            // entries.
            List<ChangeAttrData> tempList = new List<ChangeAttrData>();
            for (int i = 0; i < Datas.Count; i++)
            {
                ChangeAttrData attrData = GameHelper.Clone(Datas[i]);
                tempList.Add(attrData);
            }
            //根据层数
            if (IsBuffLayer)
            {
                int curLayer = buff.CurLayer;
                // Reassigning o inside the lambda does not replace the list element; only changes
                // that DoubleChangeValue makes to the entry object itself reach tempList. The same
                // holds for the three branches below.
                tempList.ForEach((o) =>
                {
                    o = BattleHelper.DoubleChangeValue(o, curLayer);
                });
            }
            //根据buff类型
            else if (IsBuffType)
            {
                int ratio = 0;
                // Counts buffs whose config has the chosen effect type on the role passed in, not
                // on each effect target. For example, 5 matches with MaxCount 3 give a multiplier
                // of 3.
                var buffs = target.Data.BuffList.FindAll((o) =>
                {
                    return o.Config.BuffEffectType == BuffEffectType;
                });
                ratio = buffs.Count;
                if (MaxCount > 0 && ratio > MaxCount)
                {
                    ratio = MaxCount;
                }

                tempList.ForEach((o) =>
                {
                    o = BattleHelper.DoubleChangeValue(o, ratio);
                });
            }
            //根据变化量的层数
            else if (ChangeByBuffLayerChange)
            {
                // Without a first argument that parses as an int, the entries stay unscaled.
                if (paramArgs != null && paramArgs.Length > 0)
                {
                    int changeLayers;
                    if (int.TryParse(paramArgs[0].ToString(), out changeLayers))
                    {
                        tempList.ForEach((o) =>
                        {
                            o = BattleHelper.DoubleChangeValue(o, changeLayers);
                        });
                    }
                }
            }
            //根据技能值是否达成条件
            else if (ChangeByMaxGoodAtSkillCount)
            {
                // A role with no good-at skills, or none at 90 or above, gives a multiplier of 0.
                int satisfyCount = 0;
                if (target.Data.GoodAtSkills != null && target.Data.GoodAtSkills.Count > 0)
                {
                    for (int i = 0; i < target.Data.GoodAtSkills.Count; i++)
                    {
                        int skillType = target.Data.GoodAtSkills[i];
                        if (target.Data.GetSkillValue((EExploreSkill)skillType) >= 90)
                        {
                            satisfyCount++;
                        }
                    }
                }

                tempList.ForEach((o) => { o = BattleHelper.DoubleChangeValue(o, satisfyCount); });
            }



            for (int t = 0; t < targets.Count; t++)
            {
                BattleRole role = targets[t];
                // A null role or null role data is logged and skipped; the other targets still
                // proceed.
                if (role == null|| role.Data == null)
                {
                    Debug.LogError("BUFF出现空引用人物");
                }
                else
                {
                    // Set only inside the battle log loop below, so the SAN event can fire only
                    // when a log recorder exists.
                    bool isSanReduce = false;

                    if (ChangeToMax)
                    {
                        // Rebuilds tempList from Datas for each target, since the delta depends on
                        // that target's own values. For example, a maximum of 80 with MaxRatio 0.5
                        // gives 40; a current value of 30 yields +10 and a current value of 50
                        // yields -10.
                        tempList.Clear();
                        for (int i = 0; i < Datas.Count; i++)
                        {
                            ChangeAttrData attrData = GameHelper.Clone(Datas[i]);
                            if (attrData.RoleAttr != null && attrData.RoleAttr.Type != EHeroAttribute.None)
                            {
                                int upMax = Mathf.CeilToInt(role.Data.GetAttributeMaxValue(attrData.RoleAttr.Type) * MaxRatio);
                                int curValue = role.Data.GetAttributeValue(attrData.RoleAttr.Type);
                                int detaValue = upMax - curValue;
                                attrData.RoleAttr.Value = detaValue.ToString();
                            }
                            if (attrData.RoleSkill != null && attrData.RoleSkill.Type != EExploreSkill.None)
                            {
                                int upMax = Mathf.CeilToInt(role.Data.GetSkillMaxValue(attrData.RoleSkill.Type) * MaxRatio);
                                int curValue = role.Data.GetSkillValue(attrData.RoleSkill.Type);
                                int detaValue = upMax - curValue;
                                attrData.RoleSkill.Value = detaValue.ToString();

                            }
                            if (attrData.RoleExAttr != null && attrData.RoleExAttr.Type != ERoleExtraAttribute.None)
                            {
                                if (attrData.RoleExAttr.Type == ERoleExtraAttribute.CurrentHp ||
                                    attrData.RoleExAttr.Type == ERoleExtraAttribute.CurrentMp ||
                                    attrData.RoleExAttr.Type == ERoleExtraAttribute.CurrentSan)
                                {
                                    int upMax = Mathf.CeilToInt(role.Data.GetRoleExtraAttrMaxValue(attrData.RoleExAttr.Type) *MaxRatio);
                                    int curValue = role.Data.GetRoleExtraAttrValue(attrData.RoleExAttr.Type);
                                    int detaValue = upMax - curValue;
                                    attrData.RoleExAttr.Value = detaValue.ToString();
                                }
                            }
                            tempList.Add(attrData);
                        }
                    }

                    //记录哪些属性发生了变化
                    Dictionary<ChangeAttrData, int> logRecord = new Dictionary<ChangeAttrData, int>();
                    // Stores the value from before the change for the first non-None type of each
                    // entry, checked as attribute, then extra attribute, then skill; entries with
                    // no type are not logged.
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        if (tempList[i].RoleAttr.Type != EHeroAttribute.None)
                        {
                            logRecord[tempList[i]] = role.Data.GetAttributeValue(tempList[i].RoleAttr.Type);
                        }
                        else if (tempList[i].RoleExAttr.Type != ERoleExtraAttribute.None)
                        {
                            logRecord[tempList[i]] = role.Data.GetRoleExtraAttrValue(tempList[i].RoleExAttr.Type);
                        }
                        else if (tempList[i].RoleSkill.Type != EExploreSkill.None)
                        {
                            logRecord[tempList[i]] = role.Data.GetSkillValue(tempList[i].RoleSkill.Type);
                        }
                    }

                    // IsRemove is always false here because of the early return, so the text-mode
                    // path applies the changes.
                    if (AvgPresenterHelper.CheckAvgShowChangeInfo(tempList))
                    {
                        await _AvgShowHpTip(tempList, buff, role, IsRemove);
                    }
                    else
                    {
                        // buff.TargetRole is passed as the last argument here, which OnRemove does
                        // not do.
                        await role.Data.ChangeAttr(true, tempList, buff.SourceKey, true, true, buff.TargetRole);
                    }


                    //战斗value记录日志
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                    {
                        // The logged amount is the value after the change minus the recorded value
                        // before it; for example, HP falling from 30 to 22 logs -8.
                        foreach (KeyValuePair<ChangeAttrData,int> kv in logRecord)
                        {
                            LocalizationKeyData key = new LocalizationKeyData();
                            int preValue = kv.Value;
                            int curValue = 0;
                            if (kv.Key.RoleAttr.Type != EHeroAttribute.None)
                            {
                                key = BattleHelper.GetLocalizationKeyData(kv.Key.RoleAttr.Type);
                                curValue = role.Data.GetAttributeValue(kv.Key.RoleAttr.Type);
                            }
                            else if (kv.Key.RoleExAttr.Type != ERoleExtraAttribute.None)
                            {
                                key = BattleHelper.GetLocalizationKeyData(kv.Key.RoleExAttr.Type);
                                curValue = role.Data.GetRoleExtraAttrValue(kv.Key.RoleExAttr.Type);
                                // Only a drop in current SAN sets the flag; a rise or no change
                                // leaves it false.
                                if (kv.Key.RoleExAttr.Type == ERoleExtraAttribute.CurrentSan && curValue - preValue < 0)
                                {
                                    isSanReduce = true;
                                }
                            }
                            else if (kv.Key.RoleSkill.Type != EExploreSkill.None)
                            {
                                key = BattleHelper.GetLocalizationKeyData(kv.Key.RoleSkill.Type);
                                curValue = role.Data.GetSkillValue(kv.Key.RoleSkill.Type);
                            }

                            BattleSkillEffectLogData logData = new BattleSkillEffectLogData()
                            {
                                LogType = EBattleLogType.Buff,
                                EffectType = EBattleLogEffectType.ValueChange,
                                BuffId = buff.Id,
                            };
                            BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, role, key, (curValue - preValue));
                        }
                    }




                        // The event needs battle, a SAN drop, a role that is not an ally of the
                        // role passed in, and a role other than that role itself.
                        bool isAlly = BattleHelper.CheckAlly(target, role);
                    if (BattleHelper.IsInBattle && isSanReduce && !isAlly && role != target)
                    {
                        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.BattleSelfSanReduceByEnemyAction, role);
                    }
                }
            }
        }

        /// <summary>
        /// Uses Datas as configured, without the multiplier scaling or ChangeToMax deltas applied
        /// in OnAction, and uses the target list GetTargets returns at removal time.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (!CannnotRecoverOnRemove)
            {
                var targets = GetTargets(buff, target, TargetType, TargetAddData);

                // The text-mode check runs once on Datas, and then each target reverts through
                // _AvgShowHpTip with isRemove true.
                if (AvgPresenterHelper.CheckAvgShowChangeInfo(Datas))
                {
                    for (int i = 0; i < targets.Count; i++)
                    {
                        await _AvgShowHpTip(Datas, buff, targets[i], true);
                    }
                }
                else
                {
                    for (int i = 0; i < targets.Count; i++)
                    {
                        await targets[i].Data.ChangeAttr(false, Datas, buff.SourceKey, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Applies when isRemove is false and reverts when it is true. Entries with no
        /// extra-attribute data are skipped entirely.
        /// </summary>
        private async Task _AvgShowHpTip(List<ChangeAttrData> changes, BuffData buff, BattleRole target, bool isRemove)
        {                                            
            // On apply, current-HP entries are changed one at a time with the HP before and after
            // shown as text; every other entry, and all entries on removal, go straight to
            // ChangeAttr with !isRemove.
            for (int i = 0; i < changes.Count; i++)
            {
                var change = changes[i];

                if (change.RoleExAttr != null)
                {
                    if (change.RoleExAttr?.Type == ERoleExtraAttribute.CurrentHp && !isRemove)
                    {
                        var upCurHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);

                        await target.Data.ChangeAttr(true, change, buff.SourceKey, true, false
                            , buff.TargetRole);

                        // Read after the awaited change completes, so the shown difference
                        // includes it.
                        var cutCurHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);;

                        await AvgPresenterHelper.ShowHpChangeToTextMode(buff.Config.Name,
                            target.Data.NameKeyData, upCurHp, cutCurHp);
                    }
                    else
                    {
                        await target.Data.ChangeAttr(!isRemove, change, buff.SourceKey, true, true
                            , buff.TargetRole);   
                    }
                }
            }
        }

    }
}
