/*
 * Recommended play focus tags for a module, each carrying an Odin label, None included.
 */
using Sirenix.OdinInspector;

public enum EModuleRecommend
{
    [LabelText("无")]
    None,
    [LabelText("探索")]
    Investigation,
    [LabelText("战斗")]
    Fight,
    [LabelText("社交")]
    SocialInteraction,
    [LabelText("神秘学")]
    Occult,
    [LabelText("加工")]
    Processing
}
