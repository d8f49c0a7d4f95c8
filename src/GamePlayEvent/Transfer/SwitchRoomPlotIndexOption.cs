/*
 * Temporarily switches to a target room and plot branch, runs the tag actions stored under Key on
 * a target node or NPC, then puts everything back. It first finds the tag configuration, from the
 * resolved target unit or, failing that, by searching the room's art map nodes by key and creating
 * their components. Then it hides the map hero, swaps the active room, shows the requested branch
 * and creates its node components before running the tags. Afterwards it restores the common
 * branch, the room's previous branch, the rooms' active states and the hero, in reverse order.
 */
using System;
using System.Threading.Tasks;
using GamePlayEvent;
using LitJson;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
namespace GamePlayEvent.Transfer
{
    [LabelText("切换到剧情分支")]
    public class SwitchRoomPlotIndexOption : BaseOption
    {
        /// <summary>
        /// The room searched for the target and switched to; an empty value makes Run return at
        /// once.
        /// </summary>
        [LabelText("房间标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
        public string RoomKey;
        /// <summary>
        /// Index compared against the position in Branchs and against each BranchDatas entry's
        /// Index.
        /// </summary>
        [LabelText("剧情分支编号")]
        public int PlotBranchIndex;
        /// <summary>
        /// Passed to ActiveTagRun to select which tag actions run on the target.
        /// </summary>
        [LabelText("标识")]
        public string Key;
        /// <summary>
        /// Hides the room's common branch while the tags run; it is shown again afterwards in
        /// either case.
        /// </summary>
        [LabelText("关闭通用分支")]
        public bool CloseCommon;
        [LabelText("目标节点")]
        public TargetData Target_Node = new TargetData();

        /// <summary>
        /// Returns without effect when the room key is empty, Target_Node is null, the room is not
        /// found, or no tag configuration can be located.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (string.IsNullOrEmpty(RoomKey) || Target_Node == null) return;
            var room = BattleHelper.MapContent.GetRoom(RoomKey);
            if (room == null) return;
            #region 获取此次事件的tag存储
            var checkUnitElement = element;
            // The target is resolved from Target_Node alone; the triggering unit is used only as
            // the starting point for that lookup.
            checkUnitElement = Target_Node.GetTarget(element);

            GamePlayTag.TagsConfig targetTags = null;
            if(checkUnitElement != null)
            {
                // An NPC's tags win over a node's when the unit has both.
                if (checkUnitElement.Npc != null)
                {
                    targetTags = checkUnitElement.Npc.GetNpcUnitData().EventData.Tags;
                }
                else if (checkUnitElement.Node != null)
                {
                    if (checkUnitElement.Node.GetNodeData().EventData != null)
                        targetTags = checkUnitElement.Node.GetNodeData().EventData.Tags;
                }
            }
            else
            {
                // Fallback when no live unit was resolved: search the room's data objects by the
                // target's node and NPC keys.
                MOD_Data_Node nodeData = null;
                MOD_Data_Npc npcData = null;
                if(checkUnitElement == null && room.RoomEntity != null)
                {
                    if (!string.IsNullOrEmpty(Target_Node.TargetNodeKey))
                    {
                        var list = room.RoomEntity.GetArtMapNode<MOD_Data_Node>();
                        for(int i = 0; i < list.Count;i++)
                        {
                            if (list[i] != null && list[i].GetKey() == Target_Node.TargetNodeKey)
                            {
                                nodeData = list[i];
                                // A component is created only if the data object has none;
                                // checkUnitElement is set only in that case and stays null when
                                // the component already existed.
                                if (nodeData.transform.GetComponent<MOD_Entity_Node>() == null)
                                {
                                    await nodeData.CreateComponent(room);
                                    checkUnitElement = nodeData.transform.GetComponent<MOD_Entity_Node>();
                                }
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(Target_Node.TargetNpcKey))
                    {
                        var list = room.RoomEntity.GetArtMapNode<MOD_Data_Npc>();
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i] != null && list[i].GetKey() == Target_Node.TargetNpcKey)
                            {
                                npcData = list[i];
                                if (npcData.transform.GetComponent<MOD_Entity_Npc>() == null)
                                {
                                    await npcData.CreateComponent(room);
                                    checkUnitElement = npcData.transform.GetComponent<MOD_Entity_Npc>();
                                }
                                break;
                            }
                        }
                    }
                }

                if (nodeData != null && nodeData.EventData != null)
                {
                    targetTags = nodeData.EventData.Tags;
                }
                // When both a node and an NPC key match, the NPC's tags replace the node's.
                if (npcData != null && npcData.EventData != null)
                {
                    targetTags = npcData.EventData.Tags;
                }
            }

            // The error names the resolved unit when there is one, otherwise the room key.
            if(targetTags == null)
            {
                Debug.LogError((checkUnitElement != null ? checkUnitElement.name : RoomKey) + "的Tag为空");
                return;
            }
            #endregion

            #region 切换逻辑
            // The hero is hidden and the previous room deactivated before the target room is
            // activated, so only one room is active while the tags run.
            await BattleHelper.MapHero.SetActive(false);
            var lastRoom = BattleHelper.WorldContent.CurrentActiveRoom;
            lastRoom.SetActive(false);
            room.SetActive(true);

            // Saves the room's recorded branch so it can be shown again after the tags finish.
            int upBranchIndex = room.Record.ActiveBranchId;
            var desRoot = room.RoomEntity.DesignRoot;

            //关闭或开启通用分支
            if (CloseCommon)
            {
                desRoot.Common.gameObject.SetActive(false);
            }
            else
            {
                desRoot.Common.gameObject.SetActive(true);
            }

            // Shows the requested branch before its nodes get components, so the created
            // components belong to the visible branch.
            ChangeRoomBranch(desRoot, PlotBranchIndex);
            var branchNodes = desRoot.GetArtMapNode<MOD_Data_Node>(PlotBranchIndex);
            for (int i = 0; i < branchNodes.Count; i++)
            {
                await branchNodes[i].CreateComponent(room);
            }

            // The target may be null here when the data object already had a component, and the
            // tag run receives it as is.
            await targetTags.ActiveTagRun(checkUnitElement, Key);

            // Restoration runs in reverse: common branch back on, previous branch shown, target
            // room off, previous room on, and the hero shown last.
            desRoot.Common.gameObject.SetActive(true);
            ChangeRoomBranch(desRoot, upBranchIndex);

            room.SetActive(false);
            lastRoom.SetActive(true);
            await BattleHelper.MapHero.SetActive(true);
            #endregion
        }

