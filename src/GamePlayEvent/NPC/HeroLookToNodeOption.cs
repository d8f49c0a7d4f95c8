/*
 * Turns the map hero to face a unit resolved through Target_Role from the triggering unit. When
 * Target_Role is null it faces the triggering unit itself, and when the target resolves to null
 * nothing happens.
 */
using System.Threading.Tasks;
using UnityEngine;
namespace GamePlayEvent.NPC
{
    [Sirenix.OdinInspector.LabelText("主人公看向目标")]
    [HelpLink("https://docs.example/gameplay-options#cvCHR")]
    public class HeroLookToNodeOption : BaseOption
    {
        public TargetData Target_Role = new TargetData();
      

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit target = element;
            if (Target_Role != null)
            {
                target = Target_Role.GetTarget(element);
            }

            if (target != null)
            {
                BattleHelper.MapHero.LookAtTarget(target.transform);
            }
        }
    }
}
