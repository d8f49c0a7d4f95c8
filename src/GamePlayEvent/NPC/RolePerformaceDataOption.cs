/*
 * Writes performance-state settings into an NPC's current record. Run resolves the NPC from
 * Target_Role, returns if there is none, and copies Data.DialogNoLookHero into
 * CurrentRecordData.PerformanceState.
 */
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
    //角色设置演出状态数据
    [LabelText("角色设置演出状态数据")]
    [HelpLink("https://wiki.example/options#RPaOP")]
    public class RolePerformaceDataOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        public RolePerformanceRecordData Data = new RolePerformanceRecordData();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Npc roleMode = null;
            if (Target_Role != null)
            {
                roleMode = Target_Role.GetTarget(element)?.Npc;
            }
            if (roleMode == null)
            {
                return;
            }
            // MOD.ERecord.None means leave unchanged, so only an explicit value overwrites the
            // stored one; no other field of Data is read here.
            if (Data.DialogNoLookHero!=MOD.ERecord.None)
            {
                roleMode.CurrentRecordData.PerformanceState.DialogNoLookHero = Data.DialogNoLookHero;
            }
        }
    }
}
