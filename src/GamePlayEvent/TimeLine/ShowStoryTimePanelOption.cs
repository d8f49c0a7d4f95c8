/*
 * Shows the story time panel with the configured descriptions and nested options, and in avg mode
 * registers itself with AvgPresenterHelper after the panel's Show completes. Options is a view
 * over ConfigOptions: reading rebuilds the cached list from it, and writing merges the given
 * functions back into it.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System.Collections.Generic;

namespace GamePlayEvent.TimeLine
{
    /// <summary>
    /// 显示过场界面
    /// </summary>
    [LabelText("过场界面(过时)")]
    public class ShowStoryTimePanelOption : BaseOption
    {
        /// <summary>
        /// Kept out of ES3 save data; the getter of Options rebuilds it from ConfigOptions on every
        /// read.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachOptions = new List<IOptionFunction>();

        public List<MutiStoryTimeInfoData> MutiDescList = new List<MutiStoryTimeInfoData>();

        public bool IsNoBackRoomBgm = false;

        public List<BaseOption> ConfigOptions = new List<BaseOption>();

        [ObsoleteRead]
        public List<IOptionFunction> Options
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachOptions, ConfigOptions);
                return _cachOptions;
            }
            set
            {
                ConfigOptions = GameHelper.BaseOptionAddList(ConfigOptions, value);
            }
        }

        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            // Reading Options here syncs the cache with ConfigOptions before the panel receives
            // it.
            await PrefabSingleton<UIStoryTimePanel>.Instance.Show(element, MutiDescList, Options, IsNoBackRoomBgm);
            if (AvgPresenterHelper.IsAvgMode)
            {
                await AvgPresenterHelper.AddStoryTimePanelOption(this);
            }
        }
    }
}
