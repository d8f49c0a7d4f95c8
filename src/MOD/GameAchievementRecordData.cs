using System;

namespace MOD
{
    /// <summary>
    /// 游戏成就记录数据
    /// </summary>
    [Serializable]
    public class GameAchievementRecordData
    {
        /// <summary>
        /// 成就Id
        /// </summary>
        public int Id;

        /// <summary>
        /// 是否已解锁
        /// </summary>
        public bool Unlocked;
    }
}
