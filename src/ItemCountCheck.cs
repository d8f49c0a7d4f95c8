/*
 * Counts how many items in the target role's current item list carry the configured item id, then
 * compares that count with Count using the chosen ECompareType. Target_Role resolves a unit from
 * the element being checked, and that unit's Role supplies the item list.
 */
using System.Linq;
using MOD;
using Sirenix.OdinInspector;

[HelpLink("https://docs.example/branch-checks#y74Ux")]
/// <summary>
/// 分支检测 - 角色道具数量检测
/// </summary>
[LabelText("道具数量检测")]
public class ItemCountCheck : BaseBranchCheck
{
    /// <summary>
    /// 目标ID
    /// </summary>
    public GamePlayEvent.TargetData Target_Role = new GamePlayEvent.TargetData(){ShowType = GamePlayEvent.TargetData.EShowType.Npc};

    /// <summary>
    /// 道具ID
    /// </summary>
    [LabelText("道具")]
    public NameToId ItemId = new NameToId() { Type = ESheetType.Item };

    /// <summary>
    /// 数量
    /// </summary>
    [LabelText("数量")]
    public int Count;

    /// <summary>
    /// 计算
    /// </summary>
    [LabelText("计算")]
    public ECompareType Type;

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

        // No target, no unit, or a unit without a role fails the check for every comparison.
        if (role == null)
        {
            return false;
        }
        // Counts list entries whose Id matches; e.g. entries with ids 5, 7, 5 and ItemId.Id 5 give
        // curCount 2.
        int curCount = role.GetRoleData().Role.GetCurrentAllItem().Where(o => o.Id == ItemId.Id).Count();
        // With curCount 2 and Count 3, Less and LessEqual pass while Equal, Greater and
        // GreaterEqual fail; a Type value without a case here falls through to false.
        switch (Type)
        {
            case ECompareType.Less:
                if (curCount < Count)
                {
                    return true;
                }
                break;
            case ECompareType.LessEqual:
                if (curCount <= Count)
                {
                    return true;
                }
                break;
            case ECompareType.Equal:
                if (curCount == Count)
                {
                    return true;
                }
                break;
            case ECompareType.Greater:
                if (curCount > Count)
                {
                    return true;
                }
                break;
            case ECompareType.GreaterEqual:
                if (curCount >= Count)
                {
                    return true;
                }

                break;
        }
        return false;
    }
}
