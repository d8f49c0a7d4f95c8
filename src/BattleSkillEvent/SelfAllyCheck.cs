/*
 * Passes when the source itself is on the ally side, or, with Not set, when it is not. Nothing
 * else about the fight is consulted.
 */
using Game;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("检测角色本身是否为友方")]
    [HelpLink("https://wiki.example/battle-checks#lvlvT")]
    public class SelfAllyCheck : BattleSkillBaseCheck
    {
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            if (Not)
            {
                return !source.IsAlly;
            }
            
            return source.IsAlly;
        }
    }
}
