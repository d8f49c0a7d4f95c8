/*
 * Categories by which item lists are filtered; None is 0 and All is 1.
 */
using Sirenix.OdinInspector;

public enum EItemFilterType
{
    None,
    All, // 全部
    EquipAndWeapon,
    StoryItem,
    MythItem,
    ConsumeItem, // 消耗品
    ProcessItemUsage, // 加工道具
    CanDisassemble,
    MagicItem,
   GetTime,
}
