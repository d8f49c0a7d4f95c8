/*
 * Timeline step that sets the door open state of a node resolved from Target_Node, and changes
 * nothing when the node does not resolve.
 */
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace GamePlayEvent.TimeLine
{
    [HelpLink("https://help.example/timeline-options#ATYLW")]
    [LabelText("设置门状态")]
    public class SetDoorStateOption: BaseOption
    {
        public TargetData Target_Node = new TargetData() { ShowType = TargetData.EShowType.Node };

        [LabelText("门状态数据")]
        public DoorRelationRecordData Data = new DoorRelationRecordData();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit node = null;
            if (Target_Node != null)
            {
                node = Target_Node.GetTarget(element);
            }
            if (node != null)
            {
                // Only the Open field of Data is copied into the door's current record, and a
                // value of None leaves the record unchanged.
                if (Data.Open != MOD.ERecord.None)
                {
                    node.Door.CurrentRecordData.DoorRelation.Open = Data.Open;
                }
            }
        }
    }
}
