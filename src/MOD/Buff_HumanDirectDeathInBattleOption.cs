/*
 * Sets a battle-wide flag on FightContent from DirectDeath that makes humans vanish directly on
 * death. Removing the buff clears the flag to false whatever value was set, and both steps do
 * nothing outside a battle.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 战斗中人类死亡直接消除效果
    /// </summary>
    [LabelText("战斗中人类死亡时是否直接消失")]
    public class Buff_HumanDirectDeathInBattleOption : BaseBuffOption
    {
        [LabelText("是否直接消失")]
        public bool DirectDeath;
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (!BattleHelper.IsInBattle)
            {
                return;
            }
            BattleHelper.FightContent.DirectDeathInBattle = DirectDeath;
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if (!BattleHelper.IsInBattle)
            {
                return;
            }
            BattleHelper.FightContent.DirectDeathInBattle = false;
        }
    }
}
