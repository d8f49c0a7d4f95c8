/*
 * Defines timeline options for dialogue, narration, screen effects and cutscene panels, plus the
 * per-line data that dialogue uses. Each option's async Run takes the acting unit, resolves any
 * target from it and then drives a UI panel or helper. Most of them await that panel or helper.
 * NpcEachDialogOption walks its EachData list in order; each entry reads its settings through a
 * DialogBoxData, is shown, and then has its follow-up options awaited. The story-switch and
 * black-screen options also pass their content to AvgPresenterHelper for history, the story ones
 * before showing it and the black-screen one after.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LitJson;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    /// <summary>
    /// Pairs a head sprite with a facing direction, stored as MOD_ES3Data like the dialogue records
    /// below.
    /// </summary>
    public class HeadIconDialogData : MOD_ES3Data
    {
        public Sprite HeadImage;
        public ERoleDir HeadDir;
    }

    /// <summary>
    /// Settings for one dialogue line. IsNarrator splits it in two: when true, the inspector hides
    /// the role, facing, display and head fields and shows the close-up, text and voice fields, and
    /// NpcEachDialogOption.Run takes its narrator branch.
    /// </summary>
    [System.Serializable]
    [Sirenix.OdinInspector.LabelTextAttribute("对话内容")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class DialogBoxData : MOD_ES3Data
    {
        [Sirenix.OdinInspector.TabGroup("基础")]
        [Sirenix.OdinInspector.LabelTextAttribute("是否为旁白")]
        public bool IsNarrator;

        /// <summary>
        /// Chooses the branch NpcEachDialogOption.Run takes for a non-narrator line: Dialog and
        /// Remote show this data in a dialogue box, while Expression shows ExpressionBox instead.
        /// </summary>
        [ShowIf("@IsNarrator!=true")]
        [Sirenix.OdinInspector.TabGroup("基础")]
        [Sirenix.OdinInspector.LabelTextAttribute("显示类型")]
        public UIDialogBoxElement.EType ShowType;


        /// <summary>
        /// Read and written through EachData.Expression, and passed to ShowExpression when ShowType
        /// is Expression.
        /// </summary>
        [Sirenix.OdinInspector.TabGroup("基础")]
        [ShowIf("@IsNarrator!=true&&ShowType==UIDialogBoxElement.EType.Expression")]
        [Sirenix.OdinInspector.LabelTextAttribute("表情包")]
        public UIDialogBoxElement.EExpression ExpressionBox;

        [Sirenix.OdinInspector.TabGroup("基础")]
        [ShowIf("@IsNarrator!=true")]
        [Sirenix.OdinInspector.LabelTextAttribute("朝向")]
        public NpcEachDialogOption.EachData.EDir Dir;

        [Sirenix.OdinInspector.TabGroup("扩展")]
        [ShowIf("@IsNarrator!=true&&ShowType==UIDialogBoxElement.EType.Dialog")]
        [Sirenix.OdinInspector.LabelTextAttribute("头像差分")]
        public HeadIconData.EExpression Expression;

        [Sirenix.OdinInspector.TabGroup("扩展")]
        [ShowIf("@IsNarrator!=true&&ShowType==UIDialogBoxElement.EType.Dialog")]
        [Sirenix.OdinInspector.LabelTextAttribute("对话框类型")]
        public EType Type;

        [Sirenix.OdinInspector.TabGroup("扩展")]
        [ShowIf("@IsNarrator!=true")]
        [Sirenix.OdinInspector.LabelTextAttribute("停留时间(0为点击)")]
        public float Time;

        [Sirenix.OdinInspector.TabGroup("扩展")]
        [ShowIf("@IsNarrator!=true")]
        [Sirenix.OdinInspector.LabelTextAttribute("重载角色名字")]
        public LocalizationKeyData Override_Localization_Name;

        /// <summary>
        /// Hidden in the inspector, so it cannot be set there.
        /// </summary>
        [HideInInspector] public Sprite OverrideHead;

        [Sirenix.OdinInspector.TabGroup("扩展")]
        [ShowIf("@IsNarrator!=true")]
        [Sirenix.OdinInspector.LabelTextAttribute("关闭头像显示")]
        public bool IsCloseHead;

        [Sirenix.OdinInspector.TabGroup("扩展")]
        [Sirenix.OdinInspector.LabelTextAttribute("关闭语音播放")]
        public bool IsCloseVoice;

        /// <summary>
        /// Shown only while voice is enabled; for narrator lines NpcEachDialogOption.Run passes it
        /// to the narrator panel as the speaker.
        /// </summary>
        [ShowIf("@IsCloseVoice==false")]
        [Sirenix.OdinInspector.TabGroup("扩展")]
        [Sirenix.OdinInspector.LabelTextAttribute("重载发音人")]
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.AllSpeakers")]
        public string OverrideSpeaker;
        
        /// <summary>
        /// Preset to the Npc display type; Run resolves it with GetTargetRole for non-narrator
        /// lines only.
        /// </summary>
        [ShowIf("@IsNarrator!=true")]
        [Sirenix.OdinInspector.TabGroup("基础")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        /// <summary>
        /// Close-up image for narrator lines, loaded as a sprite before the narrator panel opens;
        /// EachData.CloseupReference returns it only when its Key is non-empty.
        /// </summary>
        [ShowIf("@IsNarrator==true")]
        [Sirenix.OdinInspector.TabGroup("特写")]
        [Sirenix.OdinInspector.LabelTextAttribute("特写")]
        public TextureResourceReference CloseupReference = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.CloseUp
        }    ;


        [ShowIf("@IsNarrator!=true&&ShowType==UIDialogBoxElement.EType.Dialog")]
        [Sirenix.OdinInspector.TabGroup("扩展")]
        [Sirenix.OdinInspector.LabelTextAttribute("头像差分-关键字匹配")]
        public string HeadIconStr = "";

        /// <summary>
        /// Created non-null, so EachData.Localization_DesKey normally returns this one; its text is
        /// resolved only when InputText is non-empty, otherwise an empty string is shown.
        /// </summary>
        [Sirenix.OdinInspector.TabGroup("基础")]
        [Sirenix.OdinInspector.LabelTextAttribute("内容描述")]
        [ShowIf("@IsNarrator==true||ShowType==UIDialogBoxElement.EType.Dialog||ShowType==UIDialogBoxElement.EType.Remote")]
        public LocalizationKeyData Localization_DesKey = new LocalizationKeyData();

        /// <summary>
        /// Preset to the head icon reference type; shown only for non-narrator lines whose head
        /// display is still on.
        /// </summary>
        [ShowIf("@IsNarrator!=true&&IsCloseHead==false")]
        [Sirenix.OdinInspector.TabGroup("扩展")]
        [Sirenix.OdinInspector.LabelTextAttribute("重载头像")]
        public TextureResourceReference OverHeadReferenece = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.HeadIcon
        };

        /// <summary>
        /// Dialogue box style selectable through Type, which is shown only for non-narrator Dialog
        /// lines.
        /// </summary>
        public enum EType
        {
            [Sirenix.OdinInspector.LabelTextAttribute("对话")]
            Dialog,

            [Sirenix.OdinInspector.LabelTextAttribute("心理")]
            Psychology,
        }
    }


    /// <summary>
    /// Shows or hides a role's name by writing the inverse of IsVisible into the NPC record:
    /// IsVisible true stores IsNoVisibleName false.
    /// </summary>
    [HelpLinkAttribute("https://help.example/docs/timeline#g1lPC")]
    [Sirenix.OdinInspector.LabelTextAttribute("角色名字显示隐藏")]
    public class VisibleNpcNameOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("是否显示")] public bool IsVisible;

        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        /// <summary>
        /// Stops quietly at each missing link: no target data, no resolved unit, no Npc, or no
        /// current record.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit targetRole = null;
            if (Target_Role != null)
            {
                targetRole = Target_Role.GetTarget(element);
            }

            if (targetRole != null)
            {
                var npc = targetRole.Npc;
                if (npc != null && npc.CurrentRecordData != null)
                {
                    npc.CurrentRecordData.NpcRecord.IsNoVisibleName = !IsVisible;
                }
            }
        }
    }

    /// <summary>
    /// Plays a list of dialogue entries in order, either through AvgPresenterHelper alone (AvgRun)
    /// or also through the map's dialogue bubbles and narrator panel, then runs each entry's
    /// follow-up options after it.
    /// </summary>
    [HelpLinkAttribute("https://help.example/docs/timeline#a4Cwv")]
    [Sirenix.OdinInspector.LabelTextAttribute("角色对话")]
    public class NpcEachDialogOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("对话列表")]
        [Sirenix.OdinInspector.OnStateUpdate("@$property.State.Expanded = true")]
        public List<EachData> Dialogs = new List<EachData>();

        /// <summary>
        /// Shown only for mesh-room modules; when true, Run skips the AvgRun path even in avg mode.
        /// </summary>
        [Sirenix.OdinInspector.LabelTextAttribute("忽略文字模组表现")]
        [Sirenix.OdinInspector.ShowIfAttribute("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(MeshRoomConfig)")]
        public bool IgnoreTextModuleLimit;
        /// <summary>
        /// Marks the map as in dialogue and registers this option in MapHero.DialogOpts before
        /// anything else. Every exit below undoes both, including the catch. The catch swallows any
        /// exception, so the caller sees a normal completion.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIMapPanel>.Instance.EnterDialog(true);
            BattleHelper.MapHero.DialogOpts.Add(this);
            try
            {
                // The avg path needs all three conditions: IsAvgMode true, IgnoreTextModuleLimit
                // false and IsInBattle false take AvgRun and return early. Flipping any one of
                // them falls through to the full UI loop.
                if (AvgPresenterHelper.IsAvgMode && IgnoreTextModuleLimit == false && !BattleHelper.IsInBattle)
                {
                    await AvgRun(element);                    
                    BattleHelper.MapHero.DialogOpts.Remove(this);
                    PrefabSingleton<UIMapPanel>.Instance.EnterDialog(false);
                    return;
                }

                // Puts the hero model in Idle before the first line is shown.
                BattleHelper.WorldContent.HeroModel.EnterState(EMapRoleState.Idle);
                for (int i = 0; i < Dialogs.Count; i++)
                {
                    // Checked before each entry, so the loop stops and leaves dialogue mode if the
                    // world goes away mid-dialogue.
                    if (BattleHelper.WorldContent == null)
                    {
                        BattleHelper.MapHero.DialogOpts.Remove(this);
                        PrefabSingleton<UIMapPanel>.Instance.EnterDialog(false);
                        return;
                    }

                    var dialogData = Dialogs[i];

                    // Passes the entry to AvgPresenterHelper with true here, where AvgRun passes
                    // false for the same call.
                    await AvgPresenterHelper.ShowDialogToTextMode(dialogData, element, true);

                    if (dialogData.IsNarrator)
                    {
                        PrefabSingleton<UIMapPanel>.Instance.ActiveRecordBtn(false);

                        // Text is resolved only when key text is set, so an empty key shows an
                        // empty string without calling GetValue.
                        string showKey = string.Empty;
                        if (dialogData.Localization_DesKey != null &&
                            string.IsNullOrEmpty(dialogData.Localization_DesKey.InputText) == false)
                        {
                            showKey = dialogData.Localization_DesKey.GetValue();
                        }

                        Sprite loadSpr = null;
                        // The sprite arrives through the callback; loadSpr stays null if the
                        // callback never runs, and the panel then opens without a close-up.
                        await ResourceLibraryHelper.GetResLoad(dialogData.CloseupReference,
                            (o) => { loadSpr = o; });

                        // The close-voice flag is passed only when it is set; otherwise the
                        // overload without it is used.
                        if (dialogData.Data != null && dialogData.Data.IsCloseVoice)
                        {
                            await PrefabSingleton<UINarratorPanel>.Instance.Open(showKey, loadSpr,
                                dialogData.OverrideSpeaker, dialogData.Data.IsCloseVoice);
                        }
                        else
                        {
                            await PrefabSingleton<UINarratorPanel>.Instance.Open(showKey, loadSpr,
                                dialogData.OverrideSpeaker);
                        }
                    }
                    else //一般对话
                    {
                        PrefabSingleton<UIMapPanel>.Instance.ActiveRecordBtn(true);
                        MOD_Entity_Role targetRole = null;
                        if (dialogData.Target_Role != null)
                        {
                            targetRole = dialogData.Target_Role.GetTargetRole(element);
                        }

                        if (targetRole != null)
                        {
                            // EDir.None keeps the role's current facing; Left and Right map onto
                            // the matching ERoleDir.
                            if (dialogData.Dir != EachData.EDir.None)
                            {
                                targetRole.FreshDir(dialogData.Dir == EachData.EDir.Left
                                    ? ERoleDir.Left
                                    : ERoleDir.Right);
                            }

                            // A ShowType outside these three cases shows nothing for this line,
                            // but its Opts still run.
                            switch (dialogData.ShowType)
                            {
                                case UIDialogBoxElement.EType.Dialog:
                                    //显示对话
                                    await targetRole.Model.ShowDialog(dialogData.Data, dialogData.IsCloseHead);
                                    break;
                                case UIDialogBoxElement.EType.Expression:
                                    //显示表情图
                                    await targetRole.Model.ShowExpression(dialogData.Expression);
                                    break;
                                case UIDialogBoxElement.EType.Remote:
                                    // Remote lines are shown by the acting element, with the
                                    // target role's model passed along.
                                    await element.ShowRemoteDialog(dialogData.Data, targetRole.Model,
                                        dialogData.IsCloseHead);
                                    break;
                            }
                        }
                    }

                    // Unregistering and leaving dialogue mode happen after every entry and before
                    // its Opts, so follow-up options run outside dialogue mode.
                    if (BattleHelper.MapHero != null && BattleHelper.MapHero.DialogOpts != null)
                    {
                        BattleHelper.MapHero.DialogOpts.Remove(this);
                    }

                    PrefabSingleton<UIMapPanel>.Instance.EnterDialog(false);

                    if (dialogData.Opts != null)
                    {
                        await BattleHelper.TriggerOpts(dialogData.Opts, element);
                    }
                }

                // An empty list never enters the loop, so the cleanup that normally follows each
                // entry is done here instead.
                if (Dialogs.Count == 0)
                {
                    BattleHelper.MapHero.DialogOpts.Remove(this);
                    PrefabSingleton<UIMapPanel>.Instance.EnterDialog(false);
                }
            }
            catch
            {
                if (BattleHelper.MapHero != null && BattleHelper.MapHero.DialogOpts != null)
                {
                    BattleHelper.MapHero.DialogOpts.Remove(this);
                }

                PrefabSingleton<UIMapPanel>.Instance.EnterDialog(false);
            }
        }
        /// <summary>
        /// Avg-mode loop with no UI state changes, no hero idle and no facing or bubbles: each
        /// entry goes to AvgPresenterHelper with false, then its Opts run. It returns early if the
        /// world goes away, and Run does the registration cleanup after it.
        /// </summary>
        public async Task AvgRun(MOD_Entity_BaseUnit element)
        {
            for (int i = 0; i < Dialogs.Count; i++)
            {
                if (BattleHelper.WorldContent == null)
                {
                    return;
                }

                var dialogData = Dialogs[i];

                await AvgPresenterHelper.ShowDialogToTextMode(dialogData, element, false);
                if (dialogData.Opts != null)
                {
                    await BattleHelper.TriggerOpts(dialogData.Opts, element);
                }
            }
        }

        /// <summary>
        /// One dialogue entry: its settings live in Data, and the ObsoleteRead properties below
        /// read through to Data, some falling back to private non-serialised fields.
        /// </summary>
        [Sirenix.OdinInspector.LabelTextAttribute("对话数据")]
        public class EachData : MOD_ES3Data
        {
            [HideInInspector] public Sprite CloseupSprite;
            [ES3NonSerializable] private TextureResourceReference _closeupReference;
            [ES3NonSerializable] private LocalizationKeyData _localization_DesKey;
            [ES3NonSerializable] private bool _isCloseHead;
            [ES3NonSerializable] private UIDialogBoxElement.EType _showType = UIDialogBoxElement.EType.Dialog;
            [ES3NonSerializable] private UIDialogBoxElement.EExpression _expression;

            [ES3NonSerializable] private EDir _dir;
            /// <summary>
            /// The setter is empty, so assigning Target_Role, IsNarrator or OverrideSpeaker on an
            /// entry has no effect; they must be written on Data.
            /// </summary>
            [ObsoleteRead] public TargetData Target_Role
            {
                get => Data.Target_Role;
                set
                {
                }
            }

            [ObsoleteRead] public bool IsNarrator
            {
                get => Data.IsNarrator;
                set
                {
                }
            }

            [ObsoleteRead] public string OverrideSpeaker
            {
                get => Data.OverrideSpeaker;
                set
                {
                }
            }

            /// <summary>
            /// Prefers Data's reference only when it exists and has a non-empty Key. For example,
            /// an empty Data.CloseupReference.Key returns the value last set here, which is null if
            /// nothing was set.
            /// </summary>
            [ObsoleteRead] public TextureResourceReference CloseupReference
            {
                get
                {
                    if (Data.CloseupReference != null && !string.IsNullOrEmpty(Data.CloseupReference.Key))
                    {
                        return Data.CloseupReference;
                    }
                    else
                    {
                        return _closeupReference;
                    }
                }
                set { _closeupReference = value; }
            }

            [ObsoleteRead] public LocalizationKeyData Localization_DesKey
            {
                get
                {
                    // Data creates its key on construction, so the fallback field is reached only
                    // if Data.Localization_DesKey was set to null.
                    if (Data.Localization_DesKey != null) return Data.Localization_DesKey;
                    return _localization_DesKey;
                }
                set { _localization_DesKey = value; }
            }

            [ObsoleteRead] public bool IsCloseHead
            {
                // Acts as an OR of Data.IsCloseHead and the local field, so setting false here
                // cannot override a true in Data.
                get
                {
                    if (Data.IsCloseHead) return Data.IsCloseHead;
                    return _isCloseHead;
                }
                set { _isCloseHead = value; }
            }

            [ObsoleteRead] public UIDialogBoxElement.EType ShowType
            {
                // Falls back when Data holds the enum's default value, and the fallback starts as
                // Dialog. For example, Data.ShowType at its default with nothing set here returns
                // Dialog.
                get
                {
                    if (Data.ShowType != default) return Data.ShowType;
                    return _showType;
                }
                set { _showType = value; }
            }

            [ES3NonSerializable] public UIDialogBoxElement.EExpression Expression
            {
                // Reads and writes Data.ExpressionBox directly, with no local fallback.
                get => Data.ExpressionBox;
                set => Data.ExpressionBox = value;
            }

            [ObsoleteRead] public EDir Dir
            {
                // None is EDir's default, so Data.Dir None falls back to the local field. For
                // example, Data.Dir None with Dir set to Right returns Right.
                get
                {
                    if (Data.Dir != default) return Data.Dir;
                    return _dir;
                }
                set { _dir = value; }
            }

            /// <summary>
            /// Serialised settings of this entry; Run reads them through the properties above, and
            /// reads IsCloseVoice from Data directly.
            /// </summary>
            public DialogBoxData Data = new DialogBoxData();

            /// <summary>
            /// Awaited through BattleHelper.TriggerOpts after this entry is shown, in both Run and
            /// AvgRun; a null list is skipped.
            /// </summary>
            [Sirenix.OdinInspector.LabelTextAttribute("结束后效果列表")]
            public List<BaseOption> Opts = new List<BaseOption>();

            public enum EDir
            {
                None,
                [Sirenix.OdinInspector.LabelTextAttribute("朝左")]
                Left,

                [Sirenix.OdinInspector.LabelTextAttribute("朝右")]
                Right,
            }

            public void Transfor()
            {
            }

            public void TransforToData()
            {
            }
        }
    }

    /// <summary>
    /// Flashes the screen in ScreenColor by awaiting the tip panel with DelayTime as the interval,
    /// which defaults to 0.1.
    /// </summary>
    [HelpLinkAttribute("https://help.example/docs/timeline#uhero")]
    [Sirenix.OdinInspector.LabelTextAttribute("屏幕闪烁特效")]
    public class ShowWhiteScreenOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("间隔")]
        public float DelayTime = 0.1f;

        [Sirenix.OdinInspector.LabelTextAttribute("颜色")]
        public Color ScreenColor;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await PrefabSingleton<UIScreenTipPanel>.Instance.AutoShowScreen(DelayTime, ScreenColor);
        }
    }

    /// <summary>
    /// Hands ConfigOptions and the acting unit to the plot-switch panel's black transition and
    /// waits for it to finish.
    /// </summary>
    [Sirenix.OdinInspector.LabelTextAttribute("黑屏切换")]
    public class ScreenBlackSwitchOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("效果列表")]
        public List<BaseOption> ConfigOptions = new List<BaseOption>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await PrefabSingleton<UIPlotSwitchPanel>.Instance.BlackSwitch(ConfigOptions, element);
        }
    }

    [HelpLinkAttribute("https://help.example/docs/timeline#UVNbo")]
    [Sirenix.OdinInspector.LabelTextAttribute("显示过场叙事界面")]
    public class ShowStorySwitchOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("叙事列表")]
        public List<BaseStoryData> Nodes = new List<BaseStoryData>();

        [Sirenix.OdinInspector.LabelTextAttribute("背景音乐")]
        public AudioClipData Data;

        [Sirenix.OdinInspector.LabelTextAttribute("结束后保留音乐")]
        public bool IsNoBackRoomBgm;
        /// <summary>
        /// Music comes first: a null Data leaves the BGM as it is, a Data with no AudioReference
        /// fades the BGM out, and otherwise the BGM fades to the clip over FadeTime. The nodes are
        /// then added to history, with the flag true outside avg mode, before the panel shows them.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (Data != null)
            {
                if (Data.AudioReference == null)
                {
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeOut();
                }
                else
                {
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(Data, Data.FadeTime);
                }
            }

            await AvgPresenterHelper.AddStorySwitchOption(Nodes, !AvgPresenterHelper.IsAvgMode);
            await PrefabSingleton<UIStorySwitchPanel>.Instance.Show(element, Nodes , IsNoBackRoomBgm);
        }
    }

    [HelpLinkAttribute("https://help.example/docs/timeline#IEq0u")]
    [Sirenix.OdinInspector.LabelTextAttribute("过场叙事界面动画")]
    public class StorySwitchPlayAnimOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("动画名")]
        public string AnimName;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Does nothing when the story panel has no current CG prefab; the animation is started
            // without waiting for it.
            if (PrefabSingleton<UIStorySwitchPanel>.Instance.CurrentCgPrefab != null)
            {
                PrefabSingleton<UIStorySwitchPanel>.Instance.CurrentCgPrefab.PlayAnim(AnimName);
            }
        }
    }

    [HelpLinkAttribute("https://help.example/docs/timeline#ZzEG7")]
    [Sirenix.OdinInspector.LabelTextAttribute("过场叙事内容新增")]
    public class StorySwitchAddContentOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("叙事列表")]
        public List<BaseStoryData> Nodes = new List<BaseStoryData>();

        [Sirenix.OdinInspector.LabelTextAttribute("结束后保留音乐")]
        public bool IsNoBackRoomBgm;

        [Sirenix.OdinInspector.LabelTextAttribute("背景音乐")]
        public AudioClipData Data;
        /// <summary>
        /// Music handling matches ShowStorySwitchOption. If the story panel is already open, the
        /// nodes run one by one in list order, each awaited; otherwise the panel is opened with the
        /// nodes and the keep-music flag.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (Data != null)
            {
                if (Data.AudioReference == null)
                {
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeOut();
                }
                else
                {
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(Data, Data.FadeTime);
                }
            }

            await AvgPresenterHelper.AddStorySwitchOption(Nodes, !AvgPresenterHelper.IsAvgMode);
            if (PrefabSingleton<UIStorySwitchPanel>.Instance.IsOpen)
            {
                for (int i = 0; i < Nodes.Count; i++)
                {
                    await Nodes[i].Run(element);
                }
            }
            else
            {
                await PrefabSingleton<UIStorySwitchPanel>.Instance.Show(element, Nodes,IsNoBackRoomBgm);
            }
        }
    }

    [HelpLinkAttribute("https://help.example/docs/timeline#aVsj1")]
    [Sirenix.OdinInspector.LabelTextAttribute("显示黑屏提示")]
    public class ShowBlackScreenOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("文本内容")]
        public LocalizationKeyData Localization_Des = new LocalizationKeyData();

        [Sirenix.OdinInspector.LabelTextAttribute("持续时间")]
        [ShowIfAttribute("@IsClickBack==false")]
        public float DelayTime = 2f;

        [Sirenix.OdinInspector.LabelTextAttribute("点击消失")]
        public bool IsClickBack = true;

        [Sirenix.OdinInspector.LabelTextAttribute("覆写语音")]
        [Sirenix.OdinInspector.ValueDropdown("@MODHelper.AllSpeakers")]
        public string OverrideSpeakRole;

        /// <summary>
        /// ShowIf with a constant false hides this flag from the inspector, yet Run still forwards
        /// it to the tip.
        /// </summary>
        [Sirenix.OdinInspector.ShowIfAttribute("@false")]
        public bool IsHideBlack;

        [Sirenix.OdinInspector.LabelTextAttribute("关闭结束动画")]
        public bool IsCloseAnim;

        [Sirenix.OdinInspector.LabelTextAttribute("效果列表")]
        public List<BaseOption> Opts = new List<BaseOption>();

        [Sirenix.OdinInspector.LabelTextAttribute("效果列表不等待")]
        public bool IsNoWaitProcess;

        /// <summary>
        /// Resolves the text only when InputText is non-empty, then shows the tip with every
        /// setting and waits for it. After that it adds this option to history, but only outside
        /// battle.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            string desKey = string.Empty;
            if (Localization_Des != null)
            {
                if (!string.IsNullOrEmpty(Localization_Des.InputText))
                {
                    desKey = Localization_Des.GetValue();
                }
            }
            await PrefabSingleton<UIScreenTipPanel>.Instance.AutoShowTip(new ScreenTipData()
            {
               OverrideSpeakRole = OverrideSpeakRole,
               Des = desKey,
               IsHideBlack = IsHideBlack,
               Duration = DelayTime,
               Opts = Opts,
               Element = element,
               IsClickBack = IsClickBack,
               IsNoWaitProcess = IsNoWaitProcess,
               IsCloseAnim = IsCloseAnim
            });
            
            //加入历史记录
            if (!BattleHelper.IsInBattle)
            {            
                await AvgPresenterHelper.AddBlackScreenHistory(this, !AvgPresenterHelper.IsAvgMode);
            }
        }
    }

    [HelpLinkAttribute("https://help.example/docs/timeline#mTtSW")]
    [Sirenix.OdinInspector.LabelTextAttribute("显示动画预制体界面")]
    public class ShowFirestPersonPanel : BaseOption
    {
        /// <summary>
        /// The two sources hide each other in the inspector: this field shows while the path is
        /// empty, and the path shows while no prefab is set here.
        /// </summary>
        [Sirenix.OdinInspector.LabelTextAttribute("动画预制体")]
        [Sirenix.OdinInspector.ShowIf("@string.IsNullOrEmpty(FirstPersonPath)")]
        public GameObject FirstPersonElement;

        [Sirenix.OdinInspector.LabelTextAttribute("动画预制体")]
        [ResourcePath(typeof(GameObject))]
        [Sirenix.OdinInspector.ShowIfAttribute("@FirstPersonElement==null")]
        public string FirstPersonPath;
        
        [Sirenix.OdinInspector.LabelTextAttribute("静音")]
        public bool IsMute = true;
        /// <summary>
        /// Loads the prefab from FirstPersonPath only when no object is set, and stores it in the
        /// field so later runs reuse it without loading again. Background music plays only when
        /// IsMute is false, after the panel has shown.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (FirstPersonElement == null)
            {
                FirstPersonElement = GameHelper.Alloc<GameObject>(FirstPersonPath);
            }

            await PrefabSingleton<UIFirstPersonPanel>.Instance.ShowPanel(FirstPersonElement);
            if (!IsMute)
            {
                PrefabSingleton<UIFirstPersonPanel>.Instance.PlayBgm();
            }
        }
    }



    [HelpLinkAttribute("https://help.example/docs/timeline#h3s2a")]
    [Sirenix.OdinInspector.LabelTextAttribute("关闭动画预制体界面")]
    public class CloseFirestPersonPanel : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await PrefabSingleton<UIFirstPersonPanel>.Instance.ClosePanel();
        }
    }

    [HelpLinkAttribute("https://help.example/docs/timeline#i3etk")]
    [Sirenix.OdinInspector.LabelTextAttribute("切换动画预制体界面")]
    public class SwitchFirestPersonPanel : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("索引")]
        public int Index;

        [Sirenix.OdinInspector.LabelTextAttribute("时间")]
        public float Time;
        
        /// <summary>
        /// Does nothing when the panel has no current element; otherwise passes Index and Time to
        /// SwitchPos and waits.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (PrefabSingleton<UIFirstPersonPanel>.Instance.CurrentShowElement != null)
            {
                await PrefabSingleton<UIFirstPersonPanel>.Instance.CurrentShowElement.SwitchPos(Index, Time);
            }
        }
    }

    [HelpLinkAttribute("https://help.example/docs/timeline#ltrr9")]
    [Sirenix.OdinInspector.LabelTextAttribute("大厅_第一人称动画")]
    public class EnterAnimFirestPersonPanel : BaseOption
    {
        [Sirenix.OdinInspector.LabelTextAttribute("动画名")]
        public string AnimName;

        [Sirenix.OdinInspector.LabelTextAttribute("持续时间")]
        public float Time;

        /// <summary>
        /// Does nothing when the panel has no current element; otherwise passes AnimName and Time
        /// to EnterAnim and waits.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (PrefabSingleton<UIFirstPersonPanel>.Instance.CurrentShowElement != null)
            {
                await PrefabSingleton<UIFirstPersonPanel>.Instance.CurrentShowElement.EnterAnim(AnimName,Time);
            }
        }
    }
}
