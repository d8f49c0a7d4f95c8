using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace Game
{
    /// <summary>
    /// 战斗场景的触发key数据
    /// </summary>
    public class BattleTriggerKeyData : MOD_ES3Data
    {
        /// <summary>
        /// key
        /// </summary>
        [LabelText("战斗场景触发key")]
        public string Key;

        /// <summary>
        /// 触发key的前置条件
        /// </summary>
        [LabelText("前置条件")]
        public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
    }
}
