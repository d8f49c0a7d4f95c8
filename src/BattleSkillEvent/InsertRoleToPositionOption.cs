/*
 * Moves each target to the front or back of its side's line-up in battle through
 * InsertRoleToPosition. Targets come from GetTargets with TargetType. ChangeToFront is checked
 * first, and with neither flag set nothing moves. Allies and enemies use different position
 * numbering, computed from the current roster sizes.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace BattleSkillEvent
{
    [LabelText("改变站位")]
    [HelpLink("https://help.example/battle-skill-options#boWZx")]
    public class InsertRoleToPositionOption : BattleSkillBaseOption
    {
        /// <summary>
        /// The two flags hide each other in the inspector, so normally only one is set.
        /// </summary>
        [LabelText("移到最前排")]
        [ShowIf("@ChangeToBack == false", true)]
        public bool ChangeToFront;

        [LabelText("移到最后排")]
        [ShowIf("@ChangeToFront == false", true)]
        public bool ChangeToBack;

        [LabelText("目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if(BattleHelper.IsInBattle == false)
            {
                return;
            }

            List<BattleRole> targets = GetTargets(data, this.TargetType, param);
            for (int i = 0; i < targets.Count; i++)
            {
                BattleRole target = targets[i];
                if (this.ChangeToFront)
                {
                    // For allies the front is the highest index, Allies.Count - 1, and the back is
                    // 0; with four allies the front is 3.
                    if (target.IsAlly)
                    {
                        await BattleHelper.FightContent.InsertRoleToPosition(target, BattleHelper.FightContent.Allies.Count - 1);
                    }
                    else
                    {
                        // Enemy positions passed here start at 4, so the front enemy slot is 4.
                        await BattleHelper.FightContent.InsertRoleToPosition(target, 4);
                    }
                }
                else if (this.ChangeToBack)
                {
                    if (target.IsAlly)
                    {
                        await BattleHelper.FightContent.InsertRoleToPosition(target, 0);
                    }
                    else
                    {
                        // The enemy back slot is 4 + CurWaveEnemies.Count - 1; with three enemies
                        // it is 6.
                        await BattleHelper.FightContent.InsertRoleToPosition(target, 4 + BattleHelper.FightContent.CurWaveEnemies.Count - 1);
                    }
                }
            }

        }
    }
}
