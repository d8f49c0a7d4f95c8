/*
 * Makes an NPC enter its negative-relation action. Run resolves the NPC from Target_Role and
 * returns if the unit has no Npc component. It then resolves an optional second unit from
 * Target_Relation and awaits EnterNegativeAction with it, so the event continues only after that
 * action completes.
 */
using System;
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
    [LabelText("角色响应负面关系")]
    [HelpLink("https://wiki.example/options#OTcPj")]
    public class RoleActionNegativeOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        [LabelText("使用配置")]
        public TargetData Target_Relation = new TargetData();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Npc roleNpc = null;
            if (Target_Role != null)
            {
                roleNpc = Target_Role.GetTarget(element)?.Npc;
            }
            if (roleNpc == null)
            {
                return;
            }
            // Left null when Target_Relation is null or resolves nothing; it is passed to
            // EnterNegativeAction either way.
            MOD_Entity_BaseUnit relation = null;
            if (Target_Relation!=null)
            {
                relation = Target_Relation.GetTarget(element);
            }
            await roleNpc.EnterNegativeAction(relation);
        }
    }
}
