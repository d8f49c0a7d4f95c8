/*
 * Passes when the battle flag equals InBattle, so with InBattle false it passes only outside
 * battle. The source is ignored.
 */
using Game;
namespace BattleSkillEvent
{
    using Sirenix.OdinInspector;
    [LabelText("检查是否在战斗中")]
    [HelpLink("https://wiki.example/battle-checks#W31oD")]
    public class SelfInStateCheck : BattleSkillBaseCheck
    {
        [LabelText("是否在战斗中")]
        public bool InBattle;
        public override bool IsReach(Game.BattleRole source)
        {
            return BattleHelper.IsInBattle == InBattle;
        }
    }
}
