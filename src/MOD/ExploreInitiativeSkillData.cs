/*
 * Defines one exploration initiative skill as a sheet config entry, stored under FolderName and
 * keyed by its Id as a string. Run applies the configured options to the acting role one after
 * another, awaiting each before it starts the next. After all options finish, it fires the
 * teammates' career focus effect for any skill except the wait skill.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MOD
{
    public class ExploreInitiativeSkillData : BaseSheetData
    {
        public const string FolderName = "Game/ExploreInitiativeSkill";
        [LabelText("序号")] public int Id;

        [LabelText("名称")] public LocalizationExploreInitiativeSkillKeyData Name = new LocalizationExploreInitiativeSkillKeyData();

        [LabelText("介绍")] public LocalizationExploreInitiativeSkillKeyData Des = new LocalizationExploreInitiativeSkillKeyData();

        [LabelText("图标")] public TextureResourceReference Sprite = new TextureResourceReference() { ReferenceType = ETextureReferenceType.ExploreSkillIcon };
        [LabelText("显示检测")] public List<BaseInitiativeSkillCheck> DisplayChecks = new List<BaseInitiativeSkillCheck>();
        [LabelText("触发效果")] public List<BaseInitiativeSkillOption> Opts = new List<BaseInitiativeSkillOption>();
        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        public async Task Run(Game.BattleRole role)
        {
            for (int i = 0; i < Opts.Count; i++)
            {
                BaseInitiativeSkillOption opt = Opts[i];
                if(opt != null)
                {
                    await opt.Enter(role);
                }
            }

            // Comparing against the wait skill's id keeps the UseExploreSkillExceptWait trigger
            // from firing when the role only waits. The trigger runs only after every option's
            // Enter has completed.
            if (Id != GameConstants.WAIT_FOR_ONR_ROUND_EXPLORE_SKILL_ID)
            {
                await CareerHelper.TriggerAllTeammatesCareerFocusSkillEffect(ECareerEffectTrigger.UseExploreSkillExceptWait);
            }
        }
    }


}
