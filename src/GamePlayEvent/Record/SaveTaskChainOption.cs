/*
 * Applies a list of task chain edits to the scene hero's saved chain records and then notifies the
 * map content of the record change. Run first checks every entry's keys and stops with an error
 * before changing anything if any entry is incomplete. It then applies the entries in list order
 * against the hero's TaskChainRecords, using the world's TaskChainConfigs to spot endpoint nodes,
 * so a later entry sees the records left by earlier ones. When any entry is not a Delete or Close,
 * a change notice is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;

//流程图->保存任务链
/*
                已存在             不存在
  创建任务链   提示警告             创建第一个任务节点
  完成任务节点 完成，创建下一个     创建已完成的任务链
  改变任务     添加任务节点         创建任务链
 */
namespace GamePlayEvent.Record
{
    [LabelText("记录任务链数据")]
    public class SaveTaskChainOption : BaseOption
    {
        /// <summary>
        /// Applied in order, so an entry may depend on a chain created by an earlier entry.
        /// </summary>
        [LabelText("任务链列表")]
        public List<TaskData> taskList = new ();

        /// <summary>
        /// One editor-configured edit: the action type, the chain key and, for every action except
        /// Delete and Close, a node key. SubTaskDataNodeKey names the next node to add when a
        /// Complete step moves on.
        /// </summary>
        public class TaskData
        {
            [LabelText("功能类型")]
            public ETaskDataType TaskDataType;

            [LabelText("任务链标识")]
            [ValueDropdown("@CreatorHelper.ModuleEditorInfo.TaskChainKeys")]
            public string ChainKey;

            [LabelText("任务节点标识")]
            [ShowIf("@(!string.IsNullOrEmpty(ChainKey) && (TaskDataType != ETaskDataType.Close && TaskDataType != ETaskDataType.Delete))")]
            [ValueDropdown("@CreatorHelper.ModuleEditorInfo.TaskNodeKeys(ChainKey)")]
            [OnValueChanged("@OnNodeKeyChanged()")]
            public string NodeKey;

            [LabelText("去往任务节点")]
            [ShowIf("@(TaskDataType == ETaskDataType.Complete && CreatorHelper.ModuleEditorInfo.IsShowTargetNodes(ChainKey, NodeKey))")]
            [ValueDropdown("@CreatorHelper.ModuleEditorInfo.TaskSubNodeKeys(ChainKey, NodeKey)")]
            public string SubTaskDataNodeKey;

            /// <summary>
            /// Runs when NodeKey changes in the editor and clears the chosen next node, because
            /// that node was picked from the previous node's sub-nodes.
            /// </summary>
            public void OnNodeKeyChanged()
            {
                SubTaskDataNodeKey = "";
            }

            public enum ETaskDataType
            {
                [LabelText("创建任务链")]
                New,
                [LabelText("完成任务节点")]
                Complete,
                [LabelText("改变任务")]
                Change,
                [LabelText("删除任务链")]
                Delete,
                [LabelText("关闭任务链")]
                Close,
            }
        }
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            
            //输入避免出错
            foreach (var taskData in taskList)
            {
                if (taskData.TaskDataType != TaskData.ETaskDataType.Delete&&taskData.TaskDataType != TaskData.ETaskDataType.Close)
                {
                    if(string.IsNullOrEmpty(taskData.ChainKey)|| string.IsNullOrEmpty(taskData.NodeKey))
                    {
                        UnityEngine.Debug.LogError("任务链或任务未选择key");
                        return;
                    }  
                }
                else
                {
                    if(taskData.TaskDataType == TaskData.ETaskDataType.Delete||taskData.TaskDataType == TaskData.ETaskDataType.Close)
                    {
                        if(string.IsNullOrEmpty(taskData.ChainKey))
                        {
                            UnityEngine.Debug.LogError("任务链未选择key");
                            return;
                        }  
                    }
                }
            }
            // A missing record list is created and stored on the hero info so the edits below have
            // a list to work on.
            var chainRecords = BattleHelper.SceneHeroData.Info.TaskChainRecords;
            if (chainRecords == null)
            {
                chainRecords = new();
                BattleHelper.SceneHeroData.Info.TaskChainRecords = chainRecords;
            }

