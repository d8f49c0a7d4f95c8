/*
 * Bundles extra dice settings for a skill, an attribute and an extra attribute. GetArrtName names
 * the first one whose Type is set, checking HeroAttribute first, then ExtraAttribute, then
 * ExploreSkill.
 */
using GamePlayEvent;
using Sirenix.OdinInspector;
using LitJson;
namespace MOD
{
    [LabelText("额外骰子")]
    public class ExDiceData : MOD_ES3Data
    {
        [LabelText("技能")]
        public DiceParamVariableData<EExploreSkill> ExploreSkill = new ();
        [LabelText("属性")]
        public DiceParamVariableData<EHeroAttribute> HeroAttribute = new ();
        [LabelText("额外属性")]
        public DiceParamVariableData<ERoleExtraAttribute> ExtraAttribute = new ();
        public LocalizationKeyData GetArrtName()
        {
            // A Type at its enum default counts as unset, so the check moves on to the next
            // setting.
            if (HeroAttribute != null && HeroAttribute.Type != default)
            {
                return BattleHelper.GetLocalizationKeyData(HeroAttribute.Type, false);
            }
            if (ExtraAttribute != null && ExtraAttribute.Type != default)
            {
                return BattleHelper.GetLocalization(ExtraAttribute.Type);
            }
            if (ExploreSkill != null && ExploreSkill.Type != default)
            {
                return BattleHelper.GetLocalizationKeyData(ExploreSkill.Type);
            }
            // With nothing set, the result is an empty LocalizationKeyData.
            return new LocalizationKeyData();
        }
    }
}
