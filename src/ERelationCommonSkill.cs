using Sirenix.OdinInspector;

public enum ERelationCommonSKill {
    None,
    /// <summary>
    /// Steal is 1 and Heal is 3, so no skill takes 2; later values are explicit through UseMagic
    /// 11.
    /// </summary>
    [LabelText("偷窃")]
    Steal = 1,
    // 治疗
    [LabelText("治疗")]
    Heal = 3,
    // 安抚
    [LabelText("安抚")]
    Appease = 4,
    // 交易
    [LabelText("交易")]
    Transaction = 5,
    // 组队
    [LabelText("组队")]
    Team = 6,
    // 攻击
    [LabelText("攻击")]
    Attack = 7,
    // 收买
    [LabelText("收买")]
    Bribe = 8,
    // 魅惑
    [LabelText("取悦")]
    Please = 9,
    // 请求救治 ( 归ID为1的玩家所有)
    [LabelText("请求救治")]
    SeekHelp = 10,
    // 使用法术 ( 归ID为2的玩家所有)
    [LabelText("使用法术")]
    UseMagic = 11,
}