            var chainConfig = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.TaskChainConfigs;
            foreach (var taskData in taskList)
            {
                bool isFind = false;
                switch (taskData.TaskDataType)
                {
                    // New only starts a chain that has no record yet; an existing chain with that
                    // key is left as it is and only logged.
                    case TaskData.ETaskDataType.New:
                        foreach (var rec in chainRecords)
                        {
                            if (rec.ChainKey == taskData.ChainKey)
                            {
                                isFind = true;
                            }
                        }

                        if (!isFind)
                        {
                            BattleHelper.SceneHeroData.Info.AddChain(taskData.ChainKey,taskData.NodeKey,ETaskChainStatus.Started);
                        }
                        else
                        {
                            Debug.Log("任务链:" + taskData.ChainKey + "已存在");
                        }
                        break;
                    // Complete acts on every record with the chain key. When the node is running,
                    // an endpoint node in the config completes the chain. Otherwise a set
                    // SubTaskDataNodeKey appends that node as the next step, and an empty one
                    // completes the chain. For example, if chain A is running node n1, n1 is not
                    // an endpoint and SubTaskDataNodeKey is n2, a record for n2 is appended and
                    // the status stays unchanged.
                    case TaskData.ETaskDataType.Complete:
                        foreach (var rec in chainRecords)
                        {
                            if (rec.ChainKey == taskData.ChainKey)
                            {
                                //在数据层查看是否完成子节点，有则设置为完成，没有则添加下一个节点
                                if (BattleHelper.SceneHeroData.Info.CheckTaskChainState(taskData.ChainKey,
                                        taskData.NodeKey,TaskChainCheck.ECheckNodeState.Run))
                                {
                                    var nResult = rec.NodeRecords.Find(o => o.NodeKey == taskData.NodeKey);
                                    var isFinal = chainConfig.Find(o => o.ChainKey == taskData.ChainKey).Nodes
                                        .Find(o => o.NodeKey == taskData.NodeKey).IsEndpoint;
                                    if (isFinal)
                                    {
                                        rec.ChainStatus = ETaskChainStatus.Completed;
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(taskData.SubTaskDataNodeKey))
                                        {
                                            TaskNodeRecord node = new();
                                            node.NodeKey = taskData.SubTaskDataNodeKey;
                                            rec.NodeRecords.Add(node);
                                        }
                                        else
                                        {
                                            rec.ChainStatus = ETaskChainStatus.Completed;
                                        }
                                    }
                                }

                                // A matching chain counts as found even if its node was not
                                // running, so it then stays unchanged instead of being created
                                // anew.
                                isFind = true;
                            }
                        }
                        if (!isFind)
                        {
                            // With no record for the chain, it is created already Completed at
                            // NodeKey.
                            BattleHelper.SceneHeroData.Info.AddChain(taskData.ChainKey,taskData.NodeKey,ETaskChainStatus.Completed);
                        }
                        break;
                    case TaskData.ETaskDataType.Change:
                        // Change uses only the first record with the key. It appends NodeKey
                        // without checking whether that node is already recorded, so repeating it
                        // adds the node again. A missing chain is started at NodeKey.
                        var chain = chainRecords.Find(o => o.ChainKey == taskData.ChainKey);
                        if (chain == null)
                        {
                            BattleHelper.SceneHeroData.Info.AddChain(taskData.ChainKey, taskData.NodeKey, ETaskChainStatus.Started);
                        }
                        else
                        {
                            TaskNodeRecord node = new();
                            node.NodeKey = taskData.NodeKey;
                            chain.NodeRecords.Add(node);
                        }
                        break;
                    case TaskData.ETaskDataType.Delete:
                        // Delete removes every record with the chain key; when there is none,
                        // nothing changes.
                        chainRecords.RemoveAll(o => o.ChainKey == taskData.ChainKey);
                        break;
                    case TaskData.ETaskDataType.Close:
                        // Close applies to every record with the chain key, not just the first.
                        if(!string.IsNullOrEmpty(taskData.ChainKey))
                        {
                            foreach (var chain_o in chainRecords)
                            {
                                if(chain_o.ChainKey == taskData.ChainKey)
                                {
                                    //结束已完成任务无效
                                    if(chain_o.ChainStatus != ETaskChainStatus.Completed)
                                    {
                                        chain_o.ChainStatus = ETaskChainStatus.Closed;
                                    }
                                    
                                }
                            }
                        }
                        break;
                }
            }

            // The notice appears only if at least one entry is New, Complete or Change, so a list
            // of only Delete and Close entries shows nothing. The change data, though, is built
            // from the full list, including those entries.
            bool isTip = false;
            foreach (var taskData in taskList)
            {
                if (taskData.TaskDataType != TaskData.ETaskDataType.Delete&&taskData.TaskDataType != TaskData.ETaskDataType.Close)
                {
                    isTip = true;;
                }
            }
            if (isTip)
            {
                PrefabSingleton<UIModuleMenuPanel>.Instance.ActiveClueTip(true);
                ChangeInfoData changeInfoData = new();
                changeInfoData.TitleType = EChangeType.Task;
                changeInfoData.SetDefaultTitleStr(EChangeType.Task);
                changeInfoData.CreatTaskChangeData(taskList);
                await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeInfoData);
            }
            // Runs after every pass that gets through validation, whether or not the notice was
            // shown.
            await BattleHelper.MapContent.OnRecordChange();
        }
    }
}
