/*
 * Looks up the battle panel's child UI objects by hierarchy path once, when Unity calls Awake, and
 * stores each one in a field that other parts of this partial class use. Every lookup calls
 * Transform.Find on the panel's own transform with a path relative to it, then GetComponent for
 * the expected type. The lookups only read the hierarchy and assign fields; they create and change
 * nothing. The base class Awake runs only after all the assignments, so the fields are filled by
 * the time it starts. Renaming or moving any node in the prefab makes its lookup fail.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 战斗界面
/// </summary>
public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// Overrides the singleton base's Awake so the fields are assigned before base.Awake runs. The
    /// lookups run in source order, and the first one that fails throws, so the fields after it
    /// stay unassigned and base.Awake is skipped.
    /// </summary>
    protected override void Awake()
    {
        // A name with no slash makes Transform.Find search only direct children, so the eight pool
        // objects must sit right under the panel root, beside Anim_Content rather than inside it.
        // If a name is missing, Find returns null and calling GetComponent on it throws
        // NullReferenceException.
        Pool_ItemSelectElement = gameObject.transform.Find("Pool_ItemSelectElement").GetComponent<FastPrefabPool>();
        Pool_BattleSkillSelectElement = gameObject.transform.Find("Pool_BattleSkillSelectElement").GetComponent<FastPrefabPool>();
        Pool_BattleLogElement = gameObject.transform.Find("Pool_BattleLogElement").GetComponent<FastPrefabPool>();
        Pool_BattleLogMessageElement = gameObject.transform.Find("Pool_BattleLogMessageElement").GetComponent<FastPrefabPool>();
        Pool_BattleRandomEventElement = gameObject.transform.Find("Pool_BattleRandomEventElement").GetComponent<FastPrefabPool>();
        Pool_CheckDetailElement = gameObject.transform.Find("Pool_CheckDetailElement").GetComponent<FastPrefabPool>();
        Pool_CheckLineElement = gameObject.transform.Find("Pool_CheckLineElement").GetComponent<FastPrefabPool>();
        Pool_BattleEnhanceSelectElement = gameObject.transform.Find("Pool_BattleEnhanceSelectElement").GetComponent<FastPrefabPool>();
        // Anim_Content is the single direct child that holds the rest of the panel, so every later
        // path starts with it. The Animator here is only stored; nothing in this method plays it.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        // Calling GetComponent<Transform>() on a found Transform returns that same Transform, so
        // the Trans_ fields simply hold the nodes reached by their paths.
        Trans_Content = gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        // Trans_HudContent and Trans_Title are siblings under Trans_Content. The two Text fields
        // below are children of Trans_Title.
        Trans_HudContent = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_HudContent").GetComponent<Transform>();
        Trans_Title = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_Title").GetComponent<Transform>();
        Text_ActionTitle = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_Title/Text_ActionTitle").GetComponent<Text>();
        Text_AdditionalTitleText = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_Title/Text_AdditionalTitleText").GetComponent<Text>();
        // The two buttons are only stored here; no listeners are attached in this method.
        Button_ContinueLog = gameObject.transform.Find("Anim_Content/Trans_Content/Button_ContinueLog").GetComponent<Button>();
        Button_CloseSwitchSelect = gameObject.transform.Find("Anim_Content/Trans_Content/Button_CloseSwitchSelect").GetComponent<Button>();
        Trans_SkillSelect = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SkillSelect").GetComponent<Transform>();
        // The path passes through an unstored Viewport node, so Trans_SkillSelectRoot is a
        // grandchild of Trans_SkillSelect. Only the two ends of the path are kept as fields.
        Trans_SkillSelectRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SkillSelect/Viewport/Trans_SkillSelectRoot").GetComponent<Transform>();
        // Text_ItemSkillName sits one level deeper, under a BG node, than Text_ItemSkillTip, which
        // is a direct child of Trans_ItemSelectInfo. Their paths differ by that step.
        Trans_ItemSelectInfo = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ItemSelectInfo").GetComponent<Transform>();
        Text_ItemSkillName = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ItemSelectInfo/BG/Text_ItemSkillName").GetComponent<Text>();
        Text_ItemSkillTip = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_ItemSelectInfo/Text_ItemSkillTip").GetComponent<Text>();
        // BottomButtons is an unstored grouping node. Trans_SelectAction, Trans_NextPhase,
        // Trans_TargetSelectButtons, Trans_SwitchToRoleInfoState and
        // Trans_ConfirmChangeRolePosButton are all its direct children.
        Trans_SelectAction = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction").GetComponent<Transform>();
        Trans_SkillButtonRoot = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot").GetComponent<Transform>();
        // Attack, Skill and Magic each use the same four-level layout: a Button, an Image child,
        // and under that Image a Tip image and a Name transform. Renaming any level changes three
        // paths at once.
        Button_Attack = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Attack").GetComponent<Button>();
        Image_AttackBtn = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Attack/Image_AttackBtn").GetComponent<Image>();
        Image_AttackTip = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Attack/Image_AttackBtn/Image_AttackTip").GetComponent<Image>();
        Trans_AttackBtnName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Attack/Image_AttackBtn/Trans_AttackBtnName").GetComponent<Transform>();
        Button_Skill = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Skill").GetComponent<Button>();
        Image_SkillBtn = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Skill/Image_SkillBtn").GetComponent<Image>();
        Image_SkillTip = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Skill/Image_SkillBtn/Image_SkillTip").GetComponent<Image>();
        Trans_SkillBtnName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Skill/Image_SkillBtn/Trans_SkillBtnName").GetComponent<Transform>();
        Button_Magic = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Magic").GetComponent<Button>();
        Image_MagicBtn = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Magic/Image_MagicBtn").GetComponent<Image>();
        Image_MagicTip = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Magic/Image_MagicBtn/Image_MagicTip").GetComponent<Image>();
        Trans_MagicBtnName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Magic/Image_MagicBtn/Trans_MagicBtnName").GetComponent<Transform>();
        // Escape follows the same layout but has no Tip image. Its extra Trans_EscapeBtn_Disable
        // hangs straight off the Button, not off its Image.
        Button_Escape = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Escape").GetComponent<Button>();
        Image_EscapeBtn = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Escape/Image_EscapeBtn").GetComponent<Image>();
        Trans_EscapeBtnName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Escape/Image_EscapeBtn/Trans_EscapeBtnName").GetComponent<Transform>();
        Trans_EscapeBtn_Disable = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_Escape/Trans_EscapeBtn_Disable").GetComponent<Transform>();
        // Button_UseLastSkill is the one button under Trans_SkillButtonRoot stored without child
        // lookups.
        Button_UseLastSkill = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_SkillButtonRoot/Button_UseLastSkill").GetComponent<Button>();
        // Trans_BottomButtonRoot is a sibling of Trans_SkillButtonRoot under Trans_SelectAction,
        // and it holds the reorganize, team-position and battle-log buttons.
        Trans_BottomButtonRoot = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot").GetComponent<Transform>();
        Button_ReorganizeEquip = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ReorganizeEquip").GetComponent<Button>();
        Trans_ReorganizeEquipName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ReorganizeEquip/Trans_ReorganizeEquipName").GetComponent<Transform>();
        Button_ReorganizeItem = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ReorganizeItem").GetComponent<Button>();
        // Reorganize-item and change-team-position share a layout: a Disable transform, a count
        // Text and a Name transform, all direct children of their Button.
        Trans_DisableReorganizeItem = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ReorganizeItem/Trans_DisableReorganizeItem").GetComponent<Transform>();
        Text_ReorganizeItemCount = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ReorganizeItem/Text_ReorganizeItemCount").GetComponent<Text>();
        Trans_ReorganizeItemName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ReorganizeItem/Trans_ReorganizeItemName").GetComponent<Transform>();
        Button_ChangeTeamPos = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ChangeTeamPos").GetComponent<Button>();
        Trans_DisableChangeTeamPos = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ChangeTeamPos/Trans_DisableChangeTeamPos").GetComponent<Transform>();
        Text_ChangeTeamPosCount = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ChangeTeamPos/Text_ChangeTeamPosCount").GetComponent<Text>();
        Trans_ChangeTeamPosName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_ChangeTeamPos/Trans_ChangeTeamPosName").GetComponent<Transform>();
        // Unlike the other bottom buttons, the battle-log button has a Trans_SpaceImage child
        // stored next to its name transform.
        Button_BattleLog = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_BattleLog").GetComponent<Button>();
        Trans_SpaceImage = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_BattleLog/Trans_SpaceImage").GetComponent<Transform>();
        Trans_BattleLogName = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SelectAction/Trans_BottomButtonRoot/Button_BattleLog/Trans_BattleLogName").GetComponent<Transform>();
        // Button_NextPhase sits under Trans_NextPhase, and its three children are stored as an
        // Image and two separate Text fields.
        Trans_NextPhase = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_NextPhase").GetComponent<Transform>();
        Button_NextPhase = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_NextPhase/Button_NextPhase").GetComponent<Button>();
        Image_NextFrame = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_NextPhase/Button_NextPhase/Image_NextFrame").GetComponent<Image>();
        Text_NextPhase = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_NextPhase/Button_NextPhase/Text_NextPhase").GetComponent<Text>();
        Text_RandomSelectTip = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_NextPhase/Button_NextPhase/Text_RandomSelectTip").GetComponent<Text>();
        // Trans_TargetSelectButton (singular) is a child of Trans_TargetSelectButtons (plural).
        // The two fields differ by one letter, which is easy to mix up.
        Trans_TargetSelectButtons = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_TargetSelectButtons").GetComponent<Transform>();
        Trans_TargetSelectButton = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_TargetSelectButtons/Trans_TargetSelectButton").GetComponent<Transform>();
        Trans_SwitchToRoleInfoState = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SwitchToRoleInfoState").GetComponent<Transform>();
        Trans_ShowRoleInfoButton = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_SwitchToRoleInfoState/Trans_ShowRoleInfoButton").GetComponent<Transform>();
        // Trans_SwitchToLeftAndRightPosButton and Trans_SavePositionChangeButton are children of
        // Trans_ConfirmChangeRolePosButton, so hiding that parent node also hides both.
        Trans_ConfirmChangeRolePosButton = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_ConfirmChangeRolePosButton").GetComponent<Transform>();
        Trans_SwitchToLeftAndRightPosButton = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_ConfirmChangeRolePosButton/Trans_SwitchToLeftAndRightPosButton").GetComponent<Transform>();
        Trans_SavePositionChangeButton = gameObject.transform.Find("Anim_Content/Trans_Content/BottomButtons/Trans_ConfirmChangeRolePosButton/Trans_SavePositionChangeButton").GetComponent<Transform>();
        Trans_SelectSkillInfo = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo").GetComponent<Transform>();
        Trans_SelectSkillTitle = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/Trans_SelectSkillTitle").GetComponent<Transform>();
        Text_SelectSkillName = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/Trans_SelectSkillTitle/Text_SelectSkillName").GetComponent<Text>();
        // ScrollView_SkillInfo is fetched as a ScrollRect, so that node must carry the ScrollRect
        // component. The detail content under it is reached through an unstored Viewport node.
        ScrollView_SkillInfo = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo").GetComponent<ScrollRect>();
        Trans_CheckDetailContent = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent").GetComponent<Transform>();
        // Trans_CheckDetailInfoRoot is the common parent of the check name and value block, the
        // final success rate block, the token info block and Text_SelectSkillInfo.
        Trans_CheckDetailInfoRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot").GetComponent<Transform>();
        Trans_CheckNameAndValueRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot").GetComponent<Transform>();
        // The path passes through an unstored Root node inside Trans_CheckNameAndValueRoot.
        // Text_CheckName and Trans_CheckValueRoot are both children of that Root, not of the
        // stored transform.
        Text_CheckName = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Text_CheckName").GetComponent<Text>();
        Trans_CheckValueRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_CheckValueRoot").GetComponent<Transform>();
        // Text_CheckValue is a child of another Text, Text_CheckValue_BG, so the two Text
        // components sit on nested objects rather than on one object.
        Text_CheckValue_BG = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_CheckValueRoot/Text_CheckValue_BG").GetComponent<Text>();
        Text_CheckValue = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_CheckValueRoot/Text_CheckValue_BG/Text_CheckValue").GetComponent<Text>();
        Trans_FinalSuccessRateRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot").GetComponent<Transform>();
        // Text_SuccessRateValue is reached through its own unstored Root node under
        // Trans_FinalSuccessRateRoot.
        Text_SuccessRateValue = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/Text_SuccessRateValue").GetComponent<Text>();
        Trans_TokenInfo = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_TokenInfo").GetComponent<Transform>();
        Text_TokenInfo = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_TokenInfo/Text_TokenInfo").GetComponent<Text>();
        // The token values use the same nesting as the check values: Text_TokenValue sits inside
        // Text_TokenValue_Base, under an unstored ValueRoot node.
        Text_TokenValue_Base = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_TokenInfo/ValueRoot/Text_TokenValue_Base").GetComponent<Text>();
        Text_TokenValue = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_TokenInfo/ValueRoot/Text_TokenValue_Base/Text_TokenValue").GetComponent<Text>();
        Text_SelectSkillInfo = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Text_SelectSkillInfo").GetComponent<Text>();
        // The left and right switch buttons are direct children of Trans_SelectSkillInfo, outside
        // the scroll view, so scrolling the content does not move them.
        Button_SwitchSelectSkillShow_Left = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/Button_SwitchSelectSkillShow_Left").GetComponent<Button>();
        Button_SwitchSelectSkillShow_Right = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_SelectSkillInfo/Button_SwitchSelectSkillShow_Right").GetComponent<Button>();
        // Button_Back is a direct child of Trans_Content, not part of the BottomButtons group.
        Button_Back = gameObject.transform.Find("Anim_Content/Trans_Content/Button_Back").GetComponent<Button>();
        Trans_BattleMessage = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleMessage").GetComponent<Transform>();
        ScrollView_BattleMessage = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleMessage/ScrollView_BattleMessage").GetComponent<ScrollRect>();
        // Rect_Vertical is the only field fetched as a RectTransform, so code can reach its
        // RectTransform members without casting. It sits under the battle message scroll view's
        // Viewport.
        Rect_Vertical = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleMessage/ScrollView_BattleMessage/Viewport/Rect_Vertical").GetComponent<RectTransform>();
        Image_Continue = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleMessage/Image_Continue").GetComponent<Image>();
        // The two battle message scroll transforms and Image_Continue are siblings of the scroll
        // view, not inside it.
        Trans_BattleMessageScrollUp = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleMessage/Trans_BattleMessageScrollUp").GetComponent<Transform>();
        Trans_BattleMessageScrollDown = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleMessage/Trans_BattleMessageScrollDown").GetComponent<Transform>();
        Trans_BattleLog = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog").GetComponent<Transform>();
        // The log page and tip page buttons each have one Text child, stored in its own field.
        Button_BattleLogPage = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Button_BattleLogPage").GetComponent<Button>();
        Text_BattleLogPage = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Button_BattleLogPage/Text_BattleLogPage").GetComponent<Text>();
        Button_BattleTipPage = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Button_BattleTipPage").GetComponent<Button>();
        Text_BattleTipPage = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Button_BattleTipPage/Text_BattleTipPage").GetComponent<Text>();
        Trans_BattleLogScroll = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Trans_BattleLogScroll").GetComponent<Transform>();
        // Trans_EmptyBattleLog, its Text_EmptyText, and the two log scroll transforms are siblings
        // of Trans_BattleLogScroll under Trans_BattleLog.
        Trans_EmptyBattleLog = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Trans_EmptyBattleLog").GetComponent<Transform>();
        Text_EmptyText = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Trans_EmptyBattleLog/Text_EmptyText").GetComponent<Text>();
        Trans_BattleLogScrollUp = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Trans_BattleLogScrollUp").GetComponent<Transform>();
        Trans_BattleLogScrollDown = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_BattleLog/Trans_BattleLogScrollDown").GetComponent<Transform>();
        // Trans_RandomEventElementRoot is a direct child of Trans_RandomEvent.
        Trans_RandomEvent = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_RandomEvent").GetComponent<Transform>();
        Trans_RandomEventElementRoot = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_RandomEvent/Trans_RandomEventElementRoot").GetComponent<Transform>();
        // Trans_Mask is stored as a plain Transform under Trans_Content; this method reads or
        // changes nothing on it.
        Trans_Mask = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_Mask").GetComponent<Transform>();
        // Trans_BattleEnhance hangs straight off Anim_Content, as a sibling of Trans_Content, so
        // hiding Trans_Content does not hide it.
        Trans_BattleEnhance = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance").GetComponent<Transform>();
        // The title text is reached through an unstored Title node. The left and right enhance
        // buttons below each have one Text child, stored in its own field.
        Text_BattleEnhanceTitle = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance/Title/Text_BattleEnhanceTitle").GetComponent<Text>();
        Trans_BattleEnhanceSelectElementRoot = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance/Trans_BattleEnhanceSelectElementRoot").GetComponent<Transform>();
        Trans_BattleEnhanceButton = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance/Trans_BattleEnhanceButton").GetComponent<Transform>();
        Button_BattleEnhanceLeft = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance/Trans_BattleEnhanceButton/Button_BattleEnhanceLeft").GetComponent<Button>();
        Text_BattleEnhanceLeft = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance/Trans_BattleEnhanceButton/Button_BattleEnhanceLeft/Text_BattleEnhanceLeft").GetComponent<Text>();
        Button_BattleEnhanceRight = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance/Trans_BattleEnhanceButton/Button_BattleEnhanceRight").GetComponent<Button>();
        Text_BattleEnhanceRight = gameObject.transform.Find("Anim_Content/Trans_BattleEnhance/Trans_BattleEnhanceButton/Button_BattleEnhanceRight/Text_BattleEnhanceRight").GetComponent<Text>();
        // Anim_RoundSwitch is a second Animator, under an unstored Tip node that is also a direct
        // child of Anim_Content. Text_RoundTip is its child.
        Anim_RoundSwitch = gameObject.transform.Find("Anim_Content/Tip/Anim_RoundSwitch").GetComponent<Animator>();
        Text_RoundTip = gameObject.transform.Find("Anim_Content/Tip/Anim_RoundSwitch/Text_RoundTip").GetComponent<Text>();

        // This call comes last, so base.Awake runs only after every lookup above has succeeded and
        // all fields are assigned.
        base.Awake();
    }
}
