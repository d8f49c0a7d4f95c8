/*
 * Opens the UICharGenPanel singleton and keeps the running event waiting, one frame at a time, for
 * as long as that panel reports itself open. The Opts property rebuilds its cached IOptionFunction
 * list from ConfigOpts through GameHelper on every read, and its setter merges the assigned
 * functions back into ConfigOpts.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using System.Xml.Serialization;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("显示车卡界面")]
    public class CreateRoleOption : BaseOption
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
        
        [LabelText ("车卡结束打开角色库")]
        public bool ActiveLib;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UICharGenPanel>.Instance.Open();
            // IsClose returns the panel's IsOpen flag, so the loop ends on the first frame after
            // the panel shuts.
            while (IsClose)
            {
                await new WaitForEndOfFrame();
            }
        }

        public bool IsClose
        {
            get
            {
                return PrefabSingleton<UICharGenPanel>.Instance.IsOpen;
            }
        }
    }
}
