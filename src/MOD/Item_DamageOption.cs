/*
 * Item option that deals configured damage when an item is used, and describes that damage as
 * text. Enter first settles the target list: the given targets, or an override of self, live
 * allies or live enemies, judged from the source's side with charm swapping sides. During a
 * running throw-item skill in battle, a GreatFail roll redirects the hit to the source or to roles
 * ahead of it. Enter then clones the damage data and adjusts it for roll results, fixed damage
 * type and a front-position buff. Finally it hands an inner invoker to damageData.Play, which
 * calls OnHit per target and waits until every hit callback has fired.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Game.SkillData;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace MOD
{
    /// <summary>
    /// 道具伤害检定
    /// </summary>
    [LabelText("造成伤害")]
    public class Item_DamageOption:ItemBaseOption
    {
        /// <summary>
        /// Override choices for who gets hit. None leaves the passed-in targets in place even when
        /// OverrideTarget is on.
        /// </summary>
        public enum ETargetType
        {
            None = 0,
            [LabelText("自身")] Self = 1,
            [LabelText("所有敌人")] AllEnemy = 2,
            [LabelText("所有队友")] AllAlly = 3,
        }
        [LabelText("伤害配置")]
        public DamageData Damage = new DamageData();

        [LabelText("覆写原目标")]
        public bool OverrideTarget = false;
        [ShowIf("@OverrideTarget == true")]
        [LabelText("目标类型")]
        public ETargetType TargetType = ETargetType.None;
        /// <summary>
        /// Copied into DamageAdditionalData.DamageRatio, which goes to every damage calculation and
        /// hit.
        /// </summary>
        [LabelText("伤害倍数")]
        public float DamageRatio = 1f;
        ///脚本入口函数
        public override async Task Enter(MOD_Dynamic_Item item, ItemInfoData infoData, BattleRole source, List<BattleRole> targets,
            MOD_Dynamic_Item sourceItem = null)
        {
            // Stores the item info on the option before any targeting is done.
            InfoData = infoData;
            //检测是否覆写攻击目标
            List<BattleRole> finalTargets = new List<BattleRole>();
            if (OverrideTarget && TargetType != ETargetType.None)
            {
                switch (TargetType)
                {
                    case ETargetType.Self:
                        finalTargets.Add(source);
                        break;
                    case ETargetType.AllEnemy:
                        // The source counts as the allied side when it is an uncharmed ally or a
                        // charmed enemy. Its enemies are then the current wave; otherwise they are
                        // the allies list.
                        if ((source.IsAlly && !source.HaveRoleTag(ERoleTag.BeCharmed)) ||
                            (!source.IsAlly && source.HaveRoleTag(ERoleTag.BeCharmed)))
                        {
                            // Only living, non-grabbed roles are collected, both here and in the
                            // other side lists below.
                            List<BattleNpcRole> enemies =  BattleHelper.FightContent.CurWaveEnemies.FindAll(o => !o.IsDeath && !o.IsGrabbed);
                            if (enemies != null)
                            {
                                finalTargets.AddRange(enemies);
                            }
                        }
                        else
                        {
                            List<BattleRole> enemies =  BattleHelper.FightContent.Allies.FindAll(o => !o.IsDeath && !o.IsGrabbed);
                            if (enemies != null)
                            {
                                finalTargets.AddRange(enemies);
                            }
                            
                        }
                        break;
                    case ETargetType.AllAlly:
                        if ((source.IsAlly && !source.HaveRoleTag(ERoleTag.BeCharmed)) ||
                            (!source.IsAlly && source.HaveRoleTag(ERoleTag.BeCharmed)))
                        {
                            List<BattleRole> allies = BattleHelper.FightContent.Allies.FindAll(o => !o.IsDeath && !o.IsGrabbed);
                            if (allies != null)
                            {
                                finalTargets.AddRange(allies);
                            }
                        }
                        else
                        {
                            List<BattleNpcRole> allies = BattleHelper.FightContent.CurWaveEnemies.FindAll(o => !o.IsDeath && !o.IsGrabbed);
                            if (allies != null)
                            {
                                finalTargets.AddRange(allies);
                            }
                        }
                        break;
                }
            }
            else
            {
                // Without an override the caller's list is copied, so the Clear calls further down
                // never touch the caller's list.
                finalTargets.AddRange(targets);
            }
            bool frontPosSpecialHit = false; 
            
            bool frontPosSpecialHitTryCheck = false;
            if (BattleHelper.IsInBattle)
            {

                    // A GreatFail roll on a running throw-item skill during battle triggers the
                    // redirection below.
                    if (source.CurrentBehaviourData!=null  && source.CurrentBehaviourData.IsRunning && source.CurrentBehaviourData.IsThrowItemSkill && source.CurrentBehaviourData.RollDice.Result == EDiceResult.GreatFail)
                    {
                        frontPosSpecialHitTryCheck = true;
                    }
            }

            if (frontPosSpecialHitTryCheck)
            {
                int position = source.PositionInBattle;

                // At position 0 or 3 the source becomes the only target, and frontPosSpecialHit
                // later replaces the damage with Ordinary 1D3.
                if (position == 0 || position == 3)
                {
                    frontPosSpecialHit = true;
                    finalTargets.Clear();
                    finalTargets.Add(source);
                }
                else
                {
                    // Otherwise the candidates are living, non-grabbed roles on the source's own
                    // side with a lower position number. For example, a source at position 2
                    // collects roles at positions 0 and 1.
                    List<BattleRole> frontPosRoles = new List<BattleRole>();
                    if (source.IsAlly)
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            BattleRole aliveRole = BattleHelper.FightContent.Allies[i];
                            if (aliveRole != source && aliveRole.PositionInBattle < source.PositionInBattle &&
                                !aliveRole.IsDeath && !aliveRole.IsGrabbed)
                            {
                                frontPosRoles.Add(aliveRole);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            BattleNpcRole aliveRole = BattleHelper.FightContent.CurWaveEnemies[i];
                            if (aliveRole != source && aliveRole.PositionInBattle < source.PositionInBattle &&
                                !aliveRole.IsDeath && !aliveRole.IsGrabbed)
                            {
                                frontPosRoles.Add(aliveRole);
                            }
                        }
                    }

                    // With no candidates, or a select type other than Enemy_Single or Enemy_All,
                    // the targets stay as settled above. Enemy_Single picks one candidate at
                    // random, while Enemy_All hits them all.
                    if (frontPosRoles.Count > 0)
                    {
                        if (source.CurrentBehaviourData.TargetSelectType  == ETargetSelect.Enemy_Single)
                        {
                            int randomIndex = BattleHelper.RandomRange(0, frontPosRoles.Count);
                            BattleRole specialTarget = frontPosRoles[randomIndex];
                            finalTargets.Clear();
                            finalTargets.Add(specialTarget);
                        }
                        else if (source.CurrentBehaviourData.TargetSelectType  == ETargetSelect.Enemy_All)
                        {
                            finalTargets.Clear();
                            finalTargets.AddRange(frontPosRoles);
                        }
                    }
                }
            }
            // Works on a clone so the per-use changes below never alter the configured Damage.
            DamageData damageData = GameHelper.Clone(this.Damage);
            //如果正面效果 原本伤害被覆盖为 徒手1D3
            if (frontPosSpecialHit)
            {
                damageData = new DamageData();
                damageData.DamageType = EDamageType.Ordinary;
                damageData.Value = "1D3";
                
            }
            // A GreatSuccess throw in the result stage raises DB_Bonus by 1, so for example 0.5
            // becomes 1.5.
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage)
            {
                if (source.CurrentBehaviourData !=null && source.CurrentBehaviourData.IsRunning && source.CurrentBehaviourData.IsThrowItemSkill &&  source.CurrentBehaviourData.RollDice.Result == EDiceResult.GreatSuccess)
                {
                    damageData.DB_Bonus =  damageData.DB_Bonus + 1;
                }
            
            }
            // A fixed damage type on the source overrides whatever type was configured or set
            // above.
            if (source.HaveFixedDamageType())
            {
                damageData.DamageType = source.GetFixedDamageType();
            }
            var addData = new DamageAdditionalData();
            addData.SourceType = EDamageSourceType.Item;
            addData.EnableChangeDamageValue = true;
            addData.DamageRatio = DamageRatio;
            // Attack effects are derived after the type changes above, so they follow the final
            // damage data.
            addData.AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(damageData);
            DamageSourceRecord damageSource = new DamageSourceRecord()
            {
                Source = source,
                SourceType = DamageSourceRecord.EDamageSourceType.ItemUsage,
                UsedItem = item,
            };
            if (BattleHelper.IsInBattle && source.CurrentBehaviourData!=null &&source.CurrentBehaviourData.IsRunning && source.CurrentBehaviourData.IsThrowItemSkill)
            {
                EDiceResult curResult = source.CurrentBehaviourData.RollDice.Result;
                // A result at Success level or better adds 1D3 bonus damage, but only when the
                // source has the front-position buff.
                if (BattleHelper.GetLevel(curResult) >= BattleHelper.GetLevel(EDiceResult.Success))
                {
                    if (BuffHelper.HaveBuff(source, GameConstants.FRONT_POS_BUFF_ID))
                    {
                        DiceValueData addDice = new DiceValueData();
                        addDice.AddDiceValue("1D3");
                        addData.BonusDamage = addDice;
                    }
                }
            }
            // Counts OnHit completion callbacks, which Invoker compares against the number of hits
            // it issued.
            int invokeTime = 0;
            UnityAction action = (() =>
            {
                invokeTime++;
            });
            async Task Invoker()
            {
                int callStack = 0;
                for (var i = 0; i < finalTargets.Count; i++)
                {
                    BattleRole target = finalTargets[i];
                    // Dead targets are skipped and not counted. When the target's GrabData holds a
                    // living role, that role takes the hit instead.
                    if (!target.IsDeath)
                    {
                        if (target.GrabData != null && target.GrabData.Role != null && !target.GrabData.Role.IsDeath)
                        {
                            target = target.GrabData.Role;
                        }
                        BattleSkillEffectLogData log = null;
                        // A log entry is made only in the battle result stage with a recorder
                        // present; otherwise OnHit receives null.
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage && BattleHelper.FightContent.LogRecorder !=null)
                        {
                            log = new BattleSkillEffectLogData()
                            {
                                LogType = EBattleLogType.BattleSkill,
                                EffectType = EBattleLogEffectType.Damage,
                            };
                        }

                        // Damage is computed separately for each target, because CalculationDamage
                        // takes the target as input.
                        int finalDamage = BattleHelper.CalculationDamage(damageData, source, target, addData);
                        callStack++;
                        target.OnHit(source,finalDamage,damageData,addData,damageSource,log,action);
                    }
                }
                // Polls once per frame until the action has been invoked once per issued hit, so
                // Play resumes only after every hit has called back.
                while (invokeTime < callStack)
                {
                    await new WaitForEndOfFrame();
                }
            }
            // The fourth argument is false whenever the source is among its own final targets.
            await damageData.Play(source, finalTargets, new EventModifier(Invoker), !finalTargets.Contains(source), true);
        }

        public override string GetOptionLocalization()
        {
            if (Damage != null)
            {
                string target = Singleton<LocalizationHandler>.Instance.GetGlobalValue("目标");
                if (OverrideTarget)
                {
                    switch (TargetType)
                    {
                        case ETargetType.Self:
                            Singleton<LocalizationHandler>.Instance.GetGlobalValue("自身");
                            break;
                        case ETargetType.AllEnemy:
                            Singleton<LocalizationHandler>.Instance.GetGlobalValue("所有敌方");
                            break;
                        case ETargetType.AllAlly:
                            Singleton<LocalizationHandler>.Instance.GetGlobalValue("所有友方");
                            break;
                    }
                }

                string valueStr = "";
                if (!string.IsNullOrEmpty(Damage.Value))
                {
                    string value = Damage.Value;
                    // A value of 0 shows no dice. Minus signs are stripped, so a configured -1D4
                    // displays the same as 1D4.
                    if (!string.IsNullOrEmpty(value) && value != "0")
                    {
                        if (value.Contains("-"))
                        {
                            value = value.Replace("-", "");
                        }
                        DiceValueData dice = new DiceValueData();
                        dice.FreshDiceValue(value);
                        valueStr = dice.GetShowValueString();
                    }
                }
                string desc = "";
                if (!string.IsNullOrEmpty(valueStr))
                {
                    desc += $"[{valueStr}]";
                }

                string dbStr = "";
                // Unarmed-damage text appears only for a positive DB_Bonus. A multiplier prefix is
                // added unless the bonus is about 1, so 2 gives "2*" before the label, and "+"
                // joins it to any dice text.
                if (Damage.DB_Bonus > 0f)
                {
                    if (!string.IsNullOrEmpty(valueStr))
                    {
                        dbStr += "+";
                    }

                    if (!Mathf.Approximately(Damage.DB_Bonus, 1f))
                    {
                        dbStr += Damage.DB_Bonus.ToString() + "*";
                    }
                    dbStr += Singleton<LocalizationHandler>.Instance.GetGlobalValue("徒手伤害");
                }

                string damageType =BattleHelper.GetLocalization(Damage.DamageType).GetValue();
                // The damage type is shown only next to a dice value, never on its own.
                if (!string.IsNullOrEmpty(valueStr) && !string.IsNullOrEmpty(damageType))
                {
                    desc += $"({damageType})";
                }
                // Damage attribute descriptions go on a new line after the damage text.
                string damageAttrStr = this._GetDamageAttrStr();
                if (!string.IsNullOrEmpty(damageAttrStr))
                {
                    return desc + dbStr + "\n" + damageAttrStr;
                }
                return desc + dbStr;

            }

            return "";
        }

        /// <summary>
        /// Builds one line per added damage attribute that has description text, formatting each
        /// attribute's localized name into a global template.
        /// </summary>
        private string _GetDamageAttrStr()
        {
            string attrStr = "";

            if (Damage.AddAttrs != null && Damage.AddAttrs.Count > 0)
            {
                for (int i = 0; i < Damage.AddAttrs.Count; i++)
                {
                    EDamageAttr attr = Damage.AddAttrs[i];
                    var typeStr = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("装备类型提示"), BattleHelper.GetLocalization(attr).GetValue());
                    var script = BattleHelper.GetDesc(attr).GetValue();

                    if (!string.IsNullOrEmpty(script))
                    {
                        attrStr += typeStr + script;
                        if (i < Damage.AddAttrs.Count - 1)
                        {
                            attrStr += "\n";
                        }
                    }
                }
            }

            return attrStr;
        }
    }
}
