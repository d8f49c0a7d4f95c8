/*
 * Adds the non-hero targets of a hero's skill to the scene hero's team, and only outside battle.
 * Each target's role key comes from its map NPC unit data. Roles already in the team are skipped,
 * and the rest are added one at a time, with each add awaited before the next.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("将目标加入队伍")]
    [HelpLink("https://help.example/battle-skill-options#JgKiA")]
    public class AddRoleToTeammateOption : BattleSkillBaseOption
    { 
        [HideInInspector]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null || data.Self == null)
            {
                return;
            }
            // Runs only when the caster is the hero and no battle is in progress.
            if (data.Self.IsHero == false || BattleHelper.IsInBattle)
            {
                return;
            }

            if (data.Targets.Count > 0)
            { 
                for (int i = 0; i < data.Targets.Count; i++)
                {
                    BattleRole item = data.Targets[i];
                    if (item.IsHero == true)
                    {
                        continue;
                    }
                          
                    // Stays empty when the target has no map model, and the empty key is then used
                    // for the team lookup.
                    string roleKey = "";
                    if(item != null && item.Model != null && item.Model.MapModel != null)
                    {
                        roleKey = item.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
                    }

                    // HaveTeammate skips roles that already joined, including ones added earlier
                    // in this same loop.
                    if (BattleHelper.SceneHeroData.HaveTeammate(roleKey))
                    {
                        continue;
                    }
                    await BattleHelper.SceneHeroData.AddTeamRole(roleKey, "");

                }
            } 
        }
    }
}
