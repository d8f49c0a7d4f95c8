using System;

namespace MOD
{
    /// <summary>
    /// 增幅效果 - buff改变
    /// </summary>
    [Serializable]
    public class BattleEnhance_BuffChangeOption : BaseBattleEnhanceOption
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        public virtual EBattleEnhanceTargetType TargetType { get; set; } = EBattleEnhanceTargetType.Player;

        /// <summary>
        /// Buff编号
        /// </summary>
        public virtual int BuffId { get; set; }

        /// <summary>
        /// 移除
        /// </summary>
        public virtual bool IsRemove { get; set; } = false;

    }
}
