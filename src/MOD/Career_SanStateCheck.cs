/*
 * Passes when the role's SanState equals State, or when it differs and Not is set.
 */
using Game;
using Sirenix.OdinInspector;

namespace MOD;

[LabelText("精神状态检查")]
public class Career_SanStateCheck : CareerBaseCheck
{
    [LabelText("精神状态")]
    public ESanState State;

    [LabelText("取反")]
    public bool Not = false;

    public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
    {
        if (target == null)
        {
            // A null role fails even when Not is set, because this returns before the negation.
            return false;
        }
        bool result = false;

        if (target.SanState == State)
        {
            result = true;
        }

        if (Not)
        {
            return !result;
        }

        return result;
    }
}
