/*
 * Holds one damage setup: damage and resist types, a value string, bonus, lifesteal and extra
 * attributes, and how it is presented. Play runs the presentation in three stages. First, each
 * target that covers a living role runs in front of that role. Next, the chosen effect sequence
 * plays, or a fallback if that sequence is missing or empty. Last, each covering target walks back
 * to its local origin, and its cover is cleared and counted down. Targets in each stage are
 * handled one after another, each awaited.
 */
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using LitJson;
using UnityEngine;
namespace MOD
{
    /// <summary>
    /// Keeps this object expanded whenever the inspector draws it.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    [LabelText("伤害数据")]
    public class DamageData : MOD_ES3Data
    {
        [LabelText("伤害类型")]
        public Game.SkillData.EDamageType DamageType;
        [LabelText("抵抗类型")]
        public Game.SkillData.EAttackEffectType AttackType;
        [LabelText("伤害值")]
        public string Value;
        [LabelText("DB伤害倍数")]
        public float DB_Bonus;
        [LabelText("附带吸血效果")]
        public bool WithSuckBlood;
        
        [LabelText("吸血效果系数")]
        public float SuckBloodRatio;

        [LabelText("附加属性")]
        public List<EDamageAttr> AddAttrs=new();

        [LabelText("使用通用表现效果")]
        public bool UseCommonEffect = false;
        [LabelText("直接死亡(无视伤害免疫)")]
        public bool IsDirectDeath;
        [LabelText("不阻塞")]
        public bool IsNotBlock;
        /// <summary>
        /// Used only when UseCommonEffect is set. It is matched by Id against the common battle
        /// effect list, and when nothing matches the fallback below runs.
        /// </summary>
        [ShowIf("@UseCommonEffect == true")]
        [LabelText("通用表现id")]
        [ValueDropdown("@MODHelper.EditorCommonBattleEffectShowList")]
        public int CommonEffectId = 1;
        /// <summary>
        /// Used only when UseCommonEffect is off. An empty sequence also leads to the fallback.
        /// </summary>
        [ShowIf("@UseCommonEffect == false")]
        [LabelText("表演序列")]
        public EffectShowData EffectShow = new EffectShowData();

        public async Task Play(BattleRole self, BattleRole target, EventModifier hitCallback,bool backToDefaultAnim=true,bool playAttack=true)
        {
            // Wraps the single target in a list so both overloads share one path.
            await Play(self,new List<BattleRole> {target}, hitCallback,backToDefaultAnim,playAttack);
        }

