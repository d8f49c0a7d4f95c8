/*
 * Compares the target role's Gold with TatgetGold using one of five operators chosen by Type,
 * which defaults to greater-or-equal. The role comes from Target_Role resolved against the checked
 * element.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;
/// <summary>
/// 分支检测 - 角色金钱检测
/// </summary>
[HelpLink("https://docs.example/branch-checks#YGt18")]
[LabelText("现金检测")]
public class MoneyCheck : BaseBranchCheck
{
    /// <summary>
    /// 目标ID
    /// </summary>
    public GamePlayEvent.TargetData Target_Role = new GamePlayEvent.TargetData(){ShowType = GamePlayEvent.TargetData.EShowType.Npc};

    /// <summary>
    /// 计算
    /// </summary>
    [LabelText("检测类型")]
    public EType Type = EType.GreaterEqual;

    /// <summary>
    /// 目标值
    /// </summary>
    [LabelText("目标值")]
    public float TatgetGold;

    /// <summary>
    /// Local comparison enum; its members map one to one onto the switch cases in IsReach.
    /// </summary>
    public enum EType
    {
        [LabelText("小于")]
        Less,
        [LabelText("小于等于")]
        LessEqual,
        [LabelText("等于")]
        Equal,
        [LabelText("大于")]
        Greater,
        [LabelText("大于等于")]
        GreaterEqual,
    }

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

        // An unresolved target fails every comparison, so even Less cannot pass for a role that is
        // not found.
        if (role == null)
        {
            return false;
        }

        // Gold is re-read in each case and compared with the float target; with Gold 100 and
        // TatgetGold 100, Equal, LessEqual and GreaterEqual pass while Less and Greater fail.
        switch (Type)
        {
            case EType.Less:
                if (role.GetRoleData().Gold < TatgetGold)
                {
                    return true;
                }
                break;
            case EType.LessEqual:
                if (role.GetRoleData().Gold <= TatgetGold)
                {
                    return true;
                }
                break;
            case EType.Equal:
                if (role.GetRoleData().Gold == TatgetGold)
                {
                    return true;
                }
                break;
            case EType.Greater:
                if (role.GetRoleData().Gold > TatgetGold)
                {
                    return true;
                }
                break;
            case EType.GreaterEqual:
                if (role.GetRoleData().Gold >= TatgetGold)
                {
                    return true;
                }

                break;
        }
        return false;
    }
}
