/*
 * Redirects mythical creatures away from the buffed role. This applies to each such creature among
 * the target's current behaviour targets whose only chosen target is the buffed role. That
 * creature's target list is replaced by one randomly picked other ally.
 */
using System;
using System.Collections.Generic;
using Game;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("改变神话生物选取的目标")]
    public class Buff_EnemyTargetBuff : BaseBuffOption
    {
        [HideInInspector]
        public int Id;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            BattleRole role;
            for (int i = 0; i < target.CurrentBehaviourData.Targets.Count; i++)
            {
                role = target.CurrentBehaviourData.Targets[i];
                if (role.Data.RoleType == ERoleType.MythicalCreature)
                {
                    // With exactly one ally, removing the target would leave no one to pick, so
                    // that case is skipped. Example: allies A, B and C with target B give
                    // candidates A and C.
                    if (BattleHelper.FightContent.AllAllies.Count != 1 && role.CurrentBehaviourData.Targets.Count == 1 && role.CurrentBehaviourData.Targets[0] == target)
                    {
                        List<BattleRole> rs = new List<BattleRole>();
                        rs.AddRange(BattleHelper.FightContent.AllAllies);
                        rs.Remove(target);
                        // A fresh list replaces the creature's targets instead of editing the
                        // existing one.
                        role.CurrentBehaviourData.Targets = new List<BattleRole>();
                        role.CurrentBehaviourData.Targets.Add(rs[BattleHelper.RandomRange(0, rs.Count)]);
                    }
                }
            }
        }
    }
}
