/*
 * Base for battle skill conditions: by default a condition never passes and declares no
 * dependencies, so subclasses override IsReach and, when they rely on something, GetConditionType.
 */
using System.Collections.Generic;

namespace BattleSkillEvent
{
    /// <summary>
    /// 战斗技能基础检查
    /// </summary>
    public class BattleSkillBaseCheck : MOD_ES3Data
    {
        public virtual bool IsReach(Game.BattleRole source)
        {
            return false;
        }
        public virtual List<BattleSkillConditionData> GetConditionType()
        {
            return new List<BattleSkillConditionData>();
        }
    }
}
