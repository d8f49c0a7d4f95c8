/*
 * Runs one of two effect lists through BattleHelper.TriggerOpts: the Opts list when it has
 * entries, otherwise the BaseOpts list. Each list is read through a getter that hands a
 * non-serialized cache and the matching serialized ConfigOpts or ConfigBaseOpts list to GameHelper
 * before returning the cache.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using GamePlayEvent.Helper;
using GamePlayEvent;
using GamePlayEvent.Check;

namespace GamePlayEvent.Helper
{

    [Sirenix.OdinInspector.LabelText("列表")]
    [HelpLink("https://docs.example/gameplay-options#LWZfY")]
    public class ListOption : BaseOption
    {
        [ES3NonSerializable]
        private List<IOptionFunction> _cachOpts = new List<IOptionFunction>();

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

        [ES3NonSerializable]
        private List<IOptionFunction> _cachBaseOpts = new List<IOptionFunction>();

        [ObsoleteRead]
        public List<IOptionFunction> BaseOpts
        { 
            get
            {
                GameHelper.BaseOptionToList(ref _cachBaseOpts, ConfigBaseOpts);
                return _cachBaseOpts;
            }
            set
            {
                ConfigBaseOpts = GameHelper.BaseOptionAddList(ConfigBaseOpts, value);
            }
        }

        /// <summary>
        /// Both lists share the same inspector label; ShowIf hides this one once it is empty but
        /// not null.
        /// </summary>
        [Sirenix.OdinInspector.LabelText("效果列表")]
        [Sirenix.OdinInspector.ShowIf("@ConfigOpts==null|| ConfigOpts.Count>0")]
        public List<BaseOption> ConfigOpts = new List<BaseOption>();

        [Sirenix.OdinInspector.LabelText("效果列表")]
        [Sirenix.OdinInspector.ShowIf("@ConfigBaseOpts!=null|| ConfigBaseOpts.Count>0")]
        public List<BaseOption> ConfigBaseOpts = new List<BaseOption>();
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // An empty Opts list falls through to BaseOpts. For example, when Opts comes back
            // empty and BaseOpts holds two entries, only those two run.
            if (Opts != null && Opts.Count > 0)
            {
                await BattleHelper.TriggerOpts(Opts, element);
            }
            else if (BaseOpts != null)
            {
                await BattleHelper.TriggerOpts(BaseOpts, element);
            }
        }
    }
}
