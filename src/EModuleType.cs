/*
 * Module kinds (exploration, text or rule), where Exploration is 0 and thus the default.
 */
using Sirenix.OdinInspector;

public enum EModuleType
{
    [LabelText("探索模组")]
    Exploration,
    [LabelText("文字模组")]
    Text,
    [LabelText("规则模组")]
    Rule
}
