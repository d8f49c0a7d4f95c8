/*
 * Trust option for healing: Install sets the heal skill type and description key, and Trigger
 * marks relation entry 9 of the role's record Active before showing narrator text.
 */
using UnityEngine;


public class Heal_TrustOption : BaseTrustOption
{
    public override void Install(MOD_Entity_Npc role)
    {
        base.Install(role);
        SkillType = ERoleTrustSkill.Heal;
        DesKey = "救治描述";
    }

    public override async System.Threading.Tasks.Task  Trigger(MOD_Entity_BaseUnit unit)
    {
        Role.CurrentRecordData.RelationState.RecordData.SetRelation(9, MOD.ERecord.Active);
        // The role's name fills both placeholders of the localized description.
        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue(DesKey), Role.GetRoleData().Name, Role.GetRoleData().Name));
    }
}
