/*
 * Trust option through which a role teaches the hero the target skill stored in its relation
 * record. Trigger narrates the teaching, then rolls a dice check whose value is the hero's
 * remaining room below 100 in that skill. On success the hero's skill rises by the record's
 * SkillGrowUp amount, and on failure only a failure message is shown.
 */
using UnityEngine;


public class Teach_TrustOption : BaseTrustOption
{
    public override void Install(MOD_Entity_Npc role)
    {
        base.Install(role);
        SkillType = ERoleTrustSkill.Teach;
        DesKey = "传授描述";
    }

    public override async System.Threading.Tasks.Task Trigger(MOD_Entity_BaseUnit unit)
    {
        var targetSkill = Role.CurrentRecordData.RelationState.RecordData.TarSkill;
        // With no target skill recorded, Trigger does nothing at all, not even the description.
        if (targetSkill != GamePlayEvent.EExploreSkill.None)
        {
            await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue(DesKey), Role.Npc.Role.GetRoleData().Name));
            // Example: a skill value of 70 gives growVal 30, while a value of 100 or more gives
            // zero or less and skips the roll.
            var growVal = 100 - BattleHelper.SceneHeroData.GetSkillValue(targetSkill);
            if (growVal > 0)
            {
                var diceEntity = new CheckDiceData(BattleHelper.SceneHeroData.Role, growVal, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示"), BattleHelper.GetLocalizationKeyData(targetSkill).GetValue()));
                await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, diceEntity, false, EDiceResult.Success);
                // The outcome is read from the panel's IsSuccess once the awaited roll has
                // returned.
                if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                {
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("传授失败提示"), BattleHelper.GetLocalizationKeyData(targetSkill).GetValue()));
                }
                else
                {
                    var growPoint = Role.CurrentRecordData.RelationState.RecordData.SkillGrowUp;
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("传授成功提示"),
                        BattleHelper.GetLocalizationKeyData(targetSkill).GetValue(), growPoint));
                    // The growth amount goes into the attribute change as a string.
                    await BattleHelper.SceneHeroData.ChangeAttr(true, new MOD.ChangeAttrData(targetSkill, growPoint.ToString()
                        ,false));

                }
            }
        }
    }
}
