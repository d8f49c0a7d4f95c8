/*
 * Resets the state of a target role and, optionally, of its whole side. The target's battle role
 * is collected first, then allies or enemies depending on its side. ResetThisState is then awaited
 * on each collected role's data in turn.
 */
using System.Threading.Tasks;
using UnityEngine;
using System.Collections.Generic;
using Game;

namespace GamePlayEvent.NPC
{
    [Sirenix.OdinInspector.LabelText("角色重置状态")]
    [HelpLink("https://docs.example/gameplay-options#c5bZ4")]
    public class RestRoleState : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("目标人物")]
        public TargetData Target = new TargetData
        {
            ShowType = TargetData.EShowType.Npc,
        };

        [Sirenix.OdinInspector.LabelText("应用到所有队友")]
        public bool IncludeAllTeammate = false;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var mainTarget = Target.GetTarget(element);

            // Any missing link from unit to role data ends the option without resetting anything.
            if (mainTarget == null || mainTarget.Role == null || mainTarget.Role.GetRoleData() == null)
            {
                return;
            }

            var roleData = mainTarget.Role.GetRoleData();
            if (roleData != null)
            {
                List<BattleRole> resetRoles = new List<BattleRole>();
                var mainRole = roleData.Role;
                if (mainRole != null)
                {
                    resetRoles.Add(mainRole);
                    if (IncludeAllTeammate)
                    {
                        // The side follows the main role. Allies come from the fight's ally list
                        // during battle and from the team list outside it. Enemies come only from
                        // the current wave during battle, so outside battle an enemy target is
                        // reset alone.
                        if (mainRole.IsAlly)
                        {
                            if (BattleHelper.IsInBattle)
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    var team = BattleHelper.FightContent.Allies[i];
                                    // The main role is already first in the list, so skipping it
                                    // here keeps it from being reset twice; other duplicates are
                                    // not filtered.
                                    if (team != mainRole)
                                    {
                                        resetRoles.Add(team);
                                    }
                                }
                            }
                            else
                            {
                                var team = BattleHelper.GetAllTeamRoleList();
                                for (int i = 0; i < team.Count; i++)
                                {
                                    var role = team[i];
                                    if (role != mainRole)
                                    {
                                        resetRoles.Add(role);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (BattleHelper.IsInBattle)
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                    if (role != mainRole)
                                    {
                                        resetRoles.Add(role);
                                    }
                                }
                            }
                        }
                    }

                    // Resets run one at a time in list order, and roles without Data are skipped.
                    // Example: with IncludeAllTeammate set and an ally target in battle, allies
                    // [A, main, B] give the order main, A, B.
                    for (int i=0;i < resetRoles.Count; i++)
                    {
                        var role = resetRoles[i];
                        if (role.Data != null)
                        {
                            await role.Data.ResetThisState();
                        }
                    }
                }
            }
        }
    }
}
