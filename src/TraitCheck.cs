/*
 * Tests whether a role has a given trait, with IsExit choosing whether presence or absence passes.
 * The role starts as the NPC named by RoleKey, or the map hero when RoleKey is empty. It is then
 * replaced by whatever Target resolves from the checked element.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;
/// <summary>
/// 特质检测
/// </summary>
[Sirenix.OdinInspector.LabelText("特质检测")]
[HelpLink("https://docs.example/branch-checks#FCd7J")]
public class TraitCheck : BaseBranchCheck
{
    [LabelText("角色标识")]
    [ShowIf("@!string.IsNullOrEmpty(RoleKey)")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo." + nameof(CreatorHelper.ModuleEditorInfo.NpcList))]
    public string RoleKey;
    [LabelText("角色标识")]
    [ShowIf("@string.IsNullOrEmpty(RoleKey)")]
    public GamePlayEvent.TargetData Target = new GamePlayEvent.TargetData()
    {
        ShowType = GamePlayEvent.TargetData.EShowType.Npc
    };

    [LabelText("特质")]
    public NameToId Id = new NameToId() { Type = ESheetType.Trait };


    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MOD_Entity_Role role = null;
        if (!string.IsNullOrEmpty(RoleKey))
        {
            MOD_Entity_Npc npc = BattleHelper.GetTarNpcModel(RoleKey);
            if (npc != null)
            {
                role =  npc;
            }
        }
        else
        {
            role = BattleHelper.MapHero;
        }
        // Target takes precedence: any role it resolves overrides the RoleKey or map-hero choice
        // made above.
        MOD_Entity_Role targetRole = Target.GetTargetRole(element);
        if(targetRole != null)
        {
            role = targetRole;
        }
        // If RoleKey names no NPC and Target yields nothing, role is null and the check returns
        // false.
        if (role == null)
            return false;
        // TraitHelper.GetTraitData looks the trait up in the role's data by Id.Id; a null result
        // is treated as the trait being absent.
        var data = TraitHelper.GetTraitData(role.GetRoleData(), Id.Id);
        if (IsExit)
        {
            if (data != null)
            {
                // 存在
                return true;
            }
        }
        else
        {
            if (data == null)
            {
                // 不存在
                return true;
            }
        }
        return false;
    }
}
