/*
 * Deals buff damage to each target that GetTargets resolves for the buff and the role passed in.
 * For each non-null target it may switch to the living role held in its grab data. It then builds
 * a damage string from one mode: a layer-scaled expression, current HP, max HP plus one, or the
 * configured or passed value. That string is written into the result of GameHelper.Clone(Damage),
 * which is then played; the play's callback computes the final number with
 * BattleHelper.CalculationDamage, raises it to MinDamage and calls OnHit. Plays are awaited one by
 * one unless IsUnblock is set, and OnAction then waits frame by frame until finished callbacks
 * match handled targets.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using          GamePlayEvent;

namespace MOD
{
    /// <summary>
    /// 造成伤害
    /// </summary>
    [LabelText("造成伤害")]
    public class Buff_DamageOption : BaseBuffOption
    {
        /// <summary>
        /// Copied, like IsDirectDamage below, into the DamageAdditionalData built for every hit.
        /// </summary>
        [LabelText("伤害倍数")]
        public float DamageRatio = 1f;
        [LabelText("直接造成伤害")]
        public bool IsDirectDamage;
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [LabelText("伤害配置")]
        public DamageData Damage = new DamageData();
        /// <summary>
        /// When set and paramArgs is not null, paramArgs[0].ToString() replaces Damage.Value in the
        /// plain mode, and also as the input to layer scaling.
        /// </summary>
        [LabelText("根据治疗量计算伤害")]
        public bool ReplaceDamageByRecoverValue;
        /// <summary>
        /// The ShowIf rules keep UseBuffLayer, HitToSevereWound and HitToDeath exclusive in the
        /// inspector; if several are set anyway, the code takes the first of them in that order.
        /// </summary>
        [LabelText("使用buff层数叠加伤害")]
        [ShowIf("@HitToSevereWound == false && HitToDeath == false")]
        public bool UseBuffLayer;
        [LabelText("受到至重伤的伤害")]
        [ShowIf("@UseBuffLayer == false && HitToDeath == false")]
        public bool HitToSevereWound;
        [LabelText("受到至死亡的伤害")]
        [ShowIf("@HitToSevereWound == false && UseBuffLayer == false")]
        public bool HitToDeath;
        /// <summary>
        /// Starts each target's damage play without awaiting it, so hits on several targets can run
        /// together; the closing wait loop still holds OnAction until all callbacks finish. This
        /// mode also skips the text-mode HP display.
        /// </summary>
        [LabelText("多个目标时同时触发伤害")]
        public bool IsUnblock;
        /// <summary>
        /// Lower bound for each calculated hit; zero or below turns it off. For example, a
        /// calculated 2 with MinDamage 5 becomes 5.
        /// </summary>
        [LabelText("最低伤害")]
        public int MinDamage;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // A null buff makes the whole action do nothing.
            if (buff != null)
            {
                var targets = GetTargets(buff, target, TargetType, TargetAddData);
                // increaseLog counts targets that start a hit and hitFinishCount counts hit
                // callbacks that have completed; the loop at the end compares them.
                int increaseLog = 0;
                int hitFinishCount = 0;
                for (int i = 0; i < targets.Count; i++)
                {
                    var effectTarget = targets[i];
                    if (effectTarget != null)
                    {
                        // A target whose grab data holds a living role passes the hit to that role
                        // instead; a dead or missing grabbed role leaves the original target.
                        if (effectTarget.GrabData != null && effectTarget.GrabData.Role != null && !effectTarget.GrabData.Role.IsDeath)
                        {
                            effectTarget = effectTarget.GrabData.Role;
                        }

                        increaseLog++;
                        // Stays empty when layer mode finds no layers or when severe-wound mode
                        // finds current HP at zero or below, and that empty string is what the
                        // play receives.
                        string damageValue = "";
                        if (UseBuffLayer)
                        {
                            string _value = Damage.Value;
                            if (ReplaceDamageByRecoverValue && paramArgs != null)
                            {
                                _value = paramArgs[0].ToString();
                            }
                            // Layer counts of zero or less leave damageValue empty.
                            int curLayer = buff.CurLayer;
                            if (curLayer > 0)
                            {
                                //解析出固定伤害
                                int realCount = 0;
                                // Parses the forms XDY+Z, Y+Z, XDY and Y: realCount is the dice
                                // count X, forDiceCount holds Y (dice sides, or the flat number
                                // when there is no D) and numCount holds the added Z. Only an
                                // uppercase D separates dice, and int.Parse throws on any part
                                // that is not a plain integer.
                                int forDiceCount = 0;
                                int numCount = 0;
                                if (_value.Contains("+"))
                                {
                                    var plusParts = _value.Split('+');
                                    // With more than one plus sign the split gives more than two
                                    // parts, so all counts stay zero and the layered value comes
                                    // out as 0.
                                    if (plusParts.Length == 2)
                                    {
                                        numCount = int.Parse(plusParts[1]);

                                        if (plusParts[0].Contains("D"))
                                        {
                                            var diceParts = plusParts[0].Split('D');
                                            if (diceParts.Length == 2)
                                            {
                                                realCount = int.Parse(diceParts[0]);
                                                forDiceCount = int.Parse(diceParts[1]);
                                            }
                                        }
                                        else
                                        {
                                            forDiceCount = int.Parse(plusParts[0]);
                                        }
                                    }
                                }
                                else if (_value.Contains("D"))
                                {
                                    var diceParts = _value.Split('D');
                                    if (diceParts.Length == 2)
                                    {
                                        realCount = int.Parse(diceParts[0]);
                                        forDiceCount = int.Parse(diceParts[1]);
                                    }
                                }
                                else
                                {
                                    forDiceCount = int.Parse(_value);
                                }

                                string layeredValue = "";
                                // Scales the number of dice, not their sides, or the flat number
                                // when there are no dice. With 3 layers, 2D6+3 becomes 6D6+9 and 5
                                // becomes 15; a dice count of 0, as in 0D6, takes the flat branch
                                // and gives 18.
                                if (realCount > 0)
                                {
                                    realCount *= curLayer;
                                    layeredValue = $"{realCount}D{forDiceCount}";
                                }
                                else
                                {
                                    forDiceCount *= curLayer;
                                    layeredValue = $"{forDiceCount}";
                                }
                                // A zero bonus is left out of the string.
                                if (numCount > 0)
                                {
                                    numCount *= curLayer;
                                    layeredValue += $"+{numCount}";
                                }
                                damageValue = layeredValue;
                            }
                        }
                        else if (HitToSevereWound)
                        {
                            // Uses the target's current HP as the damage; at zero or less HP no
                            // value is set.
                            var curHp = effectTarget.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                            if (curHp > 0)
                            {
                                damageValue = curHp.ToString();
                            }
                        }
                        else if (HitToDeath)
                        {
                            // One more than the target's maximum HP; for example, a maximum of 40
                            // gives 41.
                            var damage = effectTarget.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) + 1;
                            damageValue = damage.ToString();
                        }
                        else
                        {
                            damageValue = Damage.Value;
                            if (ReplaceDamageByRecoverValue && paramArgs != null)
                            {
                                damageValue = paramArgs[0].ToString();
                            }
                        }

                        DamageAdditionalData addData =  new DamageAdditionalData();
                        addData.SourceType = EDamageSourceType.Buff;
                        addData.IsDirectDamage = IsDirectDamage;
                        addData.EnableChangeDamageValue = true;
                        addData.DamageRatio = DamageRatio;
                        
                        // The recorded damage source is the role passed to OnAction together with
                        // the buff, even when the hit lands on another role or a grabbed role.
                        var damageSource = new DamageSourceRecord()
                        {
                            Source = target,
                            SourceType = DamageSourceRecord.EDamageSourceType.Buff,
                            Buff = buff,
                        };
                        // The per-target value goes into this copy rather than into the Damage
                        // field, whose Value is read again for the next target.
                        var damageData =  GameHelper.Clone(Damage);
                        damageData.Value = damageValue;
                        // Effect types are derived after Value is set, from the per-target copy.
                        addData.AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(damageData);
                        if (IsUnblock)
                        {
                            // The returned task is not awaited, so the loop moves to the next
                            // target at once; the callback's hitFinishCount increment is what the
                            // final wait loop relies on.
                            damageData.Play(target, effectTarget, async () =>
                            {
                                BattleSkillEffectLogData logData = null;
                                // Log data is built only in battle with a log recorder; otherwise
                                // OnHit gets null.
                                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                {
                                    logData = new BattleSkillEffectLogData()
                                    {
                                        LogType = EBattleLogType.Buff,
                                        EffectType = EBattleLogEffectType.Damage,
                                        BuffId = buff.Id,
                                    };
                                }
                                int damageValue = BattleHelper.CalculationDamage(damageData, null, effectTarget,
                                    addData);
                                if (MinDamage > 0)
                                {
                                    damageValue = Mathf.Max(damageValue, MinDamage);
                                }
                                await effectTarget.OnHit(null, damageValue, damageData, addData, damageSource,  logData);
                                hitFinishCount++;
                            }, target != effectTarget);
                        }
                        else
                        {
                            // The HP snapshots before and after the awaited play are taken from
                            // the role passed to OnAction, not from effectTarget, and they feed
                            // the text-mode HP display.
                            int preCurHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                            
                            await damageData.Play(target, effectTarget, async () =>
                            {
                                BattleSkillEffectLogData logData = null;
                                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                {
                                    logData = new BattleSkillEffectLogData()
                                    {
                                        LogType = EBattleLogType.Buff,
                                        EffectType = EBattleLogEffectType.Damage,
                                        BuffId = buff.Id,
                                    };
                                }
                                int damageValue = BattleHelper.CalculationDamage(damageData, null, effectTarget,
                                    addData);
                                if (MinDamage > 0)
                                {
                                    damageValue = Mathf.Max(damageValue, MinDamage);
                                }
                                await effectTarget.OnHit(null, damageValue, damageData, addData, damageSource, logData);
                                hitFinishCount++;
                            }, target != effectTarget);

                            var cutCurHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);;
                                
                            // Shown only when AvgPresenterHelper.CheckAvgShowBuffLog allows it,
                            // under the buff's configured name.
                            if (AvgPresenterHelper.CheckAvgShowBuffLog())
                            {
                                await AvgPresenterHelper.ShowHpChangeToTextMode(buff.Config.Name,
                                    target.Data.NameKeyData, preCurHp, cutCurHp);
                            }
                        }
                    }
                }

                // Polls once per end of frame until the finished-callback count reaches
                // increaseLog; with awaited plays the counts may already match here.
                while (hitFinishCount < increaseLog)
                {
                    await new WaitForEndOfFrame();
                }
            }
        }
    }
}
