/*
 * Enters one function chosen at random from Opts, with the index drawn by BattleHelper.RandomRange
 * between 0 and the list count.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace GamePlayEvent
{
    [LabelText("随机效果")]
    [HelpLink("https://docs.example/event-options#QOoR0")]
    public class RandomOption : BaseOption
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
        
        [LabelText("效果列表-从中取一")]
        public List<BaseOption> ConfigOpts = new List<BaseOption>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Opts is rebuilt from ConfigOpts on this read. The chosen function's Enter is
            // awaited, so Run finishes only when that function does.
            await Opts[BattleHelper.RandomRange(0, Opts.Count)].Enter(element);
        }
    }
}
