/*
 * Pairs the self and target check data with a defence type and a compare flag.
 */
using UnityEngine;

public class DiceCheckData
{
    public MOD.DiceCheckElementData SelfData;
    public MOD.DiceCheckElementData TargetData;

    public EBattleDefenceType DefenceType;

    public bool IsCompareDice;
}
