/*
 * Applies a configured list of dice changes to the owner actor, each of which adjusts an offset
 * and a remaining boost or punish count.
 */
using System;
using System.Collections.Generic;
using MOD;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public partial class RewardAndPunishDiceOption : BattleSkillBaseOption
        {
            public List<DiceChangeData> DiceChangeList;
        }

        public void RewardAndPunishDice(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as RewardAndPunishDiceOption;

            var commonOwner = _context.GetActor(ETargetType.Owner);
            foreach (var dice in option.DiceChangeList)
            {
                _context.BattleProxy.ChangeShouldOffset(commonOwner, dice.Num, dice.Side);

                // Every side other than Boost counts toward punish; e.g. {Num 2, Boost} then {Num
                // 1, any other side} gains 2 boost and then 1 punish, each after its own offset
                // change.
                if (dice.Side == EDiceSide.Boost)
                {
                    _context.BattleProxy.GainRemainBoostNum(dice.Num);
                }
                else
                {
                    _context.BattleProxy.GainRemainPunishNum(dice.Num);
                }
            }
        }
    }
}
