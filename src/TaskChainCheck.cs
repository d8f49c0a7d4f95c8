/*
 * Tests the scene hero's task chain records: whether a chain exists, what status it has, and the
 * state or existence of a node inside it. IsReach ignores the checked element and delegates to
 * IsMatch. IsMatch looks up the chain record by TaskChainKey once, then branches on CheckType.
 * CheckChainExit acts as an existence flag for the existence checks and as an equal/not-equal
 * switch for the chain-state check. Node checks go through CheckTaskChainState on the hero info.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;
/// <summary>
/// 任务检测
/// </summary>
[Sirenix.OdinInspector.LabelText("任务链检测")]
public class TaskChainCheck : BaseBranchCheck
{
    /// <summary>
    /// 任务链Key
    /// </summary>
    [LabelText("任务链标识")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo." + nameof(CreatorHelper.ModuleEditorInfo.TaskChainKeys))]
    public string TaskChainKey;

    /// <summary>
    /// 任务节点Key
    /// </summary>
    [LabelText("任务节点标识")]
    [ValueDropdown("@(CreatorHelper.ModuleEditorInfo." + nameof(CreatorHelper.ModuleEditorInfo.TaskNodeKeys) + "(TaskChainKey))")]
    [ShowIf("@CheckType==ECheckType." + nameof(ECheckType.TaskNodeState) + "||CheckType==ECheckType." + nameof(ECheckType.TaskNodeExist))]

    public string TaskNodeKey;

    /// <summary>
    /// 检测类型
    /// </summary>
    [LabelText("检测类型")]
    public ECheckType CheckType = ECheckType.TaskChainState;

    public enum ECheckType
    {
        [LabelText("任务链存在")]
        TaskChainExist,

        [LabelText("任务链状态")]
        TaskChainState,

        [LabelText("任务节点状态")]
        TaskNodeState,

        [LabelText("任务节点存在")]
        TaskNodeExist
    }

    /// <summary>
    /// 检测状态
    /// </summary>
    [LabelText("检测状态")]
    [ShowIf("@CheckType==ECheckType." + nameof(ECheckType.TaskChainState))]
    public ETaskChainStatus CheckChainState = ETaskChainStatus.Completed;

    [LabelText("节点状态检测")]
    [ShowIf("@CheckType==ECheckType." + nameof(ECheckType.TaskNodeState))]
    public ECheckNodeState CheckNodeState;

    public enum ECheckNodeState
    {
        [LabelText("完成")]
        Completed,

        [LabelText("正在进行")]
        Run,

        [LabelText("未激活")]
        UnActive
    }

    [LabelText("存在判断")]
    [ShowIf("@CheckType==ECheckType." + nameof(ECheckType.TaskChainState) + "||CheckType==ECheckType." + nameof(ECheckType.TaskChainExist) + "||CheckType==ECheckType." + nameof(ECheckType.TaskNodeExist))]
    public ECheckChainExist CheckChainExit;
    public enum ECheckChainExist
    {
        [LabelText("不存在")]
        NoExist,

        [LabelText("存在")]
        Exist
    }
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        return IsMatch();
    }

    /// <summary>
    /// 是否匹配
    /// </summary>
    public bool IsMatch()
    {
        // An empty TaskChainKey passes every CheckType without consulting records.
        if (string.IsNullOrEmpty(TaskChainKey))
        {
            return true;
        }
        TaskChainRecord record = BattleHelper.SceneHeroData.Info.GetTaskChain(TaskChainKey);

        switch (CheckType)
        {
            case ECheckType.TaskChainExist:
                // TaskChainExist passes when the record's presence matches CheckChainExit.
                if (record != null)
                {
                    if (CheckChainExit == ECheckChainExist.Exist)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    if (CheckChainExit == ECheckChainExist.Exist)
                    {
                        return false;
                    }
                    return true;
                }
            case ECheckType.TaskChainState:
                // A missing record is treated like an untriggered chain: with Exist it passes only
                // when CheckChainState is Untriggered, and with NoExist it always passes.
                if (record == null)
                {
                    if (CheckChainExit == ECheckChainExist.Exist)
                    {
                        if (CheckChainState == ETaskChainStatus.Untriggered)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                    return false;
                }
                ETaskChainStatus state = record.ChainStatus;
                // With NoExist and Untriggered, any existing record passes whatever its status, so
                // that pairing passes whether or not the record exists.
                if (CheckChainState == ETaskChainStatus.Untriggered && CheckChainExit != ECheckChainExist.Exist)
                {
                    return true;
                }
                // Otherwise Exist requires the status to equal CheckChainState and NoExist
                // requires it to differ; e.g. a Completed chain passes Exist with Completed and
                // fails NoExist with Completed.
                if (CheckChainExit == ECheckChainExist.Exist)
                {
                    if (state == CheckChainState)
                    {
                        return true;
                    }
                }
                else
                {
                    if (state != CheckChainState)
                    {
                        return true;
                    }
                }
                return false;
            case ECheckType.TaskNodeState:
                // TaskNodeState does not use the fetched record; CheckTaskChainState judges the
                // node against CheckNodeState directly.
                return BattleHelper.SceneHeroData.Info.CheckTaskChainState(TaskChainKey, TaskNodeKey, CheckNodeState);
            case ECheckType.TaskNodeExist:
                // For TaskNodeExist, a missing chain record means the node is absent.
                if (record == null)
                {
                    if (CheckChainExit == ECheckChainExist.Exist)
                    {
                        return false;
                    }
                    return true;
                }
                // A node reported as UnActive also counts as absent; any other state counts as
                // present, and only then does Exist pass.
                if (BattleHelper.SceneHeroData.Info
                    .CheckTaskChainState(TaskChainKey, TaskNodeKey, ECheckNodeState.UnActive))
                {
                    if (CheckChainExit == ECheckChainExist.Exist)
                    {
                        return false;
                    }
                    return true;
                }
                if (CheckChainExit == ECheckChainExist.Exist)
                {
                    return true;
                }
                return false;
        }
        // Reached only for a CheckType value without a case above.
        return false;
    }
}
