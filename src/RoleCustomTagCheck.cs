/*
 * Checks whether a target role's config lists CheckTag among its custom tags, or, with IsExit
 * cleared, that it does not.
 */
using MOD;
using Sirenix.OdinInspector;

[HelpLinkAttribute("https://help.example/docs/condition-checks#rn6aQ")]
[LabelText("角色自定义tag检查")]
public class RoleCustomTagCheck : BaseBranchCheck
{
    public GamePlayEvent.TargetData Target = new GamePlayEvent.TargetData() { ShowType = GamePlayEvent.TargetData.EShowType.Npc, };

    [LabelText("角色tag")]
    public string CheckTag;
    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        var role = Target.GetTargetRole(element);
        if (role == null)
        {
            // An unresolved role fails in both modes.
            return false;
        }
        // Missing role data, config or tag list also gives false in both modes, so the not-exists
        // mode fails for roles that have no tag data at all.
        if (role.GetRoleData() != null)
        {
            var roleData = role.GetRoleData();
            if (roleData.ConfigData != null && roleData.ConfigData.CustomTags != null)
            {
                if (IsExit)
                {
                    return roleData.ConfigData.CustomTags.Contains(CheckTag);
                }
                return !roleData.ConfigData.CustomTags.Contains(CheckTag);
            }
        }
        return false;
    }
}
