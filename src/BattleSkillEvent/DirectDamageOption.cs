/*
 * Deals configured damage to resolved targets. Run clones the DamageData template and may replace
 * its damage type with the caster's fixed type. It builds one damage source record and one
 * DamageAdditionalData, shared by every hit, then works out how many rounds to repeat. In each
 * round, hits on all living targets either start together, optionally polling each frame until
 * every hit callback has counted in, or play one target after another. Each target can have its
 * value changed by that target's buff layers or by its current HP.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// In the inspector, ShowIf makes UseBuffLayerCount and UseActiveCrazyTraitCount hide each
    /// other, shows DamageCount only when neither is set, and shows BuffId only with IsBuffLayer.
    /// Run checks UseBuffLayerCount first, so buff layers win if data sets both.
    /// </summary>
    [LabelText("造成伤害")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#me4GW")]
    public class DirectDamageOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 目标设置
        /// </summary>
        [LabelText("目标配置")]
        public ETargetType TargetType;

        /// <summary>
        /// 伤害数据
        /// </summary>
        [LabelText("伤害配置")]
        public MOD.DamageData Damage = new MOD.DamageData();

        /// <summary>
        /// 伤害倍数
        /// </summary>
        [LabelText("伤害倍数")]
        public float DamageRatio = 1f;

        /// <summary>
        /// 是否为满值伤害
        /// </summary>
        [LabelText("是否为满值伤害")]
        public bool IsMaxDamage;

        /// <summary>
        /// 是否直接伤害
        /// </summary>
        [LabelText("直接造成伤害")]
        public bool IsDirectDamage;

        /// <summary>
        /// 是否为致命一击
        /// </summary>
        [LabelText("是否为致命一击")]
        public bool IsCritical;

        /// <summary>
        /// 伤害与buff有关
        /// </summary>
        [LabelText("伤害受buff层数影响")]
        public bool IsBuffLayer;

        /// <summary>
        /// 伤害对应的buff
        /// </summary>
        [ShowIf("@IsBuffLayer==true")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("伤害对应层数的buff id")]
        public int BuffId;

        /// <summary>
        /// 重伤或死亡
        /// </summary>
        [ShowIf("@IsBuffLayer == false && IsCritical == false")]
        [LabelText("受到至重伤的伤害")]
        public bool HitToSevereWound;

        /// <summary>
        /// 伤害次数根据buff层数
        /// </summary>
        [ShowIf("@UseActiveCrazyTraitCount == false")]
        [LabelText("根据buff层数执行")]
        public bool UseBuffLayerCount;

        /// <summary>
        /// 伤害次数对应buff
        /// </summary>
        [ShowIf("@UseBuffLayerCount==true")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("生效次数对应层数的buff id")]
        public int DamageCountBuffId;

        /// <summary>
        /// 伤害次数
        /// </summary>
        [ShowIf("@UseBuffLayerCount == false && UseActiveCrazyTraitCount == false")]
        [LabelText("伤害生效次数")]
        public int DamageCount = 1;

        /// <summary>
        /// 伤害次数根据激活的疯狂特质
        /// </summary>
        [ShowIf("@UseBuffLayerCount == false")]
        [LabelText("根据激活的疯狂特质数执行")]
        public bool UseActiveCrazyTraitCount;

        /// <summary>
        /// 同时触发
        /// </summary>
        [LabelText("所有角色同时触发伤害流程")]
        public bool IsAOEAttack;

        /// <summary>
        /// 是否等待
        /// </summary>
        [LabelText("等待伤害流程结束")]
        public bool IsAwait = true;

        /// <summary>
        /// Returns early on null behaviour data or when no target resolves. The false fourth
        /// argument to GetTargets differs from the other options in this namespace.
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            var damageValue = 0;
            var optionData = data;
            if (optionData == null)
            {
                return;
            }
            var targets = GetTargets(optionData, TargetType, param, false);
            if (targets.Count == 0)
            {
                return;
            }
            // The fixed-type override below is applied to the object returned by GameHelper.Clone,
            // not to the Damage field itself.
            var tempDamage = GameHelper.Clone(Damage);
            if (optionData.Self.HaveFixedDamageType())
            {
                tempDamage.DamageType = optionData.Self.GetFixedDamageType();
            }
            DiceValueData diceValueData = new DiceValueData();
            diceValueData.FreshDiceValue(tempDamage.Value);
            damageValue = diceValueData.GetValue();
            DamageSourceRecord damageSource = new DamageSourceRecord();
            damageSource.Source = optionData.Self;
            // Battle skill takes precedence over magic data. When neither is set, SourceType keeps
            // its default.
            if (optionData.BattleSkillData != null)
            {
                damageSource.SourceType = DamageSourceRecord.EDamageSourceType.BattleSkill;
                damageSource.BattleSkill = optionData.BattleSkillData;
            }
            else if(optionData.MagicData != null)
            {
                damageSource.SourceType = DamageSourceRecord.EDamageSourceType.MagicSkill;
                damageSource.MagicSkill = optionData.MagicData;
            }
            DamageAdditionalData addData = new DamageAdditionalData();
            // SourceType here is always BattleSkill, even for magic-sourced runs. Only
            // damageSource records the magic distinction.
            addData.SourceType = EDamageSourceType.BattleSkill;
            addData.IsDirectDamage = IsDirectDamage;
            addData.MaxDamage = IsMaxDamage;
            addData.IsCritical = IsCritical;
            addData.EnableChangeDamageValue = true;
            addData.DamageRatio = DamageRatio;
            // A magic-sourced run forces max damage when the caster has IsMaxMagicDamage, even if
            // IsMaxDamage is false.
            if (optionData.MagicData != null&& optionData.Self.IsMaxMagicDamage)
            {
                addData.MaxDamage = true;
            }
            // Effect types are derived once from the damage attributes and shared by every target
            // and round.
            addData.AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(tempDamage);
            // Round count examples: a count buff with 3 layers gives 3 rounds, and a missing buff
            // keeps 1. With 2 awake Crazy traits there are 2 rounds. Traits asleep or of other
            // types do not count.
            var execCount = 1;
            if (UseBuffLayerCount)
            {
                var buff = BuffHelper.GetBuff(optionData.Self, DamageCountBuffId);
                if (buff != null)
                {
                    execCount = buff.CurLayer;
                }
            }
            else if (UseActiveCrazyTraitCount)
            {
                if (optionData.Self.Data != null && optionData.Self.Data.Traits != null)
                {
                    var crazyTraits = optionData.Self.Data.Traits.Where(o => o.Config != null &&
                    o.Config.Type == ETraitType.Crazy &&
                    o.CurrentState == ETraitState.Wake).ToList();
                    execCount = crazyTraits.Count;
                }
            }
            else
            {
                execCount = DamageCount;
            }
            // A count of zero, such as no awake Crazy traits or a DamageCount of 0, becomes one
            // round, so at least one round runs.
            if (execCount == 0)
            {
                execCount = 1;
            }
            for (int i = 0; i < execCount; i++)
            {
                if (IsAOEAttack)
                {
                    // The living-target filter is rebuilt every round, so a target killed in round
                    // 1 is left out of round 2.
                    var targetsTemp = targets.ToList();
                    var validTarget = targetsTemp.Where(o => o != null && !o.IsDeath).ToList();
                    if (validTarget.Count > 0)
                    {
                        // One counter per round. Every hit callback in the round increments it,
                        // and the wait loop below reads it.
                        FinishCounter finishCounter = new FinishCounter() { Source = optionData, FinishCount = 0 };
                        for (int j = 0; j < validTarget.Count; j++)
                        {
                            var effectTarget = validTarget[j];
                            // Each target gets its own copy, so a buff-layer or HP change for one
                            // target does not carry over to the next.
                            var tempDamageCopy = GameHelper.Clone(tempDamage);
                            if (IsBuffLayer)
                            {
                                // Layers are read from the target's buff, not the caster's. The
                                // damage value string is replaced by DoubleChangeValue's result
                                // for that layer count.
                                var buff = BuffHelper.GetBuff(effectTarget, BuffId);
                                if (buff != null)
                                {
                                    tempDamageCopy.Value = BattleHelper.DoubleChangeValue(tempDamageCopy.Value, buff.CurLayer);
                                }
                            }
                            else if (HitToSevereWound)
                            {
                                // Only when IsBuffLayer is off: a target with 37 current HP gets
                                // the value "37". At zero HP the configured value stays.
                                var hp = effectTarget.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                                if (hp > 0)
                                {
                                    tempDamageCopy.Value = hp.ToString();
                                }
                            }
                            // Play is not awaited, so all targets start together. The last
                            // argument is true unless the target is the caster.
                            tempDamageCopy.Play(finishCounter.Source.Self, effectTarget, new EventModifier(async () =>
                            {
                                BattleSkillEffectLogData logData = null;
                                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                {
                                    logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Damage };
                                }
                                // Damage is calculated inside the callback, at hit time, using the
                                // target's state at that moment.
                                damageValue = BattleHelper.CalculationDamage(tempDamageCopy, optionData.Self, effectTarget, addData);
                                await effectTarget.OnHit(optionData.Self, damageValue, tempDamageCopy, addData, damageSource, logData);
                                // Incremented only after OnHit completes, so the wait loop also
                                // covers hit handling.
                                finishCounter.FinishCount++;
                            }), optionData.Self != effectTarget);
                        }
                        if (IsAwait)
                        {
                            // Polls once per frame until every target in this round has counted
                            // in. With IsAwait off, the next round starts at once.
                            while (finishCounter.FinishCount < validTarget.Count)
                            {
                                await new WaitForEndOfFrame();
                            }
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < targets.Count; j++)
                    {
                        var effectTarget = targets[j];
                        // Death is checked as each target is reached, so a target killed earlier
                        // in this round is skipped.
                        if (effectTarget != null && !effectTarget.IsDeath)
                        {
                            var tempDamageCopy = GameHelper.Clone(tempDamage);
                            if (IsBuffLayer)
                            {
                                var buff = BuffHelper.GetBuff(effectTarget, BuffId);
                                if (buff != null)
                                {
                                    tempDamageCopy.Value = BattleHelper.DoubleChangeValue(tempDamageCopy.Value, buff.CurLayer);
                                }
                            }
                            else if (HitToSevereWound)
                            {
                                var hp = effectTarget.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                                if (hp > 0)
                                {
                                    tempDamageCopy.Value = hp.ToString();
                                }
                            }
                            if (!IsAwait)
                            {
                                // Starts the play and moves on without waiting, so hits on several
                                // targets can overlap.
                                tempDamageCopy.Play(optionData.Self, effectTarget, new EventModifier(async () =>
                                {
                                    BattleSkillEffectLogData logData = null;
                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                    {
                                        logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Damage };
                                    }
                                    damageValue = BattleHelper.CalculationDamage(tempDamageCopy, optionData.Self, effectTarget, addData);
                                    await effectTarget.OnHit(optionData.Self, damageValue, tempDamageCopy, addData, damageSource, logData);
                                }), optionData.Self != effectTarget);
                            }
                            else
                            {
                                // Waits for the whole play, including the hit callback, before the
                                // next target.
                                await tempDamageCopy.Play(optionData.Self, effectTarget, new EventModifier(async () =>
                                {
                                    BattleSkillEffectLogData logData = null;
                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                    {
                                        logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Damage };
                                    }
                                    damageValue = BattleHelper.CalculationDamage(tempDamageCopy, optionData.Self, effectTarget, addData);
                                    await effectTarget.OnHit(optionData.Self, damageValue, tempDamageCopy, addData, damageSource, logData);
                                }), optionData.Self != effectTarget);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mutable holder shared by the area hit callbacks and the polling loop. Source supplies
        /// the attacker passed to Play.
        /// </summary>
        class FinishCounter
        {
            public BattleActiveBehaviorData Source;

            public int FinishCount;
        }
    }
}
