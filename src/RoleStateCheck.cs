/*
 * Compares a role's life state with State, where Exit requires equality and NoExit requires a
 * different state.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;
using System;
using UnityEngine;

[HelpLinkAttribute("https://help.example/docs/condition-checks#ZSnFC")]
[LabelText("角色生命状态检测")]
public class RoleStateCheck : BaseBranchCheck
{
    [LabelText("角色标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]    
    public string RoleKey;
    [LabelText("生命状态")]
    public ELifeState State;
    [LabelText("检测类型")]
    public EType Type;

    public enum EType
    {
        [LabelText("存在")]
        Exit,
        [LabelText("不存在")]
        NoExit,
    }
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        BattleRole battleRole = null;
        // With RoleKey empty, the battle role of the NPC on the passed unit is used. Otherwise the
        // battle role is looked up by key.
        if (string.IsNullOrEmpty(RoleKey))
        {
            if (element.Npc != null)
            {
                battleRole = element.Npc.BattleRole;
            }
        }
        else
        {
            battleRole = BattleHelper.GetTarNpcRole(RoleKey);
        }

        // When no battle role is found, Exit fails and NoExit passes, since a missing role is not
        // in the given state.
        if (battleRole == null)
        {
            switch (Type)
            {
                case EType.Exit:
                    return false;
                case EType.NoExit:
                    return true;
            }

        }

        // Both the key lookup and the NPC path end here with the same comparison against
        // Data.LifeState.
        switch (Type)
        {
            case EType.Exit:
                return battleRole.Data.LifeState == State;
            case EType.NoExit:
                return battleRole.Data.LifeState != State;
            default:
                return false;
        }
    }
}
