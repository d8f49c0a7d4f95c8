/*
 * Options that drive UI panels: help and settings, event-panel content and closing, shop, star
 * sky, hint popups, the selection panel, the menu, tutorial tips and leaving the tutorial. Each
 * Run forwards its inspector fields to one panel or presenter singleton. Most await the panel's
 * open or close task, so the next option starts only after it finishes. ShowSelectPanelOption also
 * migrates its older Options array into the NOptions list and builds the option entries shown on
 * the selection panel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("显示帮助界面")]
    public class GameHelpSystemOption : BaseOption
    {
        [LabelText("索引")] public int Index = 0;
        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            // Opens the game settings panel on the page given by Index, with true and false as the
            // first two arguments.
            await PrefabSingleton<UIGameSetPanel>.Instance.Open(true, false, Index);
        }
    }

    [LabelText("事件界面-切换内容选项")]
    [HelpLink("https://docs.example/options#Xr2NV")]
    public class SwitchContentOption : BaseOption
    {
        [LabelText("目标标识")]
        public string TargetId;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Switches the open event panel to the session content whose identifier is TargetId.
            await PrefabSingleton<UIMapEventPanel>.Instance.ShowSessionContent(TargetId);
        }
    }

    [LabelText("事件界面-关闭界面")]
    [HelpLink("https://docs.example/options#EM8Pm")]
    public class LeaveEventOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Close is awaited only when the event panel is open, so running this with the panel
            // shut does nothing.
            if (PrefabSingleton<UIMapEventPanel>.Instance.IsOpen)
            {
                await PrefabSingleton<UIMapEventPanel>.Instance.Close();
            }
        }
    }

    [LabelText("显示商店界面")]
    [HelpLink("https://docs.example/options#Xk1k1")]
    public class EnterShopOption : BaseOption
    {
        [LabelText("标识"),ValueDropdown("@CreatorHelper.ModuleEditorInfo.ShopKeys")]
        public string OpenKey;
        [LabelText("商店显示偏移")]
        public Vector3 CameraOffest = Vector3.zero;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Only the x and y offsets are compared with the 0.01 threshold: an offset of (0, 0,
            // 5) takes the plain Open(OpenKey) call and its z value is dropped.
            if (Mathf.Abs(CameraOffest.x) > 0.01f || Mathf.Abs(CameraOffest.y) > 0.01f)
            {
                await PrefabSingleton<UIShopPanel>.Instance.Open(OpenKey, EShopMode.Shoping, true, null, true, CameraOffest);
            }
            else
            {
                await PrefabSingleton<UIShopPanel>.Instance.Open(OpenKey);
            }
        }
    }

    [LabelText("显示天幕界面-开关")]
    public class OpenStarSkyOption : BaseOption
    {
        [LabelText("是否显示")]
        public bool IsShow;
        /// <summary>
        /// Not async: the panel is opened or closed synchronously, and the completed task from the
        /// empty base Run is returned.
        /// </summary>
        public override Task Run(MOD_Entity_BaseUnit element)
        {
            if (IsShow)
            {
                PrefabSingleton<UIStarSkyPanel>.Instance.Open();
            }
            else
            {
                PrefabSingleton<UIStarSkyPanel>.Instance.Close();
            }
            return base.Run(element);
        }
    }

    [LabelText("显示提示面板")]
    [HelpLink("https://docs.example/options#CtuBm")]
    public class ShowHintPanelOption:BaseOption
    {
        [LabelText("提示内容")]
        public LocalizationKeyData LocalizationKey_Des = new LocalizationKeyData();
        [LabelText("点击关闭")]
        public bool IsNeedClick = false;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // A missing or blank hint text skips the popup instead of showing an empty one.
            if (LocalizationKey_Des==null||string.IsNullOrEmpty(LocalizationKey_Des.InputText))
            {
                return;
            }
            // With IsNeedClick set, the popup is shown with its click-to-close flag, and this
            // option's task ends only when ShowPopup's task completes.
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(LocalizationKey_Des,IsNeedClick);
        }
    }

    [LabelText("显示交互选项")]
    [HelpLink("https://docs.example/options#A2vYd")]
    public class ShowSelectPanelOption:BaseOption
    {
        [LabelText("选项列表")]
        [OnInspectorInit("ED_ResultFuncsInit")]
        [ShowInInspector]
        public List<OptionData> NOptions;
        /// <summary>
        /// Runs when the inspector initializes this field and acts only when NOptions is null.
        /// Non-null entries of the old Options array are copied in; when Options is null or empty,
        /// two default entries are created and the same objects are placed in both Options and
        /// NOptions.
        /// </summary>
        public void ED_ResultFuncsInit()
        {
            if (NOptions==null)
            {
                NOptions = new List<OptionData>();
                if (Options != null&&Options.Length>0)
                {
                    for (int i = 0; i < Options.Length; i++)
                    {
                        if (Options[i]!=null)
                        {
                            NOptions.Add(Options[i]);
                        }
                    }
                }
                else
                {
                    Options = new OptionData[2] {new OptionData(), new OptionData()};
                    NOptions = Options.ToList();
                }
            }
        }

        /// <summary>
        /// Kept hidden in the inspector; it is read only by ED_ResultFuncsInit and as the fallback
        /// in N_Options.
        /// </summary>
        [ShowIf("@false")]
        //为方便查询老的数据在编辑器中会导致报错，防止干扰，隐藏
        public OptionData[] Options = new OptionData[]{};

        [ShowIf("@Skills.Count!=0")]
        public List<SkillContent> Skills = new List<SkillContent>();

        [ShowIf("@false")]
        public List<OptionData> N_Options
        {
            get
            {
                if (NOptions == null)
                {
                    if (Options!=null)
                    {
                        return Options.ToList();
                    }
                    else
                    {
                        return new List<OptionData>();
                    }
                }
                else
                {
                    return NOptions;
                }
            }
        }

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            OperationViewData data = new OperationViewData();
            // Skill entries are passed to GameHelper.GetOption first, then the option entries with
            // the triggering element, both filling data.Options.
            GameHelper.GetOption(Skills,element,data.Options);
            GameHelper.GetOption(N_Options.ToArray(),null,null, element, data.Options);
            data.Options.ForEach(o =>
            {
                // Any entry without an icon key gets the default chat-mark icon.
                if (string.IsNullOrEmpty(o.OptionIcon.Key))
                {
                    o.OptionIcon.Key = "optionPanel_chatMark";
                }
            });
            data.ActionType = EOperationActionType.SelectPanel;
            // An open option panel is closed before the new one opens with the triggering element
            // and the collected entries.
            Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
            await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(element, data);
        }
    }

    [LabelText("关闭交互选项界面")]
    [HelpLink("https://docs.example/options#Pxeo0")]
    public class CloseSelectPanelOpiton : BaseOption
    {
        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            // Closes the option operation panel without waiting for it.
            Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        }
    }

    [LabelText("关闭菜单界面")]
    public class CloseCharacterInfoPanelOption : BaseOption
    {
        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            // Closes the module menu panel without waiting for it.
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
        }
    }

    [LabelText("开关教程提示界面")]
    public class ActiveTutorialTipPanelOption : BaseOption
    {
        [LabelText("开关")]
        public bool Active = false;
        /// <summary>
        /// The avatar, text and speaker fields are shown only while Active is set, since only the
        /// opening branch uses them.
        /// </summary>
        [LabelText("头像")][ShowIf("@Active")]
        public TextureResourceReference SpriteRes = new TextureResourceReference();
        [LabelText("标题")][ShowIf("@Active")]
        public LocalizationKeyData Title = new LocalizationKeyData();
        [LabelText("介绍")][ShowIf("@Active")]
        public LocalizationKeyData Des = new LocalizationKeyData();
        [LabelText("说明")][ShowIf("@Active")]
        public LocalizationKeyData Teach = new LocalizationKeyData();
        [LabelText("重载语音")][ShowIf("@Active")][ValueDropdown("@MODHelper.AllSpeakers")]
        public string Speaker;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Active opens the tutorial record panel with all five fields and awaits it; otherwise
            // the panel is closed synchronously.
            if (Active)
            {
                await PrefabSingleton<UITutorialRecordPanel>.Instance.Open(SpriteRes,Title,Des,Teach,Speaker);
            }
            else
            {
                PrefabSingleton<UITutorialRecordPanel>.Instance.Close();
            }
        }
    }

    [LabelText("退出教程")]
    public class QuitTutorialModule : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Awaits the hall world leaving the tutorial module.
            await Singleton<HallWorld>.Instance.QuitFromTutorialModule();
        }
    }
}
