/*
 * Random battle event option that adjusts per-role dice tallies in the fight content.
 * IsPassiveAction selects the defence dictionary; otherwise the active one is used. A reward adds
 * DiceCount and a punishment subtracts it, so both kinds share one signed total per role.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("奖惩骰变化")]
    public class BattleRandomEvent_RewardAndPunishDiceOption : BattleRandomEventBaseOption
    {
        public enum EDiceType
        {
            [LabelText("奖励骰")]
            Reward,
            [LabelText("惩罚骰")]
            Punish
        }

        [LabelText("骰子类型")]
        public EDiceType DiceType;

        [LabelText("是否为被动行为")] 
        public bool IsPassiveAction;
        
        [LabelText("骰子数量")]
        public int DiceCount;

        public override async Task Run(BattleRole role)
        {
            if (role == null)
            {
                return;
            }

            switch (DiceType)
            {
                case EDiceType.Reward:
                    if (IsPassiveAction)
                    {
                        // A role with no entry is seeded with 0 first so the += below always finds
                        // an entry. Example: reward 2 then punish 3 on a new role leaves -1.
                        if (!BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice.ContainsKey(role))
                        {
                            BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice[role] = 0;
                        }

                        BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice[role] += DiceCount;
                    }
                    else
                    {
                        if (!BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice.ContainsKey(role))
                        {
                            BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice[role] = 0;
                        }

                        BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice[role] += DiceCount;
                    }

                    break;
                // Mirrors the reward branch with subtraction on the same dictionaries, so
                // punishments cancel earlier rewards rather than being tracked apart.
                case EDiceType.Punish:
                    if(IsPassiveAction)
                    {
                        if (!BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice.ContainsKey(role))
                        {
                            BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice[role] = 0;
                        }

                        BattleHelper.FightContent.DefenceBehaviorRewardOrPunishDice[role] -= DiceCount;
                    }
                    else
                    {
                        if (!BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice.ContainsKey(role))
                        {
                            BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice[role] = 0;
                        }

                        BattleHelper.FightContent.ActiveBehaviorRewardOrPunishDice[role] -= DiceCount;
                    }

                    break;
            }
        }
    }
}