        /// <summary>
        /// Shows only the branch matching tarIndex; example: with tarIndex 2, Branchs[2] is
        /// activated and every other non-null entry is hidden.
        /// </summary>
        void ChangeRoomBranch(MapRoomDesignRoot desRoot, int tarIndex)
        {
            // Branch objects are matched by their list position, skipping null entries.
            if (desRoot.CheckIsShowBranchs())
            {
                for (int i = 0; i < desRoot.Branchs.Count; i++)
                {
                    if (desRoot.Branchs[i] == null) continue;

                    if (i == tarIndex)
                    {
                        desRoot.Branchs[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        desRoot.Branchs[i].gameObject.SetActive(false);
                    }
                }
            }
            // Branch data entries are matched by their own Index value rather than their position,
            // and entries with no Node are skipped.
            if (desRoot.CheckIsShowBranchDatas())
            {
                for (int i = 0; i < desRoot.BranchDatas.Count; i++)
                {
                    if (desRoot.BranchDatas[i] != null)
                    {
                        var data = desRoot.BranchDatas[i];
                        if (data.Index != tarIndex)
                        {
                            if (data.Node == null) continue;
                            //隐藏数据
                            data.Node.gameObject.SetActive(false);
                        }
                        else
                        {
                            if (data.Node == null) continue;
                            data.Node.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }
}
