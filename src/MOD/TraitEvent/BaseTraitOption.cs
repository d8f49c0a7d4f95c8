/*
 * Defines the base type for trait effects. Subclasses override Active and UnActive, which do
 * nothing here, and can call GetTargets to turn a target type into living roles for the trait
 * owner. GetTargets reads BattleHelper state: in battle it picks from the allies or the current
 * enemy wave, according to the owner's side; outside battle it draws only on the hero team.
 * TraitToGameOption passes its BaseOption list to BattleHelper.TriggerOpts, aimed at the owner's
 * NPC model or at the map hero.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using MOD.TraitEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD.TraitEvent
{
    /// <summary>
    /// 基础规则效果类型
    /// </summary>
    public class BaseTraitOption : MOD_ES3Data
    {
        public enum ETraitTargetType
        {
            None,
            [LabelText("自身")]
            Self,
            [LabelText("所有友方")]
            AllAlly,
            [LabelText("除了自己外的所有友方")]
            AllAllyExceptSelf, 
        }
        
        
        /// <summary>
        /// Builds a new list on each call. A null owner or owner role, or the target type None,
        /// gives an empty list. Self adds the owner without checking IsDeath, while both ally types
        /// skip dead roles.
        /// </summary>
        public List<Game.BattleRole> GetTargets(ETraitTargetType targetType, RoleData role, MOD_Dynamic_Trait trait)
        {
            List<Game.BattleRole> roles = new List<Game.BattleRole>();
            switch (targetType)
            {
                case ETraitTargetType.Self:
                    if (role != null && role.Role != null)
                    {
                        roles.Add(role.Role);
                    }
                    break;
                case ETraitTargetType.AllAlly:
                    if (role != null && role.Role != null)
                    {
                        // Side comes from the owner's IsAlly: an ally owner gets the Allies list,
                        // and any other owner gets CurWaveEnemies.
                        if (BattleHelper.IsInBattle)
                        {
                            if (role.Role.IsAlly)
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    var target = BattleHelper.FightContent.Allies[i];
                                    if (!target.IsDeath)
                                    {
                                        roles.Add(target);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    var target = BattleHelper.FightContent.CurWaveEnemies[i];
                                    if (!target.IsDeath)
                                    {
                                        roles.Add(target);
                                    }
                                }
                            }
                        }
                        else if (role.Role.IsAlly)
                        {
                            List<Game.BattleRole> targets = BattleHelper.GetHeroTeamRoleList();
                            for (int i = 0; i < targets.Count; i++)
                            {
                                var target = targets[i];
                                if (!target.IsDeath)
                                {
                                    roles.Add(target);
                                }
                            }
                        }
                    }

                    break;
                case ETraitTargetType.AllAllyExceptSelf:
                    if (role != null && role.Role != null)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            if (role.Role.IsAlly)
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    var target = BattleHelper.FightContent.Allies[i];
                                    // Works like AllAlly but leaves out the owner's own role,
                                    // compared by reference.
                                    if (!target.IsDeath && target != role.Role)
                                    {
                                        roles.Add(target);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    var target = BattleHelper.FightContent.CurWaveEnemies[i];
                                    if (!target.IsDeath && target != role.Role)
                                    {
                                        roles.Add(target);
                                    }
                                }
                            }
                        }
                        else if (role.Role.IsAlly)
                        {
                            List<Game.BattleRole> targets = BattleHelper.GetHeroTeamRoleList();
                            for (int i = 0; i < targets.Count; i++)
                            {
                                var target = targets[i];
                                if (!target.IsDeath && target != role.Role)
                                {
                                    roles.Add(target);
                                }
                            }
                        }
                    }

                    break;
                
            }

            return roles;
        }

        /// <summary>
        /// 应用规则
        /// </summary>
        /// <param name="role"></param>
        /// <param name="trait"></param>
        /// <param name="param"></param>
        public virtual async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {

        }

        /// <summary>
        /// 取消应用规则(战斗中角色切换的时候执行)
        /// </summary>
        /// <param name="role"></param>
        /// <param name="trait"></param>
        public virtual async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {

        }
    }
    
    /// <summary>
    /// 转为GameOption
    /// </summary>
    [LabelText("转为GameOption")]
    public class TraitToGameOption : BaseTraitOption
    {
        /// <summary>
        /// Uses the owner's NPC model when GetTarNpcModel finds one, and returns right after. A
        /// null role, or no model found, sends the options to the map hero instead.
        /// </summary>
        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null)
            {
                var model = BattleHelper.GetTarNpcModel(role);
                if (model != null)
                {
                    await BattleHelper.TriggerOpts(Opts, model);
                    return;
                }
            }
            
            await BattleHelper.TriggerOpts(Opts, BattleHelper.MapHero);
        }

        /// <summary>
        /// The whole list runs in a single TriggerOpts call.
        /// </summary>
        public List<BaseOption> Opts = new List<BaseOption>();
    }
}
