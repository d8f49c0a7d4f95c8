/*
 * Builds the display entry for a task chain event. It finds the chain config for taskData.ChainKey
 * in the current world's record, then the main and sub node configs, and formats one description
 * line according to the event type. A failed lookup logs the key and returns without setting title
 * or DecStr. A node match is required except for Delete and Close, and a sub node match is
 * required only when a sub key is given.
 */
using UnityEngine;

public class TaskChange : BaseChangeData
{
    /// <summary>
    /// 任务链数据
    /// </summary>
    public GamePlayEvent.Record.SaveTaskChainOption.TaskData taskData;

    public override void CreatChangeDec()
    {
        base.CreatChangeDec();

        //1.获取任务链列表
        TaskChainConfig taskConfig = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.TaskChainConfigs.Find((o) => o.ChainKey.Equals(taskData.ChainKey));

        if (taskConfig == null)
        {
            Debug.Log("获取任务索链KEY异常： " + taskData.ChainKey);
            return;
        }

        TaskNodeConfig nodeConfig = taskConfig.Nodes.Find((o) => o.NodeKey.Equals(taskData.NodeKey));

        // Only Delete and Close may pass without a matching node, so nodeConfig can be null past
        // this point only for those two types.
        if (taskData.TaskDataType != GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType.Delete && taskData.TaskDataType != GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType.Close)
        {
            if (nodeConfig == null)
            {
                Debug.Log("获取任务节点KEY异常： " + taskData.NodeKey);
                return;
            }
        }

        TaskNodeConfig subNodeConfig = taskConfig.Nodes.Find((o) => o.NodeKey.Equals(taskData.SubTaskDataNodeKey));

        if (!string.IsNullOrEmpty(taskData.SubTaskDataNodeKey) && subNodeConfig == null)
        {
            Debug.Log("获取子任务节点KEY异常： " + taskData.SubTaskDataNodeKey);
            return;
        }

        //2.组装描述字符串
        string Mask_Format1 = Singleton<LocalizationHandler>.Instance.GetGlobalValue("{0}[{1}-{2}]", "");
        
        //任务完成[极意药房-鼠时雄下落]
        string Mask_Format2 = Singleton<LocalizationHandler>.Instance.GetGlobalValue("{0}[{1}]", "");
        
        //获得任务[调查现场]
        
        //2.1 任务链名
        string chainKeyName = string.Empty;

        // If the chain name is missing or resolves to empty text, a marker followed by the raw
        // ChainKey is shown instead.
        if (taskConfig.ChainName != null)
        {
            chainKeyName = taskConfig.ChainName.GetValue();
        }

        if (string.IsNullOrEmpty(chainKeyName))
        {
            chainKeyName = "错误chainKeyName:" + taskConfig.ChainKey;
        }

        //2.2 节点名
        string nodKeyName = string.Empty;

        if (nodeConfig != null && nodeConfig.NodeName != null)
        {
            nodKeyName = nodeConfig.NodeName.GetValue();
        }

        // The fallback is built only when a node was found. For Delete or Close with no matching
        // node, nodKeyName stays empty.
        if (string.IsNullOrEmpty(nodKeyName) && nodeConfig != null)
        {
            nodKeyName = "错误nodeKeyName:" + nodeConfig.NodeKey;
        }

        //2.3 子节点名 组合任务
        string subNodeKeyName = string.Empty;

        // This line and the one below both test the sub key first; subNodeConfig is non-null
        // whenever that key is non-empty, because of the check above.
        if (!string.IsNullOrEmpty(taskData.SubTaskDataNodeKey) && subNodeConfig.NodeName != null)
        {
            subNodeKeyName = subNodeConfig.NodeName.GetValue();
        }

        if (!string.IsNullOrEmpty(taskData.SubTaskDataNodeKey) && string.IsNullOrEmpty(subNodeKeyName))
        {
            subNodeKeyName = "错误子NodeKeyName:" + subNodeConfig.NodeKey;
        }

        //3. 赋值Title
        string title = "任务链变化";

        // endText stays empty for any type without a case below, which gives an empty description.
        string endText = "";

        switch (taskData.TaskDataType)
        {
            // New, Close and an endpoint Complete use the three-slot format: label, chain name and
            // node name. Change, Delete and a non-endpoint Complete use the two-slot format.
            case GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType.New:
                string newLabel = Singleton<LocalizationHandler>.Instance.GetGlobalValue("获得任务", "");
                endText = string.Format(Mask_Format1, newLabel, chainKeyName, nodKeyName);
                break;
            case GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType.Complete:
                // nodeConfig is non-null here, since Complete passed the node check. A
                // non-endpoint node shows the sub node as a newly obtained task.
                if (nodeConfig.IsEndpoint)
                {
                    string completeLabel = Singleton<LocalizationHandler>.Instance.GetGlobalValue("任务完成", "");
                    endText = string.Format(Mask_Format1, completeLabel, chainKeyName, nodKeyName);
                }
                else
                {
                    string subNodeLabel = Singleton<LocalizationHandler>.Instance.GetGlobalValue("获得任务", "");
                    // subNodeKeyName is empty when no sub key was given, so the name slot is blank
                    // in that case.
                    endText = string.Format(Mask_Format2, subNodeLabel, subNodeKeyName);
                }
                break;
            case GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType.Change:
                string changeLabel = Singleton<LocalizationHandler>.Instance.GetGlobalValue("获得任务", "");
                endText = string.Format(Mask_Format2, changeLabel, nodKeyName);
                break;
            case GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType.Delete:
                string deleteLabel = Singleton<LocalizationHandler>.Instance.GetGlobalValue("任务删除", "");

                // A Delete with a node key names the node, and one without names the whole chain.
                // A node key that matched nothing leaves the slot empty.
                if (!string.IsNullOrEmpty(taskData.NodeKey))
                {
                    endText = string.Format(Mask_Format2, deleteLabel, nodKeyName);
                }
                else
                {
                    endText = string.Format(Mask_Format2, deleteLabel, chainKeyName);
                }
                break;
            case GamePlayEvent.Record.SaveTaskChainOption.TaskData.ETaskDataType.Close:
                string closeLabel = Singleton<LocalizationHandler>.Instance.GetGlobalValue("任务链关闭", "");
                // If Close has no matching node, the node slot is filled with an empty string.
                endText = string.Format(Mask_Format1, closeLabel, chainKeyName, nodKeyName);
                break;
        }

        // The local title string shadows the field, so every event type gets the same fixed title
        // key.
        this.title = new LocalizationGlobalKeyData()
        {
            TarKey = title,
            InputText = title
        };

        this.DecStr = new LocalizationGlobalKeyData()
        {
            TarKey = endText,
            InputText = endText
        };
    }
}
