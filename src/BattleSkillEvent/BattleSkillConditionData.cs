/*
 * Describes one dependency of a condition; Param holds an enum's integer as text, or stays null
 * when the type sets none.
 */
namespace BattleSkillEvent
{
    /// <summary>
    /// 战斗技能条件数据
    /// </summary>
    public class BattleSkillConditionData
    {
        public EBattleSkillConditionType ConditionType;
        public string Param;
    }
}