        //伤害表现
        public async Task Play(BattleRole self, List<BattleRole> targets, EventModifier hitCallback,bool backToDefaultAnim=true,bool playAttack=true)
        {
            for (var i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                // Targets that cannot act, and covering targets whose covered role is dead, do not
                // move in the first pass.
                if (target.IsUnableAct) continue;
                if (target.CoveredRole != null && target.CoverCount > 0)
                {
                    if (target.CoveredRole.IsDeath) continue;
                    // The current facing is saved so it can be restored once the run ends.
                    var currentRecordDataDir = target.Model.MapModel.CurrentRecordData.Loaction.Dir;
                    // The covering role turns to face its covered role: an ally whose position is
                    // greater faces left, and an enemy whose position is smaller faces right.
                    if (target.IsAlly && target.PositionInBattle> target.CoveredRole.PositionInBattle)
                    {
                         target.Model.MapModel.FreshDir(ERoleDir.Left);
                        
                    }
                    else if (!target.IsAlly && target.PositionInBattle < target.CoveredRole.PositionInBattle)
                    {
                        target.Model.MapModel.FreshDir(ERoleDir.Right);
                    }
                    // The destination is the covered role's front x at its base height, shifted
                    // 0.3 in x (positive for allies, negative for enemies).
                    Vector3 vector3Target = new Vector3( target.CoveredRole.Model.Trans_Front.position.x,target.CoveredRole.Model.Trans_Base.position.y,0);
                    Vector3 vector = target.IsAlly ? new Vector3(0.3f,0,0) : new Vector3(-0.3f,0,0);
                    Vector3 calFinalPos = vector3Target + vector;
                    target.Model.PlaySpriteAnim("run", false);
                    DOTween.To(()=> target.Model.MapModel.transform.position, x=> target.Model.MapModel.transform.position = x, calFinalPos, 0.5f);
                    // The wait equals the tween's 0.5 second length, so idle plays only after
                    // arrival. Each covering target adds 0.5 seconds, because the loop awaits each
                    // one.
                    await new WaitForSeconds(0.5f);
                    target.Model.PlayIdle();
                    target.Model.MapModel.FreshDir(currentRecordDataDir);
                }
            }

            // isBreak marks that the chosen sequence was missing or had no entries.
            var isBreak = false;
            if (UseCommonEffect)
            {
                var showData = ResManager.Instance.CommonBattleEffectShowList.Find(o => o.Id == CommonEffectId);
                if (showData != null && showData.EffectShow != null && showData.EffectShow.EffectShows.Count > 0)
                {
                    await showData.EffectShow.Play(self, targets, hitCallback);
                }
                else
                {
                    isBreak = true;
                }
                
            }
            else
            {
                if (EffectShow != null && EffectShow.EffectShows.Count > 0)
                {
                    await EffectShow.Play(self, targets, hitCallback);
                }
                else
                {
                    isBreak = true;
                }
            }

            
            if (isBreak)
            {
                // With playAttack set, the common show matching that key plays instead. If it is
                // missing or empty nothing plays, and hitCallback is not called in this path.
                if (playAttack)
                {
                    var unarmedShowData = ResManager.Instance.CommonBattleEffectShowList.Find(o => o.Key == "通用徒手攻击");
                    if (unarmedShowData != null && unarmedShowData.EffectShow != null && unarmedShowData.EffectShow.EffectShows.Count > 0)
                    {
                        
                        await unarmedShowData.EffectShow.Play(self, targets, hitCallback);
                    }
                }
                else if (hitCallback != null)
                {
                    // Without playAttack, the hit is applied directly with no attack show.
                    await hitCallback.Invoke();
                }
            }

            // Unlike the first pass, this pass ignores IsUnableAct and whether the covered role
            // died. Every target still marked as covering is brought back.
            for (var i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                if (target.CoveredRole != null && target.CoverCount > 0)
                {
                    if (!target.IsDeath)
                    {
                        // The facing tests are the reverse of the first pass, so a living role
                        // turns toward its own starting spot before running back.
                        if (target.IsAlly && target.PositionInBattle < target.CoveredRole.PositionInBattle)
                        {
                            target.Model.MapModel.FreshDir(ERoleDir.Left);
                        }
                        else if (!target.IsAlly && target.PositionInBattle > target.CoveredRole.PositionInBattle)
                        {
                            target.Model.MapModel.FreshDir(ERoleDir.Right);
                            
                        }
                        target.Model.PlaySpriteAnim("run", false);
                        
                    }
                    // Here the tween targets localPosition zero, not a world point. A dead
                    // covering role slides back as well, only without the run and idle animations.
                    DOTween.To(()=> target.Model.MapModel.transform.localPosition, x=> target.Model.MapModel.transform.localPosition = x, Vector3.zero, 0.5f);
                    await new WaitForSeconds(0.5f);
                    if (!target.IsDeath)
                    {
                        target.Model.PlayIdle();
                        
                    }
                    // Final facing is fixed by side, allies left and enemies right, not the
                    // direction saved earlier.
                    target.Model.MapModel.FreshDir(target.IsAlly?ERoleDir.Left:ERoleDir.Right);
                    target.CoveredRole = null;
                    // Clearing CoveredRole and counting CoverCount down means each Play uses up
                    // one cover for every covering target.
                    target.CoverCount--;
                }
            }
        }
    }
}
