/*
 * Passes when the game is in the scene the flag names: in battle when IsInBattle is set, otherwise
 * in module exploration.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
namespace MOD;
[LabelText("所在场景检查")]
public class Career_InSceneCheck : CareerBaseCheck
{
    [LabelText("是否在战斗中")]
    public bool IsInBattle = false;
    
    public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
    {
        if (IsInBattle)
        {
            return BattleHelper.IsInBattle;
        }
        else
        {
            // A false flag does not mean "not in battle": it requires IsInModuleExplore, so a
            // state that is neither fails.
            return BattleHelper.IsInModuleExplore;
        }
    }
}
