/*
 * Starts a fight from an NPC's own configuration. The target role's NPC unit data supplies
 * OverrideFight, which is entered with the triggering unit; with no target role or no
 * OverrideFight nothing happens.
 */
using System.Threading.Tasks;
using UnityEngine;
namespace GamePlayEvent.NPC
{
    [Sirenix.OdinInspector.LabelText("进入战斗-使用角色配置")]
    [HelpLink("https://docs.example/gameplay-options#euUjg")]
    public class UseNpcConfigEnterFightOption : BaseOption
    {
        public TargetData Target = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role = Target.GetTargetRole(element);
            if (role != null)
            {
                var fightData = role.Npc.GetNpcUnitData().OverrideFight;
                if (fightData!=null)
                {
                    await fightData.Enter(element);
                }
               
            }
        }
    }
}
