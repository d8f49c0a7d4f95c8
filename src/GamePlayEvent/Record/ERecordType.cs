/*
 * Record scope: Element (zero, the default) is per unit, World is global.
 */
using Sirenix.OdinInspector;

namespace GamePlayEvent.Record
{
    /// <summary>
    /// 记录的类型枚举（判断是游戏全局的记录，还是某个具体人的记录）
    /// </summary>
    public enum ERecordType
    {
        [LabelText("单位")] Element = 0,

        [LabelText("全局")] World = 1,
    }

}
