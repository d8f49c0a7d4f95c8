/*
 * Declares enums for battle AI choices: which buff or target to prefer, and what kind of action to
 * take. Each LabelText sets the name Odin Inspector shows, and None = 0 is what an unset enum
 * field holds.
 */
using Sirenix.OdinInspector;

namespace MOD.AI
{
    public enum EActionPreferBuffType
    {
        None = 0,
        [LabelText("存在")]
        Exist = 1,
        /// <summary>
        /// Least and Most compare a buff's stack count, while Exist only checks that the buff is
        /// present.
        /// </summary>
        [LabelText("层数最少")]
        Least = 2,
        [LabelText("层数最多")]
        Most = 3,
    }
    
    public enum EActionPreferType
    {
        None = 0,
        [LabelText("最高生命值")]
        MostHp = 1,
        [LabelText("最少生命值")]
        LeastHp = 2,
        [LabelText("最近的")]
        Lately = 3,
        [LabelText("最远的")]
        Furthest = 4,
        [LabelText("存在特定道具")]
        ExistItem = 5,
        [LabelText("存在特定角色")]
        ExistRole = 6,
        [LabelText("特定buff")]
        ExistBuff = 7,
    }
    
    public enum EBattleAIActionType
    {
        None = 0,
        [LabelText("通常行动")]
        CommonAction = 1,
        [LabelText("特殊行动")]
        SpecialAction = 2,
        [LabelText("使用魔法")]
        UseMagic = 3,
    }
}
