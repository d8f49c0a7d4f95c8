/*
 * Lets the player step a shared OrderIndex forward or backward through Opts, then enters the
 * function at the resulting index. Run builds two NumLoopOption entries, one adding and one
 * subtracting, each with Max set to Opts.Count-1 and both holding the same OptionIndex. It wraps
 * each in an OptionData whose description comes from the first two entries of
 * SelectPanelOption.NOptions, replaces NOptions with these two, and opens the option operation
 * panel. After that panel's task completes, it enters Opts[OptionIndex.Index].
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace GamePlayEvent
{
    [LabelText("循环切换")]
    public class OrderLoopOption : BaseOption
    {
        [ObsoleteRead]
        public List<IOptionFunction> Opts
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachOpts, ConfigOpts);
                return _cachOpts;
            }
            set
            {
                ConfigOpts=GameHelper.BaseOptionAddList(ConfigOpts,value);
            }
        }
        
        [ES3NonSerializable]
        private List<IOptionFunction> _cachOpts=new List<IOptionFunction>();
        
        [LabelText("效果列表")]
        public List<BaseOption> ConfigOpts = new List<BaseOption>();

        [ShowIf("@false")]
        public OrderIndex OptionIndex;
        
        public ShowSelectPanelOption SelectPanelOption;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Returning on an empty list means Max is never set to -1.
            if (Opts == null || Opts.Count == 0)
            {
                return;
            }
            NumLoopOption numLoopOptionA=new NumLoopOption();
            // With three entries, Max is 2, so the loop covers indices 0 to 2.
            numLoopOptionA.Max=Opts.Count-1;
            numLoopOptionA.OptionIndex = OptionIndex;
            numLoopOptionA.IsAdd = true;
            
            NumLoopOption numLoopOptionB=new NumLoopOption();
            numLoopOptionB.Max = Opts.Count-1;
            numLoopOptionB.OptionIndex = OptionIndex;
            numLoopOptionB.IsAdd = false;
            OptionData opA = new OptionData();
            opA.ConfigFuncs = new List<BaseOption>();
            opA.ConfigFuncs.Add(numLoopOptionA);
            // SelectPanelOption.NOptions must hold at least two entries here. Their descriptions
            // are read before the list is replaced below.
            opA.Localization_Description = SelectPanelOption.NOptions[0].Localization_Description;

            OptionData opB = new OptionData();
            opB.ConfigFuncs = new List<BaseOption>();
            opB.ConfigFuncs.Add(numLoopOptionB);
            opB.Localization_Description = SelectPanelOption.NOptions[1].Localization_Description;

            // NOptions is overwritten, so a later run takes its two descriptions from the opA and
            // opB built here.
            SelectPanelOption.NOptions = new List<OptionData>();
            SelectPanelOption.NOptions.Add(opA);
            SelectPanelOption.NOptions.Add(opB);
            OperationViewData data=new OperationViewData();
            // Both the panel's Skills and its N_Options entries are appended into data.Options.
            GameHelper.GetOption(SelectPanelOption.Skills, element, data.Options);
            GameHelper.GetOption(SelectPanelOption.N_Options.ToArray(),null,null, element, data.Options);
            await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(element, data);
            // The index is read only after the operation panel task has finished.
            await Opts[OptionIndex.Index].Enter(element);
        }
    }
}
