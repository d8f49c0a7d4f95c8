/*
 * Declares serializable option data that carries a single integer Id.
 */
using System;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class RestoreBattleRole : BattleSkillBaseOption
        {
            //角色Id
            public int Id;
        }
    }
}
