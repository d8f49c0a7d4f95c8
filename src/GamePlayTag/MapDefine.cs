using Sirenix.OdinInspector;

namespace GamePlayTag
{
    /// <summary>
    /// 地图标签类型枚举
    /// </summary>
    public enum EMapTag
    {
        /// <summary>
        /// Values are sparse (2, 14 to 17, 100); serialized data stores these numbers, so
        /// renumbering breaks existing maps.
        /// </summary>
        None = 0,

        //可运动的
        [LabelText("可运动")] Move = 2,

        //可触发的
        [LabelText("可触发")] TouchTrigger = 14,

        //可存取物品的
        [LabelText("储藏箱")] Storage = 15,

        //仅可作为区域地砖的碰撞响应，不可通行（不可占用）
        [LabelText("区域碰撞响应")] OnlyTrigger = 16,

        //只能使用道具通行的
        [LabelText("使用道具")] UseItem = 17,

        //重复对话
        [LabelText("重复对话")] LoopDialog = 100,
    }

    /// <summary>
    /// 怪物警戒属性定义
    /// </summary>
    public enum EBanTagType
    {
        /// <summary>
        /// None is 0, so a tile without an explicit ban tag raises no alert.
        /// </summary>
        None = 0,

        [LabelText("怪物警戒")] Alert = 1,
    }

    /// <summary>
    /// 区域地砖触发条件类型
    /// </summary>
    public enum EAreaTriggerType
    {
        /// <summary>
        /// HeroAndNpc is 3, numerically Hero plus Npc.
        /// </summary>
        None = 0,

        //仅英雄
        Hero = 1,

        //仅NPC在上面本地砖会触发
        Npc = 2,

        //两者都会触发
        HeroAndNpc = 3,
    }

}
