/*
 * Runs a growth check on an explore skill, an extra attribute, or both. The growth amount is
 * rolled once from GrowUpStr as dice text before any check, and that same amount is used for both.
 * Each check rolls on UIDicePanel against 100 minus the current value, then shows a narrator
 * message for failure or success; the value is raised only on success.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("成长检定")]
    public class GrowUpOption : BaseTraitOption
    {
        /// <summary>
        /// The inspector shows SkillType only while RoleExtra is None and the reverse, but Active
        /// handles both when both are set, skill first.
        /// </summary>
        [ShowIf("@RoleExtra == ERoleExtraAttribute.None")]
        public EExploreSkill SkillType;
        [ShowIf("@SkillType == EExploreSkill.None")]
        public ERoleExtraAttribute RoleExtra;

        [LabelText("成长值")]
        public string GrowUpStr;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role == null)
            {
                return;
            }
            int growValue = 0;
            DiceValueData diceValue = new DiceValueData();
            diceValue.FreshDiceValue(this.GrowUpStr);
            growValue = diceValue.GetValue();

            if (SkillType!= EExploreSkill.None)
            {
                // The check target is the headroom below 100: a skill at 65 gives 35, and a skill
                // at 100 or more skips the check.
                int value = 100 - role.GetSkillValue(SkillType);
                if (value > 0)
                {//检查技能是否已经满了
                    //进行成长判断
                    CheckDiceData checkData = new CheckDiceData(role.Role, value, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示"), BattleHelper.GetLocalizationKeyData(SkillType).GetValue()));
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, checkData);
                    // IsSuccess is read from the shared panel after awaiting Roll, so it holds the
                    // result of the roll just made.
                    if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                    {
                        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长失败提示"), BattleHelper.GetLocalizationKeyData(SkillType).GetValue()));
                    }
                    else
                    {
                        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长成功提示"), BattleHelper.GetLocalizationKeyData(SkillType).GetValue(), growValue));
                        await role.ChangeAttr(true, new ChangeAttrData(SkillType, growValue.ToString()));
                    }
                }
            }
            // This check runs for any RoleExtra whose integer value is not 0, but on success only
            // Luck shows a message and is raised; other extras still roll, and show a message on
            // failure.
            if((int)RoleExtra!=0)
            {
                int value = 100 - role.GetRoleExtraAttrValue(RoleExtra);
                if (value > 0)
                {
                    CheckDiceData checkData = new CheckDiceData(role.Role, value, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示"), BattleHelper.GetLocalization(RoleExtra).GetValue()));
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, checkData);
                    if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                    {
                        await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长失败提示"), BattleHelper.GetLocalization(RoleExtra).GetValue()));
                    }
                    else
                    {
                        if(RoleExtra== ERoleExtraAttribute.Luck)
                        {
                            await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长成功提示"), BattleHelper.GetLocalization(RoleExtra).GetValue(), growValue));
                            await role.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.Luck, growValue.ToString()));
                        }
                    }
                }
            }
        }
    }
}
