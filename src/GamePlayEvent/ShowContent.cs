/*
 * Serializable description of a displayed piece of content. It holds localized text lines,
 * two-slot options, trigger functions and presentation overrides, arranged into inspector tabs.
 * NOptions presents the Options array as a list, and CheckExitOption reports whether any option
 * has a name or functions. It derives from MOD_ES3Data rather than BaseOption, so it carries data
 * only and has no Run.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("展示内容")]
    public class ShowContent : MOD_ES3Data
    {
        
        [TabGroup("基础")]
        [LabelText("标识")]
        public string Id;
        
        
        [TabGroup("基础")]
        [LabelText("跳过描述")]
        public bool IsJumpDec;

        [TabGroup("基础")]
        [LabelText("确认后关闭")]
        public bool IsConfirmClose;

        /// <summary>
        /// Cached view over ConfigTriggerContents, rebuilt on each read.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> TriggerContents
        {
            get
            {
                GameHelper.BaseOptionToList(ref _cachTriggerContents, ConfigTriggerContents);
                return _cachTriggerContents;
            }
            set
            {
                ConfigTriggerContents=GameHelper.BaseOptionAddList(ConfigTriggerContents,value);
            }
        }
        
        [ES3NonSerializable]
        private List<IOptionFunction> _cachTriggerContents=new List<IOptionFunction>();
        
        [TabGroup("基础")]
        [LabelText("内容列表")]
        public List<LocalizationKeyData> Localization_ShowDesList = new List<LocalizationKeyData>();

        /// <summary>
        /// The getter returns a new list on each read, so adding to the returned list does not
        /// change Options; changes must be assigned back through the setter. A null or zero-length
        /// Options array is replaced by two blank OptionData, so a read can modify the field.
        /// Assigning null throws from ToArray.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("选项")]
        [ShowIf("@IsConfirmClose==false")]
        [ShowInInspector]
        public List<OptionData> NOptions
        {
            get
            {
                if (Options == null||Options.Length==0)
                {
                    Options = new OptionData[]{new OptionData(),new OptionData()};
                }
                return Options.ToList();
            }
            set
            {
                Options = value.ToArray();
            }
        }

        [HideInInspector]
        [ShowIf("false")]
        public OptionData[] Options = new OptionData[2];

        [TabGroup("基础")]
        [LabelText("触发功能")]
        public List<BaseOption> ConfigTriggerContents=new List<BaseOption>();

        /// <summary>
        /// Shown only when IsConfirmClose is set, while NOptions is shown only when it is not.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("触发功能")]
        [ShowIf("@IsConfirmClose==true")]
        public List<BaseOption> ConfirmFuncs = new List<BaseOption>();

        [TabGroup("扩展")]
        [LabelText("道具立绘图")]
        public TextureResourceReference TrackReference = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.ItemIcon
        };
        
        [TabGroup("扩展")]
        [LabelText("开启特质效果")]
        public bool IsOpenTrait=true;

        [TabGroup("扩展")]
        [ShowIf("@false")]
        public Sprite TrackImage;

        [TabGroup("扩展")]
        [LabelText("是否屏幕显示文字")]
        public bool IsScreenTextShow;
        
        [TabGroup("扩展")]
        [LabelText("关闭屏幕等待点击")]
        public bool IsCloseScreenWaitClick;

        [TabGroup("扩展")]
        [LabelText("修改标题")]
        public LocalizationKeyData OverrideTitle=new LocalizationKeyData();

        [TabGroup("扩展")]
        [LabelText("修改立绘")]
        [ShowIf("@false")]
        public string OverrideCharaSprite;

        [TabGroup("扩展")]
        [LabelText("修改立绘")]
        public TextureResourceReference OverrideCharaSpriteReference;
        
        [TabGroup("扩展")]
        [LabelText("修改发音人")]
        [ValueDropdown("@MODHelper.AllSpeakers")]
        public string OverrideSpeaker;

        /// <summary>
        /// 检测选项是否可用
        /// </summary>
        public bool CheckExitOption()
        {
            // This loop reads Options directly, so it does not get the backfill that NOptions
            // applies.
            for (int i = 0; i < Options.Length; i++)
            {
                var data = Options[i];
                if (data != null)
                {
                    string n = data.GetOptionName().InputText;
                    // An option with an empty name but at least one entry in Funcs still counts as
                    // usable.
                    if (!string.IsNullOrEmpty(n) || (data.Funcs != null && data.Funcs.Count > 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
