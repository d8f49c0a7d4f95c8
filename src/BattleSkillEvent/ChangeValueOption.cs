/*
 * Changes one role value on each resolved target: a base attribute, an extra attribute or a skill,
 * checked in that order. The change is a fixed amount, a set-to value, a ratio of the current
 * value, or a fill toward a fraction of the maximum. Amounts computed at run time are added up per
 * acting role and target in a record, so OnClear can undo a temporary change by negating them.
 * With source tracking on, changes are tied to the skill's or magic's source key, and remove mode
 * withdraws a tracked change instead of applying one. Each applied change is logged during battle,
 * and sanity lost to a non-allied other role raises a game event.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;


namespace BattleSkillEvent
{
    [LabelText("改变角色数值")]
    [HelpLink("https://docs.example/battle-skill-events#uAYOI")]
    public class ChangeValueOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 战斗技能临时记录类
        /// </summary>
        [ES3NonSerializable]
        public class ChangeValueRecordData : BattleSkillTmpRecordBaseData
        {
            /// <summary>
            /// Per target, the total amount applied by ratio, cover or change to max. OnClear and
            /// the remove branch negate it, because the amount is computed at run time and cannot
            /// be rebuilt from Value.
            /// </summary>
            public Dictionary<BattleRole, int> ChangeValueTable = new Dictionary<BattleRole, int>();
        }


        /// <summary>
        /// Holds one record per acting role (data.Self). Run finds or creates it, and OnClear
        /// removes it after undoing a temporary change.
        /// </summary>
        [ES3NonSerializable]
        private List<ChangeValueRecordData> _changeValueRecords = new List<ChangeValueRecordData>();

        /// <summary>
        /// Attribute, ExtraAttribute and Skill: Run and OnClear act on the first of them that is
        /// not None, in that order. The editor shows each one only while the other two are None.
        /// </summary>
        [ShowIf("@ExtraAttribute == ERoleExtraAttribute.None && Skill == EExploreSkill.None", true)]
        [LabelText("基础属性")]
        public EHeroAttribute Attribute;

        [ShowIf("@Attribute == EHeroAttribute.None && Skill == EExploreSkill.None", true)]
        [LabelText("额外属性")]
        public ERoleExtraAttribute ExtraAttribute;

        [ShowIf("@Attribute == EHeroAttribute.None && ExtraAttribute == ERoleExtraAttribute.None", true)]
        [LabelText("技能")]
        public EExploreSkill Skill;

        [LabelText("目标类型")]
        public ETargetType TargetType;

        /// <summary>
        /// Only read by OnClear. When it is off, OnClear undoes nothing and leaves the record in
        /// place.
        /// </summary>
        [LabelText("临时修改")]
        public bool IsTemp;

        /// <summary>
        /// Takes precedence over ratio and max modes. Value is parsed with int.Parse as the
        /// absolute value to reach, so text that is not an integer throws.
        /// </summary>
        [LabelText("覆盖")]
        public bool IsCover;

        /// <summary>
        /// Signed integer text. It is also used as the amount to undo when no amount was recorded
        /// for the target and ChangeByRatio is off.
        /// </summary>
        [ShowIf("@ChangeByRatio == false && ChangeToMax == false", true)]
        [LabelText("数值")]
        public string Value;

        [ShowIf("@ChangeToMax == false", true)]
        [LabelText("根据比例变化")]
        public bool ChangeByRatio;
        /// <summary>
        /// Multiplier on the current value, and the result is a delta, not the new value. For
        /// example, a current value of 7 with ratio 0.5 gives CeilToInt(3.5) = 4 to apply and
        /// record.
        /// </summary>
        [ShowIf("@ChangeByRatio == true && ChangeToMax == false", true)]
        [LabelText("变化比例")]
        public float ChangeRatio = 1f;
        [ShowIf("@ChangeByRatio == false", true)]
        [LabelText("变化到最大值(仅针对基础属性，技能和部分二级属性生效)")]
        public bool ChangeToMax;
        /// <summary>
        /// The value to reach is CeilToInt(max * MaxRatio), and the applied delta is that value
        /// minus the current value.
        /// </summary>
        [ShowIf("@ChangeByRatio == false && ChangeToMax == true", true)]
        [LabelText("最大值比例")]
        public float MaxRatio = 1f;

        /// <summary>
        /// When this is off, sourceKey is forced to empty. That also makes IsRemove do nothing,
        /// because remove mode only calls ChangeAttr for tracked changes.
        /// </summary>
        [LabelText("是否跟踪来源")]
        public bool IsTrackSource;
        
        /// <summary>
        /// The editor shows this only with tracking on, but Run reads it either way.
        /// </summary>
        [ShowIf("@IsTrackSource == true", true)]
        [LabelText("是否移除")]
        public bool IsRemove;    
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null)
            {
                return;
            }

            // Keyed by the acting role, so different roles running this option keep separate
            // totals.
            ChangeValueRecordData record = _changeValueRecords.Find((o) => o.SourceRole == data.Self);
            if (record == null)
            {
                record = new ChangeValueRecordData();
                record.SourceRole = data.Self;
                record.ChangeValueTable =new Dictionary<BattleRole, int>();
                _changeValueRecords.Add(record);
            }

            var targets = GetTargets(data, TargetType, param);
            string sourceKey = "";
            // BattleSkillData's key wins over MagicData's. With neither present the key stays
            // empty.
            if (data.BattleSkillData != null)
            {
                sourceKey = data.BattleSkillData.SourceKey;
            }
            else if (data.MagicData != null)
            {
                sourceKey = data.MagicData.SourceKey;
            }

            if (!IsTrackSource)
            {
                sourceKey = "";
            }
            
            for (int i = 0; i < targets.Count; i++)
            {
                BattleRole target = targets[i];
                if (IsRemove)
                {
                    // In remove mode, ratio changes use the negated recorded total: a total of 4
                    // gives "-4", and a target with no record gives "". Otherwise the sign of
                    // Value is flipped, so "5" becomes "-5" and "-3" becomes "3". Replace drops
                    // every minus sign in the text.
                    string value = "";
                    if (ChangeByRatio)
                    {
                        if (record.ChangeValueTable.ContainsKey(target))
                        {
                            value = (-record.ChangeValueTable[target]).ToString();
                        }
                    }
                    else
                    {
                        if (Value.Contains("-"))
                        {
                            value = Value.Replace("-", "");
                        }
                        else
                        {
                            value = "-" + Value;
                        }
                    }

                    MOD.ChangeAttrData attrData = new MOD.ChangeAttrData();
                    var needTrackSource = !string.IsNullOrEmpty(sourceKey);
                    if (Attribute != EHeroAttribute.None)
                    {
                        attrData = new MOD.ChangeAttrData(Attribute, value);
                        attrData.IsTrackSource = needTrackSource;
                        // Only a tracked change is withdrawn, by passing false with the source
                        // key. Remove mode writes no log, fires no event and leaves the record's
                        // totals unchanged.
                        if (needTrackSource)
                        {
                            await target.Data.ChangeAttr(false, attrData, sourceKey, true, true, data.Self);
                        }
                    }
                    else if (ExtraAttribute != ERoleExtraAttribute.None)
                    {
                        attrData = new MOD.ChangeAttrData(ExtraAttribute, value);
                        attrData.IsTrackSource = needTrackSource;
                        if (needTrackSource)
                        {
                            await target.Data.ChangeAttr(false, attrData, sourceKey, true, true, data.Self);
                        }
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        attrData = new MOD.ChangeAttrData(Skill, value);
                        attrData.IsTrackSource = needTrackSource;
                        if (needTrackSource)
                        {
                            await target.Data.ChangeAttr(false, attrData, sourceKey, true, true, data.Self);
                        }
                    }
                }
                else
                {
                    // preValue and finalValue feed the log and the sanity event. If all three
                    // selectors are None, both stay 0 and the logged difference is 0.
                    var attrName = new LocalizationKeyData();
                    int preValue = 0;
                    int finalValue = 0;

                    MOD.ChangeAttrData attrData = new MOD.ChangeAttrData();
                    // Without cover, ratio or max mode, the configured Value text is applied as it
                    // stands. That includes ChangeToMax on an extra attribute outside the four
                    // listed below.
                    var value = Value;
                    var needTrackSource = !string.IsNullOrEmpty(sourceKey);
                    if (Attribute != EHeroAttribute.None)
                    {
                        attrName = BattleHelper.GetLocalizationKeyData(Attribute);
                        preValue = target.Data.GetAttributeValue(Attribute);
                        if (IsCover)
                        {
                            // Example: Value "10" with a current value of 7 gives a delta of 3,
                            // which is applied and recorded so OnClear can apply -3.
                            var tmp = int.Parse(Value) - preValue;
                            value = tmp.ToString();
                            AddChangeValue(record, target, tmp);
                        }
                        else if (ChangeByRatio)
                        {
                            // Adds to the earlier amount for this target, so every ratio change
                            // is undone.
                            var tmp = Mathf.CeilToInt(preValue * ChangeRatio);
                            AddChangeValue(record, target, tmp);
                            value = tmp.ToString();
                        }
                        else if (ChangeToMax)
                        {
                            // Example: max 20, MaxRatio 0.5 and a current value of 7 give
                            // CeilToInt(10) - 7 = 3. A current value above the target gives a
                            // negative delta.
                            var tmp = Mathf.CeilToInt(target.Data.GetAttributeMaxValue(Attribute) * MaxRatio) -
                                      preValue;
                            value = tmp.ToString();
                            AddChangeValue(record, target, tmp);
                        }

                        attrData = new MOD.ChangeAttrData(Attribute, value);
                        attrData.IsTrackSource = needTrackSource;
                        await target.Data.ChangeAttr(true, attrData, sourceKey, true, true, data.Self);
                        finalValue = target.Data.GetAttributeValue(Attribute);
                    }
                    else if (ExtraAttribute != ERoleExtraAttribute.None)
                    {
                        attrName = BattleHelper.GetLocalizationKeyData(ExtraAttribute);
                        preValue = target.Data.GetRoleExtraAttrValue(ExtraAttribute);
                        if (IsCover)
                        {
                            var tmp = int.Parse(Value) - preValue;
                            value = tmp.ToString();
                            AddChangeValue(record, target, tmp);
                        }
                        else if (ChangeByRatio)
                        {
                            var tmp = Mathf.CeilToInt(preValue * ChangeRatio);
                            AddChangeValue(record, target, tmp);
                            value = tmp.ToString();
                        }
                        else if (ChangeToMax)
                        {
                            // Only these four extra attributes get a computed maximum. For any
                            // other, value stays Value and nothing is recorded.
                            if (ExtraAttribute == ERoleExtraAttribute.CurrentHp ||
                                ExtraAttribute == ERoleExtraAttribute.CurrentMp ||
                                ExtraAttribute == ERoleExtraAttribute.CurrentSan ||
                                ExtraAttribute == ERoleExtraAttribute.Luck)
                            {
                                var tmp =
                                    Mathf.CeilToInt(target.Data.GetRoleExtraAttrMaxValue(ExtraAttribute) * MaxRatio) -
                                    preValue;
                                value = tmp.ToString();
                                AddChangeValue(record, target, tmp);
                            }
                        }

                        attrData = new MOD.ChangeAttrData(ExtraAttribute, value);
                        attrData.IsTrackSource = needTrackSource;
                        await target.Data.ChangeAttr(true, attrData, sourceKey, true, true, data.Self);
                        finalValue = target.Data.GetRoleExtraAttrValue(ExtraAttribute);
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        attrName = BattleHelper.GetLocalizationKeyData(Skill);
                        preValue = target.Data.GetSkillValue(Skill);
                        if (IsCover)
                        {
                            // The same set-to calculation as above, with the delta text parsed
                            // back to an int for the record.
                            value = (int.Parse(Value) - preValue).ToString();
                            AddChangeValue(record, target, int.Parse(value));
                        }
                        else if (ChangeByRatio)
                        {
                            var tmp = Mathf.CeilToInt(preValue * ChangeRatio);
                            AddChangeValue(record, target, tmp);
                            value = tmp.ToString();
                        }
                        else if (ChangeToMax)
                        {
                            var tmp = Mathf.CeilToInt(target.Data.GetSkillMaxValue(Skill) * MaxRatio) - preValue;
                            value = tmp.ToString();
                            AddChangeValue(record, target, tmp);
                        }

                        attrData = new MOD.ChangeAttrData(Skill, value);
                        attrData.IsTrackSource = needTrackSource;
                        await target.Data.ChangeAttr(true, attrData, sourceKey, true, true, data.Self);
                        finalValue = target.Data.GetSkillValue(Skill);
                    }

                    // The log uses the difference between the values read before and after
                    // ChangeAttr, not the requested amount.
                    if (BattleHelper.IsInBattle)
                    {
                        if (BattleHelper.FightContent.LogRecorder != null)
                        {
                            var log = new BattleSkillEffectLogData { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ValueChange };
                            BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, target, attrName,finalValue - preValue);
                        }
                    }

                    // The event needs a battle, ExtraAttribute set to CurrentSan, a drop in value,
                    // and a target that is neither an ally of the actor nor the actor itself.
                    var isAlly = BattleHelper.CheckAlly(data.Self, target);
                    if (BattleHelper.IsInBattle && ExtraAttribute == ERoleExtraAttribute.CurrentSan &&
                        finalValue < preValue && isAlly == false && data.Self != target)
                    {
                        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role
                            .BattleSelfSanReduceByEnemyAction, target);
                    }
                }
            }
        }

        /// <summary>
        /// Adds to the target's running total, starting a new target at 0. For example, two ratio
        /// runs adding 4 and then 3 leave 7, which OnClear undoes with -7.
        /// </summary>
        private static void AddChangeValue(ChangeValueRecordData record, BattleRole target, int amount)
        {
            if (!record.ChangeValueTable.ContainsKey(target))
            {
                record.ChangeValueTable.Add(target, 0);
            }

            record.ChangeValueTable[target] += amount;
        }

        /// <summary>
        /// data is dereferenced without a null check, so it must not be null. Targets are resolved
        /// with a null parameter and a final true argument.
        /// </summary>
        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            var targets = GetTargets(data, TargetType, null, true);

            string sourceKey = "";
            if (data.BattleSkillData != null)
            {
                sourceKey = data.BattleSkillData.SourceKey;
            }
            else if (data.MagicData != null)
            {
                sourceKey = data.MagicData.SourceKey;
            }

            if (!IsTrackSource)
            {
                sourceKey = "";
            }
            
            if (targets != null)
            {
                // Only temporary changes are undone, using the same acting-role record that Run
                // filled.
                if (IsTemp)
                {
                    ChangeValueRecordData record =
                        _changeValueRecords.Find((o) => o.SourceRole == data.Self);
                    if (record != null)
                    {
                        string finalValue = "";
                        // A recorded amount is used per target below. In ratio mode, a target
                        // with no record is skipped.
                        if (!ChangeByRatio && Value != null)
                        {
                            // Fallback for targets with no recorded total, using the same sign
                            // flip as remove mode: "5" becomes "-5".
                            if (Value.Contains("-"))
                            {
                                finalValue = Value.Replace("-", "");
                            }
                            else
                            {
                                finalValue = "-" + Value;
                            }
                        }

                        for (int i = 0; i < targets.Count; i++)
                        {
                            BattleRole target = targets[i];
                                MOD.ChangeAttrData attrData = new MOD.ChangeAttrData();
                                var needTrackSource = !string.IsNullOrEmpty(sourceKey);
                                
                                var targetValue = finalValue;
                                // A recorded total takes precedence over the fallback: a recorded
                                // 3 gives "-3".
                                if (record.ChangeValueTable.ContainsKey(target))
                                {
                                    targetValue = (-record.ChangeValueTable[target]).ToString();
                                }
                                else if (ChangeByRatio)
                                {
                                    continue;
                                }

                                if (Attribute != EHeroAttribute.None)
                                {
                                    attrData = new MOD.ChangeAttrData(Attribute, targetValue);
                                    attrData.IsTrackSource = needTrackSource;
                                    // A tracked change is withdrawn by its source key, while an
                                    // untracked one is reversed by applying the negated amount as
                                    // a normal change with an empty key.
                                    if (needTrackSource)
                                    {
                                        await target.Data.ChangeAttr(false, attrData, sourceKey, true, true, data.Self);
                                    }
                                    else
                                    {
                                        await target.Data.ChangeAttr(true, attrData, "",true, true, data.Self);
                                    }
                                }
                                else if (ExtraAttribute != ERoleExtraAttribute.None)
                                {
                                    attrData = new MOD.ChangeAttrData(ExtraAttribute, targetValue);
                                    attrData.IsTrackSource = needTrackSource;
                                    if (needTrackSource)
                                    {
                                        await target.Data.ChangeAttr(false, attrData, sourceKey, true, true, data.Self);
                                    }
                                    else
                                    {
                                        await target.Data.ChangeAttr(true, attrData, "",true, true, data.Self);
                                    }
                                }
                                else if (Skill != EExploreSkill.None)
                                {
                                    attrData = new MOD.ChangeAttrData(Skill, targetValue);
                                    attrData.IsTrackSource = needTrackSource;
                                    if (needTrackSource)
                                    {
                                        await target.Data.ChangeAttr(false, attrData, sourceKey, true, true, data.Self);
                                    }
                                    else
                                    {
                                        await target.Data.ChangeAttr(true, attrData, "",true, true, data.Self);
                                    }
                                }
                        }

                        // Dropped after all targets are processed, so the next Run by this acting
                        // role starts new totals.
                        _changeValueRecords.Remove(record);
                    }
                }
            }
        }
    }
}
