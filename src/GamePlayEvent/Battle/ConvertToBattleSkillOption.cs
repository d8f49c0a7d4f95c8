/*
 * Runs a list of battle skill effect options against one battle role's current behaviour data
 * while a battle is active. That role is the fight's hero when UseToHero is set, otherwise the
 * role behind the triggering entity, and BattleHeroInfo when neither yields one.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent.Battle
{
    /// <summary>
    /// 使用战斗中的技能效果配置
    /// </summary>
    [LabelText("使用战斗中的技能效果配置")]
    public class ConvertToBattleSkillOption : BaseOption
    {
        /// <summary>
        /// 对玩家角色生效
        /// </summary>
        [LabelText("对玩家角色生效")]
        public bool UseToHero;
        /// <summary>
        /// 效果列表
        /// </summary>
        [LabelText("效果列表")]
        public List<BattleSkillEvent.BattleSkillBaseOption> List = new List<BattleSkillEvent.BattleSkillBaseOption>();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!BattleHelper.IsInBattle)
            {
                return;
            }
            BattleRole otherRole = null;
            if (UseToHero)
            {
                otherRole = BattleHelper.FightContent.Hero;
            }
            else if (element is MOD_Entity_Role)
            {
                MOD_Entity_Role role = element as MOD_Entity_Role;
                if (role.GetRoleData() != null)
                {
                    otherRole = role.GetRoleData().Role;
                }
            }
            // Also reached when UseToHero is set but the fight has no hero, or when the entity is
            // not a role or has no role data.
            if (otherRole == null)
            {
                otherRole = BattleHelper.BattleHeroInfo;
            }

            if (otherRole != null)
            {
                List<BattleSkillEvent.BattleSkillBaseOption> optionList = List;
                for (int i = 0; i < optionList.Count; i++)
                {
                    // Options run one after another, each awaited, and each receives its own new
                    // ParamTransmitionData rather than one shared across the list.
                    await optionList[i].Run(otherRole.CurrentBehaviourData, new BattleSkillEvent.ParamTransmitionData());
                }
            }
        }
    }
}
