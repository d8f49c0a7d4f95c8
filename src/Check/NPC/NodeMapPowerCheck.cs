/*
 * Branch condition on whether entering a target map node costs move power, with IsConsume choosing
 * which answer counts as success. It resolves the node from Target_Node, reads the node's power
 * data, and for one-time costs looks up whether the node was already entered in the save of the
 * map that lists it. Whenever the power data is found, the two IsConsume branches return opposite
 * results.
 */
namespace Check.NPC;

[Sirenix.OdinInspector.LabelText("节点行动力消耗检测")]
public class NodeMapPowerCheck : BaseBranchCheck
{
    [Sirenix.OdinInspector.LabelText("目标地图节点")]
    public GamePlayEvent.TargetData Target_Node = new()
    {
        ShowType = GamePlayEvent.TargetData.EShowType.Node
    };
    [Sirenix.OdinInspector.LabelText("需要消耗")]
    public bool IsConsume;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MOD_Entity_BaseUnit targetNode = null;
        // Without Target_Node or a resolved node the check falls to the final false for either
        // IsConsume setting.
        if (Target_Node != null)
            targetNode= Target_Node.GetTarget(element);
        
        if (targetNode != null
            && targetNode.CurrentRecordData != null
            && targetNode.Node.CurrentRecordData.MapPowerData != null)
        {
            NodeMapPowerData RecordForCostPower = targetNode.Node.CurrentRecordData.MapPowerData;
            // IsConsume false succeeds when no power will be taken: the cost is zero or less, or
            // it is a one-time cost already paid by entering the node.
            if (IsConsume == false)
            {
                if (RecordForCostPower.Consume > 0)
                {
                    ///如果是不是允许重复消耗
                    if (!RecordForCostPower.IsRepeatConsume)
                    {
                        //检查当前节点数据
                        //节点分属的大地图类型
                        for (int i = 0; i < BattleHelper.CurModule.TransferMapConfig.List.Count; i++)
                        {
                            // Only the first transfer map whose node list holds the target key
                            // decides; later maps are not checked.
                            BaseMapNodeData mapNode = BattleHelper.CurModule.TransferMapConfig.List[i];
                            bool isInThisMap = mapNode.NodeList.Find((o) =>
                            {
                                return o.NodeKey == targetNode.Data.Key;
                            })
                                               != null;
                            if (isInThisMap)
                            {
                                //存档信息
                                MapSaveData mapsave = BattleHelper.Record.MapRecord.GetMapSaveData(mapNode.MapDataKey);
                                // A missing save or an unentered node means the one-time cost is
                                // still due, so the break leads to false; a node listed in no map
                                // also ends at false.
                                if (mapsave == null || mapsave.EnterNodeNames.Contains(targetNode.Data.Key) == false)
                                    break;

                                return true;
                            }
                        }

                        return false;
                    }
                    else
                        return false;
                }
                else
                    return true;
            }
            else
            {
                // IsConsume true succeeds when power will be taken; for example Consume 2, not
                // repeatable, with the node already in EnterNodeNames gives false here and true in
                // the other branch.
                if (RecordForCostPower.Consume > 0)
                {
                    ///如果是不是允许重复消耗
                    if (!RecordForCostPower.IsRepeatConsume)
                    {
                        //检查当前节点数据
                        //节点分属的大地图类型
                        for (int i = 0; i < BattleHelper.CurModule.TransferMapConfig.List.Count; i++)
                        {
                            BaseMapNodeData mapNode = BattleHelper.CurModule.TransferMapConfig.List[i];
                            bool isInThisMap = mapNode.NodeList.Find((o) =>
                            {
                                return o.NodeKey == targetNode.Data.Key;
                            })
                                               != null;
                            if (isInThisMap)
                            {
                                //存档信息
                                MapSaveData mapsave = BattleHelper.Record.MapRecord.GetMapSaveData(mapNode.MapDataKey);
                                if (mapsave == null || mapsave.EnterNodeNames.Contains(targetNode.Data.Key) == false)
                                    break;

                                return false;
                            }
                        }

                        return true;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }


        return false;
    }

}
