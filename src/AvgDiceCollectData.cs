/*
 * Holds the outcome of one dice check: the role checked, each die's points, whether reward dice
 * count, the total and its result.
 */
using System.Collections.Generic;
using Game;

public class AvgDiceCollectData {
    public BattleRole                  CheckRole;
    public List<int>                   RollLists;       // 骰子点数
    public bool                        IsRewardDice;    // 是否算奖励骰
    public int                         RollResultValue; // 最终总点数
    public EDiceResult                 DiceResult;
    public LocalizationKeyData         CheckModeKey;

}
