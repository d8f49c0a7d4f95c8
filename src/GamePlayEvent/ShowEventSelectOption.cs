/*
 * Builds a one-screen event choice from inspector data and plays it. Run puts the title text and a
 * cloned copy of the configured options into a ShowContent, wraps that in a BranchContent, and
 * awaits BattleHelper.Action. Options exposes the serialized Opts array as a list for editing.
 */
using Cysharp.Threading.Tasks;
using Game;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;


namespace GamePlayEvent
{
    [LabelText("显示事件选择界面")]
    [HelpLink("https://docs.example/mod-guide#Av3eQ")]

    public class ShowEventSelectOption : BaseOption
    {
   
        /// <summary>
        /// 事件名
        /// </summary>
        [LabelText("事件名")]
        public LocalizationKeyData Localization_Name = new LocalizationKeyData();

        [LabelText("跳过描述")]
        public bool IsJumpDec;

        /// <summary>
        /// 开启特质效果
        /// </summary>
        [LabelText("开启特质效果")]
        public bool IsOpenTrait = true;

        [ShowIf("@false")]
        public OptionData[] Opts;

        /// <summary>
        /// 选项
        /// </summary>
        [ShowInInspector]
        [LabelText("选项")]
        public List<OptionData> Options
        {
            get
            {
                // Reading Options while Opts is null or empty writes two default entries into
                // Opts, so even a read changes the stored data.
                if(Opts==null ||Opts.Length==0)
                {
                    Opts = new OptionData[] { new OptionData(), new OptionData() };
                }
                // This returns a new list. Changes to it reach Opts only through the setter.
                return Opts.ToList();
            }
            set
            {
                Opts = value.ToArray();
            }
        }


   

        public override async Task Run(MOD_Entity_BaseUnit element)
        {

            var content = new BranchContent();
            content.IsNoMoveCamera = true;
            content.Localization_Name = new LocalizationGlobalKeyData { InputText = "事件选择" };
            var showConetnt = new ShowContent();
            showConetnt.IsOpenTrait = IsOpenTrait;

            // A missing or empty title is replaced by a single space. The next check therefore
            // always passes, and a description line is always added.
            if (Localization_Name == null||string.IsNullOrEmpty(Localization_Name.InputText))
            {
                Localization_Name = new LocalizationKeyData { InputText = " ",};
            }
            if(Localization_Name != null && !string.IsNullOrEmpty(Localization_Name.InputText))
            {
                showConetnt.Localization_ShowDesList.Add(Localization_Name);
            }

            showConetnt.NOptions = GameHelper.Clone(Options);
            // Each cloned option that has a ConfigFuncs list gets a LeaveEventOption placed first
            // in that list. Options with a null ConfigFuncs get nothing.
            for (int i = 0; i < showConetnt.NOptions.Count; i++)
            {
                if (showConetnt.NOptions[i] != null && showConetnt.NOptions[i].ConfigFuncs != null)
                {
                    showConetnt.NOptions[i].ConfigFuncs.Insert(0, new LeaveEventOption());
                }
            }
            showConetnt.IsJumpDec = IsJumpDec;
            content.Contents.Add(showConetnt);

            await BattleHelper.Action(content, element);
            return;

     
        }
    }
}   
