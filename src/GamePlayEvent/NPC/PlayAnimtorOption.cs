/*
 * Triggers a named animator animation on an NPC role's model. Run resolves the role through
 * GetTargetRole and skips when the role or its model is missing. It then normalises two spellings
 * of the fade names and calls PlayModelAnim with the name and a second argument of 0.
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
    //角色动画
    [LabelText("角色动画控制器")]
    [HelpLink("https://wiki.example/options#zzC0Z")]
    public class PlayAnimtorOption:BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        [LabelText("动画名字")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimtorList")]
        public string AnimName;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role roleMode = null;
            if (Target_Role != null)
            {
                roleMode = Target_Role.GetTargetRole(element);
            }

            if (roleMode==null || roleMode.Model==null)
            {
                return;
            }
            // Fadein and Fadeout are rewritten to FadeIn and FadeOut; the field itself is changed,
            // so the option keeps the corrected name for later runs.
            if (AnimName == "Fadein")
            {
                AnimName = "FadeIn";
            }
            if (AnimName == "Fadeout")
            {
                AnimName = "FadeOut";
            }
            roleMode.Model.PlayModelAnim(AnimName, 0);
        }
    }
}
