/*
 * Random battle event option that overwrites TmpDiceResult on the acting role's current behaviour
 * dice roll with the configured result; a null role does nothing.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("改变主动行为固定结果")]
    public class BattleRandomEvent_TmpFixedDiceResultOption : BattleRandomEventBaseOption
    {
        [LabelText("固定骰子结果")]
        public EDiceResult DiceResult;

        public override async Task Run(BattleRole role)
        {
            if (role == null)
            {
                return;
            }
            
            role.CurrentBehaviourData.RollDice.TmpDiceResult = DiceResult;
        }
    }
}
