/// <summary>
/// 游戏事件触发时记录表现节点
/// </summary>
public enum EGameRecordType
{
    /// <summary>
    /// 默认状态
    /// </summary>
    None,

    /// <summary>
    /// 骰子检定
    /// </summary>
    [Sirenix.OdinInspector.LabelText("骰子检定")]
    DiceCheck,

    /// <summary>
    /// 生命状态改变
    /// </summary>
    [Sirenix.OdinInspector.LabelText("生命状态改变")]
    LifeState ,

    /// <summary>
    /// 移除buff
    /// </summary>
    [Sirenix.OdinInspector.LabelText("移除buff")]
    RemoveBuff ,

    /// <summary>
    /// 战斗
    /// </summary>
    [Sirenix.OdinInspector.LabelText("战斗记录")]
    ComBat ,

    /// <summary>
    /// 发现物品
    /// </summary>
    [Sirenix.OdinInspector.LabelText("线索获得")]
    GetClue ,

    /// <summary>
    /// 对话
    /// </summary>
    [Sirenix.OdinInspector.LabelText("对话")]
    Talk ,

    /// <summary>
    /// 精神状态改变
    /// </summary>
    [Sirenix.OdinInspector.LabelText("精神状态")]
    SetRoleMentality ,

    /// <summary>
    /// 移除陷阱
    /// </summary>
    [Sirenix.OdinInspector.LabelText("移除陷阱")]
    RemoveTrap ,

    /// <summary>
    /// 物品使用 和GetClue同级别波提
    /// </summary>
    [Sirenix.OdinInspector.LabelText("物品使用")]
    UseItem ,

    /// <summary>
    /// 物品获得-包括拿取线索的部分
    /// </summary>
    [Sirenix.OdinInspector.LabelText("物品获得")]
    GetItem ,

    /// <summary>
    /// 连续对话
    /// </summary>
    [Sirenix.OdinInspector.LabelText("连续对话列表")]
    TalkList ,

    [Sirenix.OdinInspector.LabelText("模组进入")]
    EnterModule , 

    [Sirenix.OdinInspector.LabelText("购买物品")]
    Shopping ,

    [Sirenix.OdinInspector.LabelText("燃烧幸运记录")]
    ConsumeLucky ,

    [Sirenix.OdinInspector.LabelText("添加buff")]
    AddBuff ,

    [Sirenix.OdinInspector.LabelText("获得神话物品")]
    GetMythicalItem ,

    [Sirenix.OdinInspector.LabelText("特质获得")]
    GetTrait ,

    [Sirenix.OdinInspector.LabelText("法术获得")]
    AddMagic ,
}
