/*
 * Trust option for teaming up: Install sets the TeamUp skill type and description key, and Trigger
 * marks relation entry 5 of the role's record Active before showing narrator text.
 */
using System;
using UnityEngine;


public class Team_TrustOption : BaseTrustOption
{
    public override void Install(MOD_Entity_Npc role)
    {
        base.Install(role);
        SkillType = ERoleTrustSkill.TeamUp;
        DesKey = "组队描述";
    }

    public override async System.Threading.Tasks.Task Trigger(MOD_Entity_BaseUnit unit)
    {
        Role.CurrentRecordData.RelationState.RecordData.SetRelation(5, MOD.ERecord.Active);
        // The role's name fills both placeholders of the localized description.
        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue(DesKey), Role.GetRoleData().Name, Role.GetRoleData().Name));
    }
}
