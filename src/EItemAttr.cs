/*
 * Item attribute tags such as unique, story, mythical, throwable, unsellable or career; Mystical
 * also carries HideInInspector.
 */
using Sirenix.OdinInspector;

public enum EItemAttr
{
    None,

    [LabelText("唯一")]
    Only,

    [LabelText("剧情道具")]
    StoryProp,

    [LabelText("神话物品")]
    Mythical,

    [LabelText("神秘")]
    [UnityEngine.HideInInspector]
    Mystical,

    [LabelText("可投掷")]
    CanThrow,


    [LabelText("不可出售")]
    CannotSell ,

    [LabelText("职业道具")]
    CareerItem ,

    [LabelText("法术伤害")]
    MagicItem ,
}
