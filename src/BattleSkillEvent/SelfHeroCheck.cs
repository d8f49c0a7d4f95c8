/*
 * Condition on whether the role is the player's hero: it passes when IsHero is true, or when
 * IsHero is false and Not is set.
 */
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    /// <summary>
    /// 检测角色本身是否为玩家操作角色
    /// </summary>
    [LabelText("检测角色本身是否为玩家操作角色")]
    [HelpLink("https://docs.example/battle-skill#S2xe4")]
    public class SelfHeroCheck : BattleSkillBaseCheck
    {
        [LabelText("取反")] public bool Not;
        public override bool IsReach(Game.BattleRole source)
        {
            if (Not)
            {
                return !source.IsHero;
            }
            return source.IsHero;
        }
    }
}
