/*
 * Holds one dice exchange between a role and its target: both sides' dice results, the overall
 * result, and whether the target may strike back.
 */
using MOD;
using UnityEngine;

public class BattleDiceData
{
    public bool IsEnemyDice;
    public bool IsCompare;
    public bool IsTargetCanStrickBack;
    public DiceResultData SelfData;
    public DiceResultData TargetData;
    public EDiceResult BattleDiceResult;

    /// <summary>
    /// IsCompare is not set here, so it stays false until it is assigned after construction.
    /// </summary>
    public BattleDiceData(bool isEnemy = false, bool isTargetCanStrickBack = false, DiceResultData self = null, DiceResultData target = null, EDiceResult result = EDiceResult.None)
    {
        IsEnemyDice = isEnemy;
        SelfData = self;
        TargetData = target;
        BattleDiceResult = result;
        IsTargetCanStrickBack = isTargetCanStrickBack;
    }
}
