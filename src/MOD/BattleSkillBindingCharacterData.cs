/*
 * Holds one entry of a skill's multi-character binding list, where IsPartner decides whether
 * CharacterId or PartnerId is shown and edited in the inspector.
 */
using Sirenix.OdinInspector;

namespace MOD
{
[OnStateUpdate("@$property.State.Expanded = true")]
public class BattleSkillBindingCharacterData: MOD_ES3Data
{
    [LabelText("是否为伙伴")]
    public bool IsPartner;
    [LabelText("角色配置id")]
    [ShowIf("@IsPartner == false")]
    [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
    public  int CharacterId;
    [LabelText("伙伴id")]
    [ShowIf("@IsPartner == true")]
    [ValueDropdown("@MODHelper.EditorPartnerList")]
    public  int PartnerId;
}
}
