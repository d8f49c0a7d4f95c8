/*
 * Turns a chosen NPC role to face the map hero. Run resolves Target_Role against the triggering
 * unit and takes that unit's Role. When both exist, it points the role at BattleHelper.MapHero's
 * transform; with no target or no role it does nothing.
 */
using System.Numerics;
using System.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json;
using Pathfinding;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;
using LitJson;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色看向主人公")]
    [HelpLink("https://wiki.example/options#Qp9Mv")]
    public class LookToHeroOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        [LabelText("是否强制")]
        public bool IsForce = true;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Stays null unless Target_Role resolves to a unit that has a role, so the look call
            // below is skipped quietly instead of failing.
            MOD_Entity_Role roleMode = null;
            if (Target_Role != null)
            {
                var target = Target_Role.GetTarget(element);
                if (target != null)
                {
                    roleMode = target.Role;
                }
            }

            if (roleMode!=null)
            {
                roleMode.LookAtTarget(BattleHelper.MapHero.transform);
            }
        }
    }
}
