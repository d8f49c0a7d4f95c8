/*
 * Starts its nested options without making the caller wait. Run returns as soon as UnBlockRun is
 * launched. UnBlockRun awaits each ConfigOpts entry's Enter in list order, so each option still
 * starts only after the previous one finishes. Opts mirrors ConfigOpts through a cached list
 * rebuilt on read.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System.Collections.Generic;

namespace GamePlayEvent.TimeLine
{
    /// <summary>
    /// 不阻塞列表
    /// </summary>
    [HelpLink("https://docs.example/option-guide#uDlRd")]
    [LabelText("不阻塞列表")]
    public class UnBlockOptions : BaseOption
    {
        [ES3NonSerializable]
        private List<IOptionFunction> _cachOpts = new List<IOptionFunction>();

        [LabelText("效果列表")]
        public List<BaseOption> ConfigOpts = new List<BaseOption>();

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
                ConfigOpts = GameHelper.BaseOptionAddList(ConfigOpts, value);
            }
        }
        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            // A null list ends the run; an empty list launches a loop that does nothing.
            if (ConfigOpts == null)
            {
                return;
            }
            UnBlockRun(element);
        }
        /// <summary>
        /// Declared async void, so the caller cannot await it, and the sequence keeps running after
        /// the caller's await on Run has ended.
        /// </summary>
        public async void UnBlockRun(MOD_Entity_BaseUnit element)
        {
            for (int i = 0; i < ConfigOpts.Count; i++)
            {
                await ConfigOpts[i].Enter(element);
            }
        }
    }
}
