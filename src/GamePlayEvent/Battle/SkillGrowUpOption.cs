/*
 * Rolls for the hero to grow an exploration skill. The roll uses how far the skill still is from
 * 100, shown through UIDicePanel. On success, the narrator reports the gain and Value is added to
 * the skill through ChangeAttr. On failure, only a failure message is shown. A skill at 100 or
 * above skips everything.
 */
using System.Threading.Tasks;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;

namespace GamePlayEvent.Battle
{
    [LabelText("主人公技能成长")]
    [HelpLink("https://mod-guide.example/events#JQm4G")]
    public class SkillGrowUpOption:BaseOption
    {
        [LabelText("技能")]
        public EExploreSkill Skll;
        [LabelText("成长值")]
        public int Value;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Example: a skill of 70 gives 30, which becomes CheckDiceData's value. A lower
            // current skill gives a larger value.
            int surplus_value = 100 - BattleHelper.SceneHeroData.GetSkillValue(Skll);
            if (surplus_value > 0)
            {
                CheckDiceData data = new CheckDiceData(BattleHelper.SceneHeroData.Role, surplus_value, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示", ""), BattleHelper.GetLocalizationKeyData(Skll).GetValue()));
                // The data is flagged with isBreakReward before it is handed to the roll.
                data.isBreakReward = true;
                await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, data, true, EDiceResult.Success, -1, null);
                // IsSuccess is read only after the awaited Roll finishes, so it reflects this
                // roll.
                if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                {
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长失败提示", ""), BattleHelper.GetLocalizationKeyData(Skll).GetValue()), null, "", false);
                }
                else
                {
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长成功提示",""), BattleHelper.GetLocalizationKeyData(Skll).GetValue(), Value), null, "", false);
                    // The growth is applied only after the success message closes. Value is passed
                    // as text inside ChangeAttrData.
                    await BattleHelper.SceneHeroData.ChangeAttr(true, new MOD.ChangeAttrData(Skll, Value.ToString()), "", true, true, null);
                }

            }
        }
    }
}
