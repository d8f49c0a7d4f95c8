/*
 * How a finished module is settled: normal settlement, loading without the settlement screen, or
 * settling with or without a way back.
 */
using Sirenix.OdinInspector;

public enum EModuleClearMode
{
    None,
    [LabelText("正常结算")]
    Normal,             // 正常情况下的结算
    [LabelText("不进入结算界面")]
    OnlyLoad,           // 直接加载模组，不会进入结算界面
    [LabelText("结算后无法回到模组")]
    AutoCalculate,
    [LabelText("结算后可再次进入模组")]
    LoadAndBack,
}
