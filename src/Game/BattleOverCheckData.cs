/*
 * Serializable inspector data that pairs a victory condition and a failure condition, each with a
 * string parameter.
 */
using Sirenix.OdinInspector;

namespace Game
{
    /// <summary>
    /// 战斗结束检查配置数据
    /// </summary>
    [System.Serializable]
    public class BattleOverCheckData
    {
        /// <summary>
        /// 战斗胜利条件类型
        /// </summary>
        [LabelText("战斗胜利条件")] public EBattleOverCheck VictoryCheckType;

        /// <summary>
        /// 战斗失败条件类型
        /// </summary>
        [LabelText("战斗失败条件")] public EBattleOverCheck FailCheckType;

        /// <summary>
        /// 胜利条件需要的参数(目前配置值为击杀敌人的数量)
        /// </summary>
        [LabelText("战斗胜利条件所需参数")] public string VictoryParam;

        /// <summary>
        /// 失败条件需要的参数(目前配置值为死亡的雇员数量)
        /// </summary>
        [LabelText("战斗失败条件所需参数")] public string FailParam;

        /// <summary>
        /// Both conditions default to AllDead; VictoryParam and FailParam stay null until set.
        /// </summary>
        public BattleOverCheckData()
        {
            VictoryCheckType = EBattleOverCheck.AllDead;
            FailCheckType = EBattleOverCheck.AllDead;
        }
    }
}
