/*
 * Shows one battle skill as a selectable row: its name, target scope, dice-check icons, success
 * rate, "new" tip and condition list, and it reports clicks, hovers and focus changes back to
 * whoever set it up. SetSkillElement is the entry point: it calls Reset, fills the row from a
 * SkillInfoElementData, starts SetDiceCheckShow without awaiting it, allocates condition rows from
 * a pool, and wires the button once the frame ends. SetDiceCheckShow loads sprites asynchronously,
 * and it is tied to the current fill by _diceCheckVersion, which Reset and each new call increase.
 * Hover and select events change the highlight and consume the skill's "new" record in
 * BattleHelper.FightContent. Drag and scroll events are passed on to the owning ScrollRect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using Game;
using Game.SkillData;
using GamePlayEvent;
using LitJson;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityWeld.Binding;


/// <summary>
/// Awake looks up every child by a fixed path below this object, so the prefab hierarchy must match
/// those paths. Reset calls SetSelectState and hides children, so Awake has to run before the first
/// Reset or SetSkillElement call.
/// </summary>
public class BattleSkillSelectElement : MonoBehaviour
{
    /// <summary>
    /// Set only when SetSkillElement gets data with a skill. Reset puts it back to
    /// EBattleActionType.None.
    /// </summary>
    public EBattleActionType ActionType;
    /// <summary>
    /// This is null after Reset, and while it is null SetDiceCheckShow shows no icons and no rate.
    /// </summary>
    public BattleSkillData SkillData;
    /// <summary>
    /// The click listener reads this when the click happens, not when the listener is added, so
    /// SetMasked takes effect on listeners already wired.
    /// </summary>
    public bool Masked;
    /// <summary>
    /// A new list copied from data.Targets on each fill, so changing it does not touch the caller's
    /// collection.
    /// </summary>
    public List<BattleRole> FilterRole;

    /// <summary>
    /// True only while the skill's Id is in NewSkillRecords and the row has not been hovered yet.
    /// OnPointerEnter relies on SkillData being non-null whenever this is true; that holds because
    /// both are set in SetSkillElement and cleared in Reset.
    /// </summary>
    private bool _isNewSkill;
    /// <summary>
    /// The last rate passed to SetDiceSuccesRate, kept so the deselected text colour can be worked
    /// out again later. Reset sets it to 0.
    /// </summary>
    private float _successRate;

    /// <summary>
    /// Controls whether SetSelectState also toggles Image_MachiningSkillSelectBG.
    /// </summary>
    private bool _isMachiningSkill;
    /// <summary>
    /// Generation counter for SetDiceCheckShow. Each call takes the value after incrementing it,
    /// and each await is followed by a comparison, so an older call that finishes after a newer
    /// call or a Reset writes nothing.
    /// </summary>
    private int _diceCheckVersion;
    
    /// <summary>
    /// The list this row sits in. It is null unless the caller passed one, and then the drag and
    /// scroll handlers do nothing.
    /// </summary>
    private ScrollRect _scroll;
    private UnityAction<BattleSkillSelectElement> _pointerEnterCallback;
    private UnityAction<BattleSkillSelectElement> _pointerExitCallback;
    private UnityAction<BattleSkillSelectElement> _selectCallback;
    private UnityAction<BattleSkillSelectElement> _deselectCallback;

    /// <summary>
    /// Condition rows taken from Pool_ConditionElement. This list owns them until
    /// ClearConditionElement resets them and returns them to the pool.
    /// </summary>
    private List<UIBattleSkillConditionElement> _conditionElement = new();
    
    /// <summary>
    /// The select and deselect colours are for the skill name. The select rate colour is used while
    /// the row is highlighted.
    /// </summary>
    [SerializeField]
    private Color _selectColor = Color.black;
    [SerializeField]
    private Color _deselectColor = Color.white;
    [SerializeField]
    private Color _successRateSelectColor = Color.black;
    /// <summary>
    /// Low, mid and high are the deselected colours for the success rate bands 0–0.3, above 0.3 up
    /// to 0.6, and above 0.6 up to 1, as chosen in _UpdateSuccessRateTextColor.
    /// </summary>
    [SerializeField]
    private Color _successRateLowColor = Color.black;
    [SerializeField]
    private Color _successRateMidColor = Color.black;
    [SerializeField]
    private Color _successRateHighColor = Color.black;
    /// <summary>
    /// These public references are overwritten in Awake by path lookups, so values set in the
    /// inspector do not survive.
    /// </summary>
    public FastPrefabPool Pool_ConditionElement;
    public Animator Anim_Root;
    
    public UIImageSwitch ImageSwitch_Bg;
    public UIImageSwitch ImageSwitch_MachiningSkillLeft;
    public UIImageSwitch ImageSwitch_MachiningSkillRight;
    
    public Image Image_MachiningSkillSelectBG;
    public Text Text_SkillName;
    public Text Text_SuccessRate;
    public Image Image_LuckAtk;
    public Image Image_Space;
    public Image Image_CheckSkill;
    public Image Image_CheckSkillIcon;
    public UIImageSwitch ImageSwitch_CompareSkill;
    public Image Image_LeftSkill;
    public Image Image_RightSkill;
    public Button Button_Click;
    public Image Image_Mask;
    public Image Image_MultiTarget;
    public Image Image_NewTip;
    public Image Image_ChooseFrame;
    public Image Image_Arrow;
    public Transform Trans_SkillCondition;



    /// <summary>
    /// The returned task completes after the end-of-frame wait and the button wiring. The dice
    /// icons and the rate may still be loading at that point, and the open animation is still
    /// running. If data or data.Skill is null, the row is left reset with an empty FilterRole and
    /// no click listener is added.
    /// </summary>
    public async Task SetSkillElement(EBattleActionType type, SkillInfoElementData data, UnityAction<BattleSkillSelectElement> callback, ScrollRect scroll = null)
    {
        // Reset runs before anything else so that state from a previous skill, such as condition
        // rows, the new tip or the machining frame, cannot leak into this one. It also increases
        // the dice version, which cancels any load still pending.
        Reset();
        FilterRole = new List<BattleRole>();
        if (data != null && data.Skill != null)
        {
            ActionType = type;
            SkillData = data.Skill;
            _scroll = scroll;
            // AddRange throws if data.Targets is null, so callers must supply at least an empty
            // collection.
            FilterRole.AddRange(data.Targets);
            GameHelper.SetLocalization(Text_SkillName, data.Skill.NameKey);
            // The target data is refreshed against the current hero before
            // CurValidTargetSelectData is read. Without this, the multi-target icon could reflect
            // an outdated selection.
            data.Skill.UpdateValidTargetSelectData(BattleHelper.BattleHeroInfo);
            if (data.Skill.CurValidTargetSelectData != null)
            {
                var target = data.Skill.CurValidTargetSelectData.TargetType;
                // The weapon's own TargetSelect is used only when the flag is set and the whole
                // chain from weapon to config to Weapon is present. Otherwise the skill's
                // TargetType stays in use.
                if (data.Skill.CurValidTargetSelectData.UseWeaponTargetType
                    && data.Skill.MasterHandWeapon != null
                    && data.Skill.MasterHandWeapon.Config != null
                    && data.Skill.MasterHandWeapon.Config.Weapon != null)
                {
                    target = data.Skill.MasterHandWeapon.Config.Weapon.TargetSelect;
                }
                SetTargetShow(target);

            }
            // This is an async void call and is not awaited. Icon sprites and the success rate can
            // therefore arrive after SetSkillElement has returned. Results that arrive after
            // another Reset are dropped.
            SetDiceCheckShow();
            
            // The machining flag is stored after the side images are shown, so that later
            // SetSelectState calls also toggle the machining select background.
            if (data.Skill.Config != null && data.Skill.Config.IsMachiningSkill)
            {
                ActiveMachiningSkillShow(true);
                _isMachiningSkill = true;
            }

            // Whether the row counts as new comes from the shared record set at fill time.
            // OnPointerEnter later removes the Id from that set.
            if (BattleHelper.FightContent.NewSkillRecords.Contains(data.Skill.Id))
            {
                _isNewSkill = true;
                Image_NewTip.gameObject.SetActive(true);
            }

            // Condition rows are built synchronously, before the frame wait, so they exist by the
            // time the button becomes clickable.
            SetSkillConditionShow(data);

            // This waits until the frame ends before the old listeners are removed and the new one
            // is added. During that wait, the listener from the previous fill stays on the button.
            await new WaitForEndOfFrame();
        
            // Listeners are cleared first because the same pooled row is filled again and again.
            // Without this, one click would invoke every earlier callback.
            Button_Click.onClick.RemoveAllListeners();
            Button_Click.onClick.AddListener(() =>
            {
                // A masked row ignores clicks. The hover, select and drag handlers have no such
                // check.
                if (!Masked)
                {
                    callback?.Invoke(this);
                }
            });
            // The returned task is not awaited. The animator stays enabled for about 0.34 s and
            // then stops, while this method has already completed.
            AnimatorProcess();
        }
    }

    /// <summary>
    /// The two frame images and the arrow follow the select flag directly. The background switches
    /// use index 1 when selected and index 0 when not.
    /// </summary>
    public void SetSelectState(bool select)
    {
        Image_ChooseFrame.gameObject.SetActive(select);
        Image_Arrow.gameObject.SetActive(select);
        if (_isMachiningSkill)
        {
            Image_MachiningSkillSelectBG.gameObject.SetActive(select);
        }
        if (select)
        {
            // All four image switches are set together, so the background, the machining side
            // pieces and the compare icon always show the same state.
            ImageSwitch_Bg.SetImage(1);
            ImageSwitch_MachiningSkillLeft.SetImage(1);
            ImageSwitch_MachiningSkillRight.SetImage(1);
            ImageSwitch_CompareSkill.SetImage(1);
            Text_SkillName.color = _selectColor;
            // While selected, the rate text uses one fixed colour whatever the rate. The band
            // colour comes back only on deselect.
            Text_SuccessRate.color = _successRateSelectColor;
        }
        else
        {
            ImageSwitch_Bg.SetImage(0);
            ImageSwitch_MachiningSkillLeft.SetImage(0);
            ImageSwitch_MachiningSkillRight.SetImage(0);
            ImageSwitch_CompareSkill.SetImage(0);
            Text_SkillName.color = _deselectColor;
            // The rate colour is derived again from _successRate rather than kept, because the
            // selected state overwrote it.
            _UpdateSuccessRateTextColor();
        }
    }

    /// <summary>
    /// This only shows or hides the side images. The _isMachiningSkill flag is set separately by
    /// SetSkillElement.
    /// </summary>
    public void ActiveMachiningSkillShow(bool active)
    {
        ImageSwitch_MachiningSkillLeft.gameObject.SetActive(active);
        ImageSwitch_MachiningSkillRight.gameObject.SetActive(active);
    }

    /// <summary>
    /// Both callbacks can be null. Reset passes nulls, and SetSkillElement does not set them, so a
    /// caller has to call this after each fill to receive pointer events.
    /// </summary>
    public void SetPointerEvent(UnityAction<BattleSkillSelectElement> pointerEnterCallback, UnityAction<BattleSkillSelectElement> pointerExitCallback)
    {
        _pointerEnterCallback = pointerEnterCallback;
        _pointerExitCallback = pointerExitCallback;
    }
    
    /// <summary>
    /// These are invoked by OnSelect and OnDeselect after the matching pointer handler. Reset
    /// clears them to null.
    /// </summary>
    public void SetSelectEvent(UnityAction<BattleSkillSelectElement> selectCallback, UnityAction<BattleSkillSelectElement> deselectCallback)
    {
        _selectCallback = selectCallback;
        _deselectCallback = deselectCallback;
    }

    /// <summary>
    /// Only All, Self_All and Enemy_All count as multi-target. Any other value hides the icon.
    /// </summary>
    public void SetTargetShow(ETargetSelect targetType)
    {
        var multiTarget = targetType == ETargetSelect.All
                          || targetType == ETargetSelect.Self_All
                          || targetType == ETargetSelect.Enemy_All;
        Image_MultiTarget.gameObject.SetActive(multiTarget);
        
    }

    /// <summary>
    /// This runs in two stages. The first stage picks which icons to show from the skill config and
    /// fills addData. The second stage sets needDice, valueType and checkId, and then computes the
    /// success rate. Both stages write to addData, and the second can overwrite UniteSkill or
    /// IsSkillCheck set by the first. Example: NeedDice with DiceType Normal and
    /// SelfDiceData.CheckType Attr shows Image_CheckSkill with the attribute icon; stage two then
    /// sets valueType Attr and checkId to that Attr as an int, and the rate is shown.
    /// </summary>
    public async void SetDiceCheckShow()
    {
        // The version is captured before the first await. Example: this call takes 5, a Reset
        // moves the counter to 6, the load finishes, 5 does not equal 6, and the method returns
        // without touching the UI.
        var version = ++_diceCheckVersion;
        // Every dice-related child starts hidden, so a row that needs no dice ends up showing none
        // of them.
        Image_CheckSkill.gameObject.SetActive(false);
        ImageSwitch_CompareSkill.gameObject.SetActive(false);
        Image_Space.gameObject.SetActive(false);
        Text_SuccessRate.gameObject.SetActive(false);

        var needDice = false;
        var valueType = EDiceValueType.None;
        var checkId = 0;
        // addData collects the extra parameters for CalculateSuccessRate, such as unite skill,
        // skill check, compare check, ratio, override value, custom value and luck type. It always
        // carries the skill itself.
        var addData = new CheckDetailAdditionalData();
        addData.BattleSkillData = SkillData;

        if (SkillData != null)
        {
            // The NeedDice branch is checked before UseCustomSkillElementIcon. A dice skill
            // therefore takes the custom icon from the branch below, and only the else branch
            // handles non-dice skills with a custom icon.
            if (SkillData.Config != null && SkillData.Config.NeedDice)
            {
                var config = SkillData.Config;
                // A custom icon takes priority over the weapon and dice-config icons for dice
                // skills. The rate is still computed in the second stage.
                if (config.UseCustomSkillElementIcon && config.CustomSkillElementIconReference != null)
                {
                    Image_CheckSkill.gameObject.SetActive(true);
                    Image_Space.gameObject.SetActive(true);
                    // The callback checks the version itself because it writes the sprite
                    // directly, before control comes back to the comparison that follows.
                    await ResourceLibraryHelper.GetResLoad(SkillData.Config.CustomSkillElementIconReference, o => { if (version == _diceCheckVersion) Image_CheckSkillIcon.sprite = o; });
                    if (version != _diceCheckVersion) return;
                }
                else if (config.UseWeaponAttackEffectType)
                {
                    // The weapon path shows an icon only when the skill does not ignore its own
                    // dice.
                    if (config.IgnoreSelfDice != true)
                    {
                        //捕获一次和选武器时挂武器特效的流程统一, 保持操作一致性
                        SkillData.UninstallWeapon();
                        SkillData.ReloadWeapon(BattleHelper.BattleHeroInfo);
                        // MasterHandWeapon is read after the reload, so the icon reflects the
                        // weapon the hero currently holds.
                        if (SkillData.MasterHandWeapon != null)
                        {
                            var weapon = SkillData.MasterHandWeapon;
                            if (weapon != null
                                && weapon.Config != null
                                && weapon.Config.Weapon != null
                                && weapon.Config.Weapon.CheckSkill != EExploreSkill.None)
                            {
                                var detailType = weapon.Config.Weapon.CheckSkill;
                                Image_CheckSkill.gameObject.SetActive(true);
                                Image_Space.gameObject.SetActive(true);
                                var skill = BattleHelper.GetIcon(detailType);
                                Sprite loadSpr = null;
                                // The property pattern checks that the icon entry is non-null and
                                // has a reference. If either is missing, the check icon stays
                                // visible with whatever sprite it had before.
                                if (skill is { IconPathReference: { } })
                                {
                                    await ResourceLibraryHelper.GetResLoad(skill.IconPathReference, o => { loadSpr = o; });
                                    if (version != _diceCheckVersion) return;
                                    Image_CheckSkillIcon.sprite = loadSpr;
                                }

                                // A unite skill and a plain skill check are alternatives: exactly
                                // one of UniteSkill or IsSkillCheck is set here.
                                if (weapon.Config.Weapon.UniteCheckSkill != EExploreSkill.None)
                                {
                                    addData.UniteSkill = weapon.Config.Weapon.UniteCheckSkill;
                                }
                                else
                                {
                                    addData.IsSkillCheck = true;
                                }
                            }
                        }
                    }
                }
                else if (config.DiceConfig != null)
                {
                    // Normal and CompareDice are checked with two separate ifs. A Normal skill
                    // shows one icon in Image_CheckSkill, and a compare skill shows a left and a
                    // right icon inside ImageSwitch_CompareSkill.
                    if (config.DiceType == EDiceType.Normal)
                    {
                        if (config.DiceConfig.SelfDiceData != null)
                        {
                            Image_CheckSkill.gameObject.SetActive(true);
                            Image_Space.gameObject.SetActive(true);
                            // Each check type looks up its icon in a different table: attribute,
                            // extra attribute, skill, or the skill's own GetIcon for Custom. Skill
                            // and Unite share the lookup by the Skill field.
                            switch (config.DiceConfig.SelfDiceData.CheckType)
                            {
                                case EDiceValueType.Attr:
                                {
                                    var attr = BattleHelper.GetAttrIcon(config.DiceConfig.SelfDiceData.Attr);
                                    Sprite loadSpr = null;
                                    if (attr is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(attr.IconPathReference, o => { loadSpr = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_CheckSkillIcon.sprite = loadSpr;
                                    }
                                    break;
                                }
                                case EDiceValueType.ExtraAttr:
                                {
                                    var extraAttr = BattleHelper.GetExtraAttrIcon(config.DiceConfig.SelfDiceData.ExtraAttr);
                                    Sprite loadExtraSpr = null;
                                    if (extraAttr is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(extraAttr.IconPathReference, o => { loadExtraSpr = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_CheckSkillIcon.sprite = loadExtraSpr;
                                    }
                                    break;
                                }
                                case EDiceValueType.Skill:
                                case EDiceValueType.Unite:
                                {
                                    var skill = BattleHelper.GetIcon(config.DiceConfig.SelfDiceData.Skill);
                                    Sprite loadSprSkill = null;
                                    if (skill is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(skill.IconPathReference, o => { loadSprSkill = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_CheckSkillIcon.sprite = loadSprSkill;
                                    }
                                    // For Unite, the icon still comes from the Skill field, and
                                    // UniteSkill is recorded for the rate calculation.
                                    if (config.DiceConfig.SelfDiceData.CheckType == EDiceValueType.Unite)
                                    {
                                        addData.UniteSkill = config.DiceConfig.SelfDiceData.UniteSkill;
                                    }
                                    else
                                    {
                                        addData.IsSkillCheck = true;
                                    }
                                    
                                    break;
                                }
                                // Custom asks the skill for its own icon instead of a table
                                // lookup. The callback checks the version because it writes
                                // directly.
                                case EDiceValueType.Custom:
                                {
                                    await SkillData.GetIcon(o => { if (version == _diceCheckVersion) Image_CheckSkillIcon.sprite = o; });
                                    if (version != _diceCheckVersion) return;
                                    break;
                                }
                            }   
                        }
                    }

                    if (config.DiceType == EDiceType.CompareDice)
                    {
                        // The compare frame and the spacer are shown before any icon loads, so the
                        // layout is fixed even if both dice data entries are null.
                        ImageSwitch_CompareSkill.gameObject.SetActive(true);
                        Image_Space.gameObject.SetActive(true);
                        if (config.DiceConfig.SelfDiceData != null)
                        {
                            switch (config.DiceConfig.SelfDiceData.CheckType)
                            {
                                case EDiceValueType.Attr:
                                {
                                    var attr = BattleHelper.GetAttrIcon(config.DiceConfig.SelfDiceData.Attr);
                                    Sprite loadSpr = null;
                                    if (attr is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(attr.IconPathReference, o => { loadSpr = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_LeftSkill.sprite = loadSpr;
                                    }
                                    break;
                                }
                                case EDiceValueType.ExtraAttr:
                                {
                                    var extraAttr = BattleHelper.GetExtraAttrIcon(config.DiceConfig.SelfDiceData.ExtraAttr);
                                    Sprite loadExtraSpr = null;
                                    if (extraAttr is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(extraAttr.IconPathReference, o => { loadExtraSpr = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_LeftSkill.sprite = loadExtraSpr;
                                    }
                                    break;
                                }
                                case EDiceValueType.Skill:
                                case EDiceValueType.Unite:
                                {
                                    var skill = BattleHelper.GetIcon(config.DiceConfig.SelfDiceData.Skill);
                                    Sprite loadSprSkill = null;
                                    if (skill is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(skill.IconPathReference, o => { loadSprSkill = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_LeftSkill.sprite = loadSprSkill;
                                    }

                                    if (config.DiceConfig.SelfDiceData.CheckType == EDiceValueType.Unite)
                                    {
                                        addData.UniteSkill = config.DiceConfig.SelfDiceData.UniteSkill;
                                    }
                                    else
                                    {
                                        addData.IsSkillCheck = true;
                                    }
                                    
                                    break;
                                }
                                case EDiceValueType.Custom:
                                {
                                    await SkillData.GetIcon(o => { if (version == _diceCheckVersion) Image_LeftSkill.sprite = o; });
                                    if (version != _diceCheckVersion) return;
                                    break;
                                }
                            }
                        }

                        // The right side shows the target's check. Unlike the self side, it sets
                        // no UniteSkill or IsSkillCheck, because the flags for the calculation
                        // come only from the self side.
                        if (config.DiceConfig.TargetDiceData != null)
                        {
                            switch (config.DiceConfig.TargetDiceData.CheckType)
                            {
                                case EDiceValueType.Attr:
                                {
                                    var attr = BattleHelper.GetAttrIcon(config.DiceConfig.TargetDiceData.Attr);
                                    Sprite loadSpr = null;
                                    if (attr is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(attr.IconPathReference, o => { loadSpr = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_RightSkill.sprite = loadSpr;
                                    }
                                    break;
                                }
                                case EDiceValueType.ExtraAttr:
                                {
                                    var extraAttr = BattleHelper.GetExtraAttrIcon(config.DiceConfig.TargetDiceData.ExtraAttr);
                                    Sprite loadExtraSpr = null;
                                    if (extraAttr is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(extraAttr.IconPathReference, o => { loadExtraSpr = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_RightSkill.sprite = loadExtraSpr;
                                    }
                                    break;
                                }
                                case EDiceValueType.Skill:
                                case EDiceValueType.Unite:
                                {
                                    var skill = BattleHelper.GetIcon(config.DiceConfig.TargetDiceData.Skill);
                                    Sprite loadSprSkill = null;
                                    if (skill is { IconPathReference: { } })
                                    {
                                        await ResourceLibraryHelper.GetResLoad(skill.IconPathReference, o => { loadSprSkill = o; });
                                        if (version != _diceCheckVersion) return;
                                        Image_RightSkill.sprite = loadSprSkill;
                                    }

                                    break;
                                }
                                case EDiceValueType.Custom:
                                {
                                    await SkillData.GetIcon(o => { if (version == _diceCheckVersion) Image_RightSkill.sprite = o; });
                                    if (version != _diceCheckVersion) return;
                                    break;
                                }
                            }
                        }
                        // This is set even when neither side has dice data.
                        addData.IsSkillCompareCheck = true;
                    }
                }
                // The second stage begins here. Weapon-based checks win over SelfDiceData, and the
                // weapon is reloaded again so the rate uses the current hand weapon.
                if (config.UseWeaponAttackEffectType && config.IgnoreSelfDice != true)
                {
                    //捕获一次和选武器时挂武器特效的流程统一, 保持操作一致性
                    SkillData.UninstallWeapon();
                    SkillData.ReloadWeapon(BattleHelper.BattleHeroInfo);
                    if (SkillData.MasterHandWeapon != null)
                    {
                        var weapon = SkillData.MasterHandWeapon;
                        if (weapon.Config != null && weapon.Config.Weapon != null && weapon.Config.Weapon.CheckSkill != EExploreSkill.None)
                        {
                            // A weapon check is always treated as a Skill check, with its
                            // EExploreSkill as an int for checkId.
                            needDice = true;

                            valueType = EDiceValueType.Skill;
                            checkId = (int)weapon.Config.Weapon.CheckSkill;
                            if (weapon.Config.Weapon.UniteCheckSkill != EExploreSkill.None)
                            {
                                addData.UniteSkill = weapon.Config.Weapon.UniteCheckSkill;
                            }
                            else
                            {
                                addData.IsSkillCheck = true;
                            }
                        }
                    }
                    
                }
                else if (config.DiceConfig != null && config.DiceConfig.SelfDiceData != null)
                {
                    // Self dice data alone is enough to request a rate, whatever DiceType is.
                    needDice = true;
                    
                    addData.CheckRatio = config.DiceConfig.SelfDiceData.CheckValueRatio;
                    
                    // An override applies only when it is enabled and positive. Example:
                    // IsOverrideCheck true with OverrideCheckValue 0 leaves
                    // addData.OverrideCheckValue at its default.
                    if (config.DiceConfig.SelfDiceData.IsOverrideCheck && config.DiceConfig.SelfDiceData.OverrideCheckValue > 0)
                    {
                        addData.OverrideCheckValue = config.DiceConfig.SelfDiceData.OverrideCheckValue;
                    }
                            
                    // The check type picks which enum supplies checkId: Attr, ExtraAttr, or Skill
                    // for both Skill and Unite. Custom leaves checkId at 0 and passes
                    // config.SkillValue as CustomCheckValue.
                    valueType = config.DiceConfig.SelfDiceData.CheckType;
                    switch (config.DiceConfig.SelfDiceData.CheckType)
                    {
                        case EDiceValueType.Attr:
                        {
                            checkId = (int)config.DiceConfig.SelfDiceData.Attr;
                            break;
                        }
                        case EDiceValueType.ExtraAttr:
                        {
                            checkId = (int)config.DiceConfig.SelfDiceData.ExtraAttr;
                            break;
                        }

                        case EDiceValueType.Skill:
                        case EDiceValueType.Unite:
                        {
                            checkId = (int)config.DiceConfig.SelfDiceData.Skill;
                            addData.IsSkillCheck = true;
                            if (config.DiceConfig.SelfDiceData.CheckType == EDiceValueType.Unite)
                            {
                                addData.UniteSkill = config.DiceConfig.SelfDiceData.UniteSkill;
                            }
                            else
                            {
                                addData.IsSkillCheck = true;
                            }
                            break;
                        }
                        case EDiceValueType.Custom:
                        {
                            addData.CustomCheckValue = config.SkillValue;
                            break;
                        }
                    }

                    // Compare skills mark addData here as well, because this stage can run without
                    // the display stage having reached the CompareDice block.
                    if (config.DiceType == EDiceType.CompareDice)
                    {
                        addData.IsSkillCompareCheck = true;
                    }
                }
            }
            else if (SkillData.Config != null && SkillData.Config.UseCustomSkillElementIcon)
            {
                // Non-dice skills can still show a custom icon. needDice stays false, so no rate
                // text appears for them.
                Image_CheckSkill.gameObject.SetActive(true);
                Image_Space.gameObject.SetActive(true);
                if (SkillData.Config.CustomSkillElementIconReference != null)
                {
                    await ResourceLibraryHelper.GetResLoad(SkillData.Config.CustomSkillElementIconReference, o => { if (version == _diceCheckVersion) Image_CheckSkillIcon.sprite = o; });
                    if (version != _diceCheckVersion) return;
                }
            }
        }

        // The luck icon is hidden first, and it is turned back on only when a rate below 1 is
        // shown with luck attack active.
        Image_LuckAtk.gameObject.SetActive(false);
        if (needDice)
        {
            var useLuckAtk = BattleHelper.BattleHeroInfo.UseLuckAtk;
            // A negative result means there is no rate to show. The check further down hides the
            // text in that case.
            var successRate = BattleHelper.CalculateSuccessRate(BattleHelper.BattleHeroInfo, valueType, checkId, addData);
            if (useLuckAtk)
            {
                // With luck attack, a first call with the extra true argument gives a result that
                // GetLuckAtkResultType turns into a luck type. The rate is then computed again
                // with that type stored in addData, and this second value is what is displayed.
                var successResult = BattleHelper.CalculateSuccessRate(BattleHelper.BattleHeroInfo, valueType, checkId, addData, true);
                var luckAtkResultType = BattleHelper.GetLuckAtkResultType(successResult);
                addData.LuckAtkType = luckAtkResultType;
                successRate = BattleHelper.CalculateSuccessRate(BattleHelper.BattleHeroInfo, valueType, checkId, addData);
            }
            if (successRate >= 0)
            {
                Text_SuccessRate.gameObject.SetActive(true);
                // The rate text takes the spacer's place, so the spacer is hidden once a rate is
                // shown.
                Image_Space.gameObject.SetActive(false);
                SetDiceSuccesRate(successRate);

                // A rate of 1 or more hides the luck icon even when luck attack is in use.
                if (successRate < 1f)
                {
                    if (useLuckAtk)
                    {
                        Image_LuckAtk.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The percentage is stored before the colour is updated, because _UpdateSuccessRateTextColor
    /// reads the stored value.
    /// </summary>
    public void SetDiceSuccesRate(float successRate)
    {
        Text_SuccessRate.gameObject.SetActive(true);
        // P0 formats a fraction as a whole percent in the current culture. Example: 0.456 becomes
        // roughly "[46 %]", and the exact spacing and symbol depend on the culture.
        Text_SuccessRate.text = "[" + string.Format("{0:P0}", successRate) + "]";
        _successRate = successRate;
        _UpdateSuccessRateTextColor();
    }

    public void SetSkillConditionShow(SkillInfoElementData data)
    {
        // The container starts hidden and is shown only when at least one condition exists. A null
        // or empty table leaves it hidden.
        Trans_SkillCondition.gameObject.SetActive(false);
        if (data == null)
        {
            return;
        }

        if (data.ConditionTable == null || data.ConditionTable.Count == 0)
        {
            return;
        }
        
        Trans_SkillCondition.gameObject.SetActive(true);
        foreach (var VARIABLE in data.ConditionTable)
        {
            // Each row comes from the pool with a null argument and is tracked in
            // _conditionElement, so ClearConditionElement can give it back.
            var ele = Pool_ConditionElement.Alloc<UIBattleSkillConditionElement>(null);
            ele.SetElement(VARIABLE.Key, VARIABLE.Value);
            _conditionElement.Add(ele);
        }
    }

    /// <summary>
    /// The mask image and the click guard share one flag, so a masked row looks disabled and also
    /// ignores clicks.
    /// </summary>
    public void SetMasked(bool mask)
    {
        Masked = mask;
        Image_Mask.gameObject.SetActive(mask);
    }

    /// <summary>
    /// Each row is reset before it goes back to the pool, so a reused row does not carry old
    /// condition text.
    /// </summary>
    public void ClearConditionElement()
    {
        if (_conditionElement != null)
        {
            _conditionElement.ForEach(o =>
            {
                o.Reset();
                Pool_ConditionElement.Recycle(o.transform);
            });
            _conditionElement.Clear();
        }
    }

    public void SetAnimatorEnable(bool enable)
    {
        Anim_Root.enabled = enable;
    }
    /// <summary>
    /// The animator is enabled for about 0.34 seconds and then disabled, so the open animation
    /// plays once per fill and does not keep running.
    /// </summary>
    public async Task AnimatorProcess()
    {
        SetAnimatorEnable(true);
        await new WaitForSeconds(0.34f);
        SetAnimatorEnable(false);
    }

    /// <summary>
    /// Values outside 0 to 1 match no band and leave the current colour unchanged. Example: 0.3 is
    /// low, 0.31 is mid, 0.61 is high, and 1.2 keeps the previous colour.
    /// </summary>
    private void _UpdateSuccessRateTextColor()
    {
        if (_successRate >= 0 && _successRate <= 0.3)
        {
            Text_SuccessRate.color = _successRateLowColor;
        }
        else if (_successRate > 0.3 && _successRate <= 0.6)
        {
            Text_SuccessRate.color = _successRateMidColor;
        }
        else if (_successRate > 0.6 && _successRate <= 1)
        {
            Text_SuccessRate.color = _successRateHighColor;
        }
    }
    
    
    /// <summary>
    /// Returns the row to an empty state so it can be reused from a pool. Listeners on Button_Click
    /// are not removed here, because SetSkillElement replaces them.
    /// </summary>
    public void Reset()
    {
        SetAnimatorEnable(true);
        ActionType = EBattleActionType.None;
        SkillData = null;
        // SetSelectState runs before _successRate is set to 0, so the deselect colour here is
        // based on the previous rate.
        SetSelectState(false);
        SetPointerEvent(null, null);
        SetSelectEvent(null, null);
        SetMasked(false);
        ActiveMachiningSkillShow(false);
        // The machining select background is hidden on its own, because SetSelectState toggles it
        // only when _isMachiningSkill is true.
        Image_MachiningSkillSelectBG.gameObject.SetActive(false);
        Image_Space.gameObject.SetActive(false);
        Image_MultiTarget.gameObject.SetActive(false);
        Image_CheckSkill.gameObject.SetActive(false);
        ImageSwitch_CompareSkill.gameObject.SetActive(false);
        Trans_SkillCondition.gameObject.SetActive(false);
        Image_NewTip.gameObject.SetActive(false);
        _isNewSkill = false;
        _successRate = 0;
        _scroll = null;
        _isMachiningSkill = false;
        // Increasing the version cancels any SetDiceCheckShow call still waiting on a load.
        _diceCheckVersion++;
        // A null FilterRole stays null. SetSkillElement assigns a new list right after its Reset
        // in any case.
        if (FilterRole != null)
        {
            FilterRole = new List<BattleRole>();
        }
        // Pooled condition rows are given back last, after every visible flag has been reset.
        ClearConditionElement();
    }
    
    /// <summary>
    /// The external callback runs before the highlight is applied. The "new" record is consumed on
    /// the first hover only.
    /// </summary>
    public void OnPointerEnter(BaseEventData data)
    {
        _pointerEnterCallback?.Invoke(this);
        SetSelectState(true);
        if (_isNewSkill)
        {
            // The Id moves from NewSkillRecords to CheckedNewSkillRecords without adding a
            // duplicate. If another row already removed it, only the local flag and the tip are
            // cleared.
            if (BattleHelper.FightContent.NewSkillRecords.Contains(SkillData.Id))
            {
                BattleHelper.FightContent.NewSkillRecords.Remove(SkillData.Id);
                if (!BattleHelper.FightContent.CheckedNewSkillRecords.Contains(SkillData.Id))
                {
                    BattleHelper.FightContent.CheckedNewSkillRecords.Add(SkillData.Id);
                }
            }
            _isNewSkill = false;
            Image_NewTip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike enter, exit leaves the highlight alone. Turning it off is up to the callback owner.
    /// </summary>
    public void OnPointerExit(BaseEventData data)
    {
        _pointerExitCallback?.Invoke(this);
    }
    
    /// <summary>
    /// Drag events on the row are passed to the ScrollRect so the list can still be dragged while
    /// the pointer is over a button. The as cast yields null if the event is not pointer data.
    /// </summary>
    public void OnBeginDrag(BaseEventData data)
    {
        if (_scroll != null)
        {
            _scroll.OnBeginDrag(data as PointerEventData);
        }
    }

    public void OnDrag(BaseEventData data)
    {
        if (_scroll != null)
        {
            _scroll.OnDrag(data as PointerEventData);
        }
    }

    public void OnEndDrag(BaseEventData data)
    {
        if (_scroll != null)
        {
            _scroll.OnEndDrag(data as PointerEventData);
        }
    }

    public void OnScroll(BaseEventData data)
    {
        if (_scroll != null)
        {
            _scroll.OnScroll(data as PointerEventData);
        }
    }

    /// <summary>
    /// Focus from keyboard or gamepad behaves like a hover, including clearing the "new" tip, and
    /// only then runs the select callback.
    /// </summary>
    public void OnSelect(BaseEventData data)
    {
        OnPointerEnter(null);
        _selectCallback?.Invoke(this);
    }

    /// <summary>
    /// This calls OnPointerExit with null, which runs the exit callback, and then the deselect
    /// callback.
    /// </summary>
    public void OnDeselect(BaseEventData data)
    {
        OnPointerExit(null);
        _deselectCallback?.Invoke(this);
    }
    /// <summary>
    /// Find returns null for a path that does not exist, and calling GetComponent on it then
    /// throws. Renaming or moving any of these children breaks the row at load.
    /// </summary>
    public void Awake()
    {
        this.Pool_ConditionElement = gameObject.transform.Find("Pool_ConditionElement").GetComponent<FastPrefabPool>();
        this.Anim_Root = gameObject.transform.Find("Anim_Root").GetComponent<Animator>();
        this.ImageSwitch_Bg = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg").GetComponent<UIImageSwitch>();
        this.ImageSwitch_MachiningSkillLeft = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/ImageSwitch_MachiningSkillLeft").GetComponent<UIImageSwitch>();
        this.ImageSwitch_MachiningSkillRight = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/ImageSwitch_MachiningSkillRight").GetComponent<UIImageSwitch>();
        this.Image_MachiningSkillSelectBG = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_MachiningSkillSelectBG").GetComponent<Image>();
        this.Text_SkillName = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Text_SkillName").GetComponent<Text>();
        this.Text_SuccessRate = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Text_SuccessRate").GetComponent<Text>();
        this.Image_LuckAtk = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_LuckAtk").GetComponent<Image>();
        this.Image_Space = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_Space").GetComponent<Image>();
        this.Image_CheckSkill = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_CheckSkill").GetComponent<Image>();
        this.Image_CheckSkillIcon = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_CheckSkill/Image_CheckSkillIcon").GetComponent<Image>();
        this.ImageSwitch_CompareSkill = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/ImageSwitch_CompareSkill").GetComponent<UIImageSwitch>();
        this.Image_LeftSkill = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/ImageSwitch_CompareSkill/Image_LeftSkill").GetComponent<Image>();
        this.Image_RightSkill = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/ImageSwitch_CompareSkill/Image_RightSkill").GetComponent<Image>();
        this.Button_Click = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Button_Click").GetComponent<Button>();
        this.Image_Mask = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_Mask").GetComponent<Image>();
        this.Image_MultiTarget = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_MultiTarget").GetComponent<Image>();
        this.Image_NewTip = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Image_NewTip").GetComponent<Image>();
        this.Image_ChooseFrame = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/ChooseFrameAnim/Image_ChooseFrame").GetComponent<Image>();
        this.Image_Arrow = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/ChooseFrameAnim/Image_Arrow").GetComponent<Image>();
        this.Trans_SkillCondition = gameObject.transform.Find("Anim_Root/ImageSwitch_Bg/Trans_SkillCondition").GetComponent<Transform>();
    }
}
