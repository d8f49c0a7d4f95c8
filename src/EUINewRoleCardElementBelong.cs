/// <summary>
/// Which panel a role card belongs to: role select, the library, or the partner list.
/// </summary>
public enum EUINewRoleCardElementBelong
{
    None,
    RoleSelect,
    Library,
    Partner,
}
