/*
 * Compares the layer count of one buff on the role with CompareValue, using CompareType.
 */
using Game;
using GamePlayEvent;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("Buff 层数检测")]
public class Initiative_BuffLayerCheck : BaseInitiativeSkillCheck
{
    [ValueDropdown("@MODHelper.EditorConfigBuffList")]
    [LabelText("目标buff")]
    public int BuffId;

    [LabelText("对比类型")]
    public MOD.ECompareType CompareType;

    [LabelText("对比数量")]
    public int CompareValue;

    public override bool IsReach(Game.BattleRole role)
    {
        if (role == null)
        {
            return false;
        }

        var targetBuff = BuffHelper.GetBuff(role, BuffId);
        if (targetBuff != null && targetBuff.Config != null)
        {
            // Only the two stacking overlay types are compared; another overlay type, a missing
            // buff or a null role all give false.
            if (targetBuff.Config.OverlayType == EBuffOverlyingType.OverlyLayer 
                || targetBuff.Config.OverlayType == EBuffOverlyingType.Multiple)
            {
                return BattleHelper.CheckCompareResult(CompareType, CompareValue, targetBuff.CurLayer);
            }
        }

        return false;
    }
}
