/*
 * Switches one resolved unit on or off: Run finds the target from the acting unit, then awaits
 * that unit's SetActive with the configured IsActive flag.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

namespace GamePlayEvent.TimeLine
{
    [HelpLinkAttribute("https://help.example/docs/timeline#PCl5S")]
    [Sirenix.OdinInspector.LabelTextAttribute("目标开关")]
    public class ActiveNodeOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("是否激活")] public bool IsActive;

        public TargetData Target_Node = new TargetData();

        /// <summary>
        /// Does nothing when Target_Node is null or resolves to no unit, so a missing target never
        /// throws here.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit targetNode = null;
            if (Target_Node != null)
            {
                targetNode = Target_Node.GetTarget(element);
            }

            if (targetNode != null)
            {
                await targetNode.SetActive(IsActive);
            }
        }
    }
}
