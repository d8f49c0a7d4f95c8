/*
 * Two options that end play by showing a panel: one opens the death panel, the other shows the
 * module-clear ending screen. ModuleClearOption takes the ending title and text from the world's
 * ending config when EndingKey is set, and otherwise from its own localized fields. It then opens
 * the clear panel with the follow-up options in Opts and closes the loading screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    [LabelText("显示死亡界面")]
    [HelpLink("https://docs.example/options#GOr07")]
    public class ShowDeathPanelOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIDeathPanel>.Instance.Open(false);
        }
    }


    [LabelText("显示结局面板")]
    [HelpLink("https://docs.example/options#xDjI6")]
    public class ModuleClearOption : BaseOption
    {

        [ShowIf("@string.IsNullOrEmpty(EndingKey)")]
        [LabelText("结局标题")] public LocalizationKeyData Localization_Name = new LocalizationKeyData();
        [LabelText("结局详情")]
        [ShowIf("@!string.IsNullOrEmpty(Localization_Des.TarKey)")]
        public LocalizationKeyData Localization_Des = new LocalizationKeyData();

        [LabelText("结局详情")]
        [ShowIf("@string.IsNullOrEmpty(Localization_Des.TarKey)&&string.IsNullOrEmpty(EndingKey)")]
        public ClearTextData ClearText = new ClearTextData();

        [LabelText("标识")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ModuleEndingKeys")]
        public string EndingKey;
        [LabelText("结算模式")]
        public EModuleClearMode ClearMode = EModuleClearMode.Normal;
        [LabelText("播放结束触发效果")]
        public List<BaseOption> Opts = new List<BaseOption>();

        /// <summary>
        /// The room is deactivated and the leave-room transition awaited before the panel opens, so
        /// the ending shows after the room is gone.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.SetActive(false);
            await PrefabSingleton<UISwitchPanel>.Instance.LeaveRoom();
            var title = new LocalizationKeyData();
            var des = new ClearTextData();
            var key = EndingKey;
            // If EndingKey has no matching config entry, the panel still gets EndingKey but an
            // empty title and an empty description.
            if (!string.IsNullOrEmpty(EndingKey))
            {
                var ending = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.EndingConfig.Find(o=>o.Key==EndingKey);
                if (ending!=null)
                {
                    title = ending.Name;
                    des = ending.ClearText;
                }
            }
            else
            {
                // Without an ending key, the title's input text doubles as the key passed to the
                // panel.
                key = Localization_Name.InputText;
                title = Localization_Name;
                des = ClearText;
                // The single description entry is used only when ClearText is missing or empty;
                // otherwise ClearText wins. For example, with two ClearText entries and a filled
                // Localization_Des, the two entries are shown.
                if (Localization_Des!=null&&!string.IsNullOrEmpty(Localization_Des.InputText))
                {
                    if (ClearText==null||ClearText.Datas.Count==0)
                    {
                        des = new ClearTextData()
                        {
                            Datas = new List<LocalizationKeyData>()
                            {
                                Localization_Des
                            }
                        };
                    }
                }
            }
            // This writes None back to the field as Normal, so the instance keeps Normal after its
            // first run.
            if (ClearMode == EModuleClearMode.None)
            {
                ClearMode = EModuleClearMode.Normal;
            }
            PrefabSingleton<UIModuleClearPanel>.Instance.Open(key,title, ClearMode, false,des,Opts);
            PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        }
    }
}
