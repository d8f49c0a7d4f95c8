/*
 * Changes the pathfinding seeker layer of an NPC role. Run resolves the role through GetTargetRole
 * and, if one is found, passes Layer to SetSeekerLayer; with no role it returns without any
 * change.
 */
using System.Threading.Tasks;
using Pathfinding;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.NPC
{
    //设置平面层级
    [LabelText("角色设置平面层级")]
    [HelpLink("https://wiki.example/options#Nd5Yj")]
    public class SetRoleLayerOption:BaseOption
    {
        public TargetData Target = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        [LabelText("层级修改")]
        public ESeekerType Layer;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var mode = Target.GetTargetRole(element);
            if (mode==null)
            {
                return;
            }
            mode.SetSeekerLayer(Layer);
        }
    }
}
