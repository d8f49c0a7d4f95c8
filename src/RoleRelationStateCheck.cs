/*
 * Compares a role's recorded relation state with State, requiring a match when IsExit is set and a
 * mismatch otherwise.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

[HelpLinkAttribute("https://help.example/docs/condition-checks#mccAa")]
[LabelText("角色关系状态检测")]
public class RoleRelationStateCheck : BaseBranchCheck
{
    [LabelText("角色标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]    
    public string RoleKey;
    [LabelText("关系状态")]
    public ERelationState State;
    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MOD_Entity_Role role = null;
        // With no RoleKey, the NPC attached to the unit passed in is used. Otherwise the role is
        // looked up by key through BattleHelper.
        if (string.IsNullOrEmpty(RoleKey))
        {
            if (element.Npc != null)
            {
                role = element.Npc;
            }
        }
        else
        {
            role = BattleHelper.GetTarNpcModel(RoleKey);
        }

        // With no role there is no state to match, so the check returns !IsExit: false when a
        // match is required and true when a mismatch is.
        if (role == null)
        {
            if(IsExit)
            {
                return false;

            }
            return true;
        }

        if (IsExit)
        {
            return role.CurrentRecordData.RelationState.State == State;
        }else
        {
            return role.CurrentRecordData.RelationState.State != State;
        }
        
    }
}
