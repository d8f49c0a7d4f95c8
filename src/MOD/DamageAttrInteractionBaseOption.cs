/*
 * Defines configurable operations run when damage and attributes interact: a base option that
 * resolves which roles it affects, plus a damage option and a buff change option built on it. Run
 * on the base stores the source and target in Self and Target, and GetTargets reads those fields,
 * so a derived Run must call base.Run before GetTargets. Both derived options check their inputs,
 * call base.Run, then apply their effect to each resolved role in turn.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 操作器
    /// </summary>
    public class DamageAttrInteractionBaseOption : MOD_ES3Data
    {
        #region 配置

        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public ETargetType TargetType;
        
        /// <summary>
        /// 目标类型
        /// </summary>
        public enum ETargetType
        {
            [LabelText("目标")]
            Target,
            
            [LabelText("自身")]
            Self,
            
            [LabelText("所有")]
            All,
        }
        
        #endregion

        #region 逻辑

        /// <summary>
        /// 自己
        /// </summary>
        [ES3NonSerializable]
        [UnityEngine.HideInInspector]
        public Game.BattleRole Self;
        
        /// <summary>
        /// 目标
        /// </summary>
        [ES3NonSerializable]
        [UnityEngine.HideInInspector]
        public Game.BattleRole Target;

        /// <summary>
        /// 执行效果
        /// </summary>
        public virtual async Task Run(Game.BattleRole source, Game.BattleRole target)
        {
            // Overwrites the roles of any previous call, so an option instance reflects only its
            // most recent Run.
            Self = source;
            Target = target;
        }


        /// <summary>
        /// 返回目标
        /// </summary>
        /// <returns></returns>
        public List<Game.BattleRole> GetTargets()
        {
            var list = new List<Game.BattleRole>();

            // With source A and target B, Target yields [B], Self yields [A] and All yields [A, B]
            // in that order; a value outside the enum gives an empty list.
            switch (TargetType)
            {
                case ETargetType.Target:
                    list.Add(Target);
                    break;
                
                case ETargetType.Self:
                    list.Add(Self);
                    break;
                
                case ETargetType.All:
                    list.Add(Self);
                    list.Add(Target);
                    break;
            }


            return list;
        }
        
        #endregion
    }


    /// <summary>
    /// 额外造成伤害的 操作方式
    /// </summary>
    [LabelText("造成伤害")]
    public class DamageAttrInteraction_DamageOption : DamageAttrInteractionBaseOption
    {
        /// <summary>
        /// 伤害
        /// </summary>
        [LabelText("伤害配置")] 
        public DamageData Damage = new DamageData();
        
        /// <summary>
        /// 伤害倍数
        /// </summary>
        [LabelText("伤害倍数")]
        public float DamageRatio = 1;

        /// <summary>
        /// 执行效果
        /// </summary>
         public override async Task Run(Game.BattleRole source, Game.BattleRole target)
         {
             // Returns before base.Run, so on a null input Self and Target keep their previous
             // values.
             if (source == null || target == null || Damage == null)
                 return;

             await base.Run(source, target);

             // One DamageAdditionalData and one DamageSourceRecord are built per Run and shared by
             // every target in the loop below.
             var addData = new DamageAdditionalData
             {
                 SourceType = EDamageSourceType.DamageAttrInteraction,
                 EnableChangeDamageValue = true,
                 DamageRatio = DamageRatio,
                 AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(Damage),
             };


             var damageSource = new DamageSourceRecord
             {
                 Source = source,
                 SourceType = DamageSourceRecord.EDamageSourceType.DamageAttrInteraction,
             };


             //播放攻击
             foreach (var role in GetTargets())
             await this.Damage.Play(source, role, new EventModifier(async () =>
             {
                 // Runs when Damage.Play invokes its callback, computing damage for this role with
                 // the shared addData and then applying it through OnHit; the last argument to
                 // Play is true only when the role hit is not the source itself.
                 var damage = BattleHelper.CalculationDamage(this.Damage, source, role, addData);
                 await role.OnHit(source, damage, this.Damage, addData, damageSource);
             }), source != role);
         } 
    }

    /// <summary>
    /// 获取 buff 的执行方式
    /// </summary>
    [LabelText("buff 变化")]
    public class DamageAttrInteraction_BuffChangeOption : DamageAttrInteractionBaseOption
    {
        /// <summary>
        /// buff 添加方式
        /// </summary>
        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;
        
        /// <summary>
        /// buff 参数
        /// </summary>
        [LabelText("buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;
        
        /// <summary>
        /// buff 层数
        /// </summary>
        [LabelText("层数变化")] 
        [ShowIf("@ChangeType == EAddChangeMode.SetLayer")]
        public MODValue LayerCount = new MODValue();
              
        /// <summary>
        /// 执行效果
        /// </summary>
        public override async Task Run(Game.BattleRole source, Game.BattleRole target)
        {
            // Returns before base.Run, so a null role leaves Self and Target unchanged and no buff
            // is touched.
            if (source == null || target == null)
                return;
            
            await base.Run(source, target);


            // Applies the change to each resolved role; when adding, source is passed as the giver
            // whichever role receives the buff.
            foreach (var role in GetTargets())
            switch (ChangeType)
            {
                case EAddChangeMode.Add:
                    await BuffHelper.AddBuff(role, source, BuffId);
                    break;
                
                case EAddChangeMode.Remove:
                    await BuffHelper.RemoveBuff(role, BuffId);
                    break;
                
                case EAddChangeMode.SetLayer:
                    // SetLayer only changes a buff the role already has; if GetBuff returns null
                    // nothing is added, and LayerCount.GetValue() is read once per target role.
                    var buff = BuffHelper.GetBuff(role, BuffId);
                    if (buff != null)
                        await buff.ChangeLayer(role, LayerCount.GetValue(), false, false);
                    break;
            }
        }
    }
}
