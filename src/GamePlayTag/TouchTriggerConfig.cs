/*
 * Runs a configured list of options when the player uses this touch interaction, between
 * base.TagRun and TagOver. It labels the action with the localization key shown in the two action
 * methods. The action-cost check defers to the first room-search module option in the list when
 * there is one.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;

namespace GamePlayTag
{
    [LabelText("可触发配置")]
    public class TouchTriggerConfig :BaseTagConfig
    {
        [LabelText("效果列表")]
        [TabGroup("基础", false, 0)]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseOption> Opts = new List<BaseOption>();
        
        public override string GetTagActionName()
        {
            return Singleton<LocalizationHandler>.Instance.GetGlobalValue("提示交互", "");
        }

        public override TextParamPlotViewData GetTagActionKey()
        {
            TextParamPlotViewData data = new TextParamPlotViewData();
            data.KeyData = new LocalizationGlobalKeyData(){InputText = "提示交互"};
            return data;
        }

        public override async Task TagRun(MOD_Entity_BaseUnit element)
        {
            await base.TagRun(element);
            await BattleHelper.TriggerOpts(Opts, element);
            await TagOver(element);
        }

        /// <summary>
        /// Only the first SearchRuleModuleRoomOption in Opts is consulted, and its answer is
        /// returned directly. With no such option, or a null or empty list, the cost check passes.
        /// </summary>
        public override bool CanTriggerActionCost(MOD_Entity_BaseUnit element)
        {

            if (Opts != null && Opts.Count > 0)
            {
                for (int i = 0; i < Opts.Count; i++)
                {
                    BaseOption option = Opts[i];
                    if (option is SearchRuleModuleRoomOption module)
                    {
                        return module.CanTriggerActionCost(element);
                    }
                }
            }
            return true;
        }

        public override EMapTag GetTagType()
        {
            return EMapTag.TouchTrigger;
        }
    }
}
