using System.Collections.Generic;
using MOD;
using Sirenix.OdinInspector;

/// <summary>
/// Passes when the target's stealable bag items match IsCanStealed: some exist when true, none
/// exist when false.
/// </summary>
[LabelText("目标可偷窃检测")]
public class RoleBagItemsStealCheck: BaseBranchCheck
{
    /// <summary>
    /// 目标ID
    /// </summary>
    [LabelText("目标")]
    public GamePlayEvent.TargetData Target_Role = new GamePlayEvent.TargetData(){ShowType = GamePlayEvent.TargetData.EShowType.Npc};

    /// <summary>
    /// 是否可偷窃
    /// </summary>
    [LabelText("可偷窃")]
    public bool IsCanStealed = true;

    /// <summary>
    /// 是否符合分支条件
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MOD_Entity_Role role = null;
        if (Target_Role != null)
        {
            MOD_Entity_BaseUnit unit = Target_Role.GetTarget(element);
            if (unit != null)
            {
                role = unit.Role;
            }
        }

        // No target fails both settings, so a missing target never counts as having nothing to
        // steal.
        if (role == null)
        {
            return false;
        }
        RoleData data = role.GetRoleData();
        if( data == null )
        {
            return false;
        }
        // Only bag items are considered; weapons and equipment are not examined. Items flagged
        // IsCannotBeStolen are dropped.
        List<MOD_Dynamic_Item> itemList = data.BagItems.FindAll(o => !o.IsCannotBeStolen);
        if(!IsCanStealed)
        {
            if(itemList.Count != 0)
            {
                return false;
            }
            return true;
        }
        if(itemList.Count != 0)
        {
            return true;
        }
        return false;
    }
}
