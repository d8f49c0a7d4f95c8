/*
 * Drives one slot of a career selection panel, showing what slot 1, 2 or 3 of a career unlocks: a
 * career item, a special battle or explore skill, or a focus skill. SetElement resets the slot
 * with Clear and wires the button. It then decides from the unlock progress whether the slot is
 * locked, and either shows the unlock condition or dispatches on the unlock type to one of the
 * Show methods. Those methods fill the UI and cache ids and dice-check results in private fields,
 * which OnButtonSelected reads later to open the matching tip on the shared info panel. Awake
 * binds every UI reference by child path, and those references are used by all other methods.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MOD;
using Game.SkillData;
using UnityWeld.Binding;
using GamePlayEvent;
using Newtonsoft.Json.Linq;
using Game;

/// <summary>
/// One slot view; SetElement configures it, and the shared info panel coordinates slots through its
/// click and select handlers.
/// </summary>
public class UICareerSelectElement : MonoBehaviour
{
    /// <summary>
    /// Slot position that selects which per-slot fields (1, 2 or 3) are read from CareerData and
    /// UnlockData; any other value matches no case, so nothing is looked up.
    /// </summary>
    public int Index;
    /// <summary>
    /// Character whose state feeds the target-selection checks, the weapon reload and the
    /// dice-check values; ShowFocusSkillInfo reads Role.Data directly.
    /// </summary>
    public BattleRole Role;
    
    /// <summary>
    /// Unlock progress and type for this slot; when null, SetElement shows no section and a click
    /// does nothing.
    /// </summary>
    public CareerUnlockData UnlockData;
    public CareerData CareerData;
    /// <summary>
    /// Set in SetElement from the progress counters; while true, OnClickSelectButton returns at
    /// once.
    /// </summary>
    public bool IsLocked;
    
    /// <summary>
    /// Ids cached by the Show methods so OnButtonSelected can open the right tip; Clear resets each
    /// to 0, and 0 means none.
    /// </summary>
    private int _careerItemId;
    
    private int _battleSkillId;
    private int _exploreSkillId;
    private bool _selectBattleSkillNeedDice;
    /// <summary>
    /// Results of the dice check computed in _SetBattleSkillShow and passed unchanged to the battle
    /// skill tip. The success rate is 1 when the skill needs no dice and 0 after Clear.
    /// </summary>
    private LocalizationKeyData _selectBattleSkillCheckNameKey;
    private int _selectBattleSkillCheckValue;
    private float _selectBattleSkillSuccessRate;
    
    /// <summary>
    /// Marks the slot picked by a click; the panel clears it on every slot before a new pick is
    /// marked.
    /// </summary>
    public Image Image_ChooseFrame;
    
    public Transform Trans_CareerItem;
    public Image Image_ItemIcon;
    public Text Text_ItemName;

    public Transform Trans_SpecialSkill;
    public Image Image_MultiTarget;
    public Text Text_SpecialSkillName;
    public Transform Trans_SpecialSkillCheckSkill;
    public Image Image_SpecialSkillCheckSkillIcon;
    public Transform Trans_SpecialSkillCompareSkill;
    public Image Image_SpecialSkillLeftSkill;
    public Image Image_SpecialSkillRightSkill;
    public Text Text_SpecialSkillType;
    
    public Transform Trans_FocusSkill;
    public Text Text_FocusSkillCheck;
    public Text Text_FocusSkillEffect;
    public Text Text_FocusSkillTip;
    
    public Transform Trans_LockedRoot;
    public Text Text_UnlockTip;
    public Text Text_UnlockCount;

    /// <summary>
    /// The select frame marks the slot whose tip is open, separate from the choose frame.
    /// </summary>
    public Button Button_Select;
    public Image Image_SelectFrame;

    public void SetElement(int index, BattleRole role, CareerData careerData, CareerUnlockData unlockData)
    {
        // Clear hides every section and zeroes the cache, so a reused slot does not keep the
        // previous career's sections or cached ids.
        Clear();
        Index = index;
        Role = role;
        CareerData = careerData;
        UnlockData = unlockData;
        
        // Removing old listeners first keeps one handler on the button when the slot is set again.
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() =>
        {
            // The click sound plays even for a locked slot, because the lock is only checked
            // inside OnClickSelectButton.
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnClickSelectButton();
        });
        
        // With null unlock data the slot stays as Clear left it: not locked and with no section
        // shown.
        if (unlockData != null)
        {
            // Slot 1 is never locked. Slots 2 and 3 are locked only when both counters are
            // positive and current is below target. For example, current 3 with target 5 locks the
            // slot and later shows 3/5. Current 5 with target 5, or current 0, leaves it unlocked.
            bool isUnlocked = true;
            if (index == 2)
            {
                if(unlockData.Pos2CurrentValue > 0 && unlockData.Pos2TargetValue > 0 && unlockData.Pos2CurrentValue < unlockData.Pos2TargetValue)
                {
                    isUnlocked = false;
                }
            }
            if (index == 3)
            {
                if (unlockData.Pos3CurrentValue > 0 && unlockData.Pos3TargetValue > 0 && unlockData.Pos3CurrentValue < unlockData.Pos3TargetValue)
                {
                    isUnlocked = false;
                }
            }

            IsLocked = !isUnlocked;
            // A locked slot shows only the unlock condition, not the content it would unlock.
            if (!isUnlocked)
            {
                Trans_LockedRoot.gameObject.SetActive(true);
                _ShowUnlockConditionDes();
            }
            else
            {
                // The Show methods are not awaited; ShowCareerItemInfo and ShowSpecialSkillInfo
                // are async void, so SetElement returns before icons load and before dice results
                // are cached. Type None or any unlisted type shows no section.
                switch (unlockData.UnlockType)
                {
                    case ECareerUnlockType.CareerItem:
                        ShowCareerItemInfo();
                        break;
                    case ECareerUnlockType.BattleSkill:
                        ShowSpecialSkillInfo();
                        break;
                    case ECareerUnlockType.FocusSkill1:
                    case ECareerUnlockType.FocusSkill2:
                        ShowFocusSkillInfo();
                        break;
                }
            }
        }
    }
    
    /// <summary>
    /// Picks UnlockItem1 to 3 by Index, looks up the item config and sets name and icon. The
    /// section is made visible even when the id is 0 or no config exists, and in that case its text
    /// and icon are left as they were.
    /// </summary>
    public async void ShowCareerItemInfo()
    {
        Trans_CareerItem.gameObject.SetActive(true);
        if (CareerData != null)
        {
            int itemId = 0;
            switch (Index)
            {
                case 1:
                    itemId = CareerData.UnlockItem1;
                    break;
                case 2:
                    itemId = CareerData.UnlockItem2;
                    break;
                case 3:
                    itemId = CareerData.UnlockItem3;
                    break;
            }

            if (itemId > 0)
            {
                _careerItemId = itemId;
                ItemData itemData = Singleton<ResManager>.Instance.ItemFactory.GetConfig(itemId);
                if (itemData != null)
                {
                    GameHelper.SetLocalization(Text_ItemName, itemData.ItemName);
                    // The load callback stores the sprite, and it is assigned after the await;
                    // with a null icon reference the image sprite is set to null.
                    Sprite sprite = null;
                    if (itemData.IconPathReference != null)
                    {
                        await ResourceLibraryHelper.GetResLoad(itemData.IconPathReference, (loadSpr) =>
                        {
                            sprite = loadSpr;
                        });
                    }
                    Image_ItemIcon.sprite = sprite;
                }
            }
        }
    }

    /// <summary>
    /// Takes UnlockSpecialSkillData1 to 3 by Index and branches on whether it is an explore skill
    /// or a battle skill. Only the battle branch computes the dice check that is cached for the
    /// tip.
    /// </summary>
    public async void ShowSpecialSkillInfo()
    {
        Trans_SpecialSkill.gameObject.SetActive(true);
        if (CareerData != null)
        {
            SpecialSkillUnlockData skillData = null;
            switch (Index)
            {
                case 1:
                    skillData = CareerData.UnlockSpecialSkillData1;
                    break;
                case 2:
                    skillData = CareerData.UnlockSpecialSkillData2;
                    break;
                case 3:
                    skillData = CareerData.UnlockSpecialSkillData3;
                    break;
            }

            if (skillData != null)
            {
                // The optional markers start hidden; _SetBattleSkillShow turns on only those that
                // the skill's targeting and dice setup call for.
                Image_MultiTarget.gameObject.SetActive(false);
                Trans_SpecialSkillCheckSkill.gameObject.SetActive(false);
                Trans_SpecialSkillCompareSkill.gameObject.SetActive(false);
                
                if (!skillData.IsExploreSkill)
                {
                    // The id is cached before the table lookup, so it is set even when no row
                    // matches.
                    _battleSkillId = skillData.BattleSkillId;
                    BattleSkillTableData battleSkillData = Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o => o.Id == skillData.BattleSkillId);
                    if (battleSkillData != null)
                    {
                        // Awaited, so the type label is set only after the name, markers, icons
                        // and dice results are done.
                        await _SetBattleSkillShow(battleSkillData);

                        GameHelper.SetLocalization(Text_SpecialSkillType,
                            BattleHelper.GetLocalizationKey(battleSkillData.ActionType));
                    }
                }
                else
                {
                    // Explore skills show only the name and a fixed type key; no icons or dice
                    // values are computed, and since the battle id stays 0 the explore tip is used
                    // on select.
                    _exploreSkillId = skillData.ExploreSkillId;
                    ExploreInitiativeSkillData exploreSkillData = Singleton<ResManager>.Instance.ExploreInitiativeSkillFactory.GetConfig(skillData.ExploreSkillId);
                    if (exploreSkillData != null)
                    {
                        GameHelper.SetLocalization(Text_SpecialSkillName, exploreSkillData.Name);
                        GameHelper.SetLocalization(Text_SpecialSkillType, "主动行动");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the battle skill section in three passes. It picks the target type to decide the
    /// multi-target marker, then loads the check icons the dice setup calls for. Finally it works
    /// out the check name, final check value and success rate and stores them for the tip.
    /// </summary>
    private async Task _SetBattleSkillShow(BattleSkillTableData data)
    {
        if (data == null)
        {
            return;
        }
        
        GameHelper.SetLocalization(Text_SpecialSkillName, data.GetNameKeyData(Role));
    
        // Takes the first entry that has no checks or whose checks all pass for Role; with a null
        // Role, entries that have checks are skipped. If none matches, the type stays None and no
        // marker shows.
        ETargetSelect targetType = ETargetSelect.None;
        if (data.TargetSelectDatas != null && data.TargetSelectDatas.Count > 0)
        {
            for (int i = 0; i < data.TargetSelectDatas.Count; i++)
            {
                TargetSelectData targetSelectData = data.TargetSelectDatas[i];
                if (targetSelectData.Checks == null || targetSelectData.Checks.Count == 0)
                {
                    targetType = targetSelectData.TargetType;
                    break;
                }

                if (Role != null)
                {
                    bool isReach = true;
                    for (int j = 0; j < targetSelectData.Checks.Count; j++)
                    {
                        if (!targetSelectData.Checks[j].IsReach(Role))
                        {
                            isReach = false;
                            break;
                        }
                    }

                    if (isReach)
                    {
                        targetType = targetSelectData.TargetType;
                        break;
                    }
                }
            }
        }
        // Only the three all-target types show the multi-target marker.
        switch (targetType)
        {
            case ETargetSelect.Self_All:
            case ETargetSelect.Enemy_All:
            case ETargetSelect.All:
                Image_MultiTarget.gameObject.SetActive(true);
                break;
        }

        bool needDice = false;
        EDiceValueType valueType = EDiceValueType.None;
        int checkId = 0;
        // A runtime skill object built from the table row. It supplies the weapon for weapon-based
        // checks and the custom icon, and it is carried in addData into the value calculation.
        BattleSkillData battleSkillData = new(){};
        battleSkillData.Install(data);
        
        // addData gathers the skill-check, unite-skill, compare-check, ratio and override values
        // that BattleHelper uses for the check value and success rate.
        CheckDetailAdditionalData addData = new CheckDetailAdditionalData();
        addData.BattleSkillData = battleSkillData;
        // Icon pass for dice skills. Branch order matters: a custom element icon wins over the
        // weapon's check skill, which wins over the dice config.
        if (data.NeedDice)
        {
            if (data.UseCustomSkillElementIcon && data.CustomSkillElementIconReference != null)
            {
                Trans_SpecialSkillCheckSkill.gameObject.SetActive(true);
                await ResourceLibraryHelper.GetResLoad(data.CustomSkillElementIconReference, (o) => 
                {
                    Image_SpecialSkillCheckSkillIcon.sprite = o; });
            }
            else if (data.UseWeaponAttackEffectType && !data.IgnoreSelfDice)
            {
                // The weapon is unloaded and rebuilt from Role before MasterHandWeapon is read.
                battleSkillData.UninstallWeapon();
                battleSkillData.ReloadWeapon(Role);
        
                if (battleSkillData.MasterHandWeapon != null)
                {
                    MOD_Dynamic_Item weapon = battleSkillData.MasterHandWeapon;
                    // A missing config or a check skill of None sets no icon and no flag here.
                    if (weapon.Config != null && weapon.Config.Weapon.CheckSkill != GamePlayEvent.EExploreSkill.None)
                    {
                        EExploreSkill checkSkill = weapon.Config.Weapon.CheckSkill;
                        
                        Trans_SpecialSkillCheckSkill.gameObject.SetActive(true);

                        var skillIcon = BattleHelper.GetIcon(checkSkill);
                        Sprite loadSpr = null;
                        await ResourceLibraryHelper.GetResLoad(skillIcon.IconPathReference, (o) =>
                        {
                            loadSpr = o;
                        });
                        
                        Image_SpecialSkillCheckSkillIcon.sprite = loadSpr;

                        // A weapon with a unite check skill records that skill; otherwise it
                        // counts as a plain skill check.
                        if (weapon.Config.Weapon.UniteCheckSkill != GamePlayEvent.EExploreSkill.None)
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
            else if (!data.UseWeaponAttackEffectType && data.DiceConfig != null)
            {
                // Normal dice show one check icon chosen by the self check type. Compare dice show
                // a left icon for the self side and a right icon for the target side. Other dice
                // types show no icon.
                if (data.DiceType == EDiceType.Normal && data.DiceConfig.SelfDiceData != null)
                {
                    Trans_SpecialSkillCheckSkill.gameObject.SetActive(true);

                    switch (data.DiceConfig.SelfDiceData.CheckType)
                    {
                        // Each case resolves the icon for that kind of check and assigns it after
                        // the load completes; in the Custom case the skill object supplies its own
                        // icon.
                        case EDiceValueType.Attr:
                            var attributeIcon = BattleHelper.GetAttrIcon(data.DiceConfig.SelfDiceData.Attr);
                            Sprite loadSpr = null;
                            await ResourceLibraryHelper.GetResLoad(attributeIcon.IconPathReference, (o) =>
                            {
                                loadSpr = o;
                            });
                            Image_SpecialSkillCheckSkillIcon.sprite = loadSpr;
                            break;
                        case EDiceValueType.ExtraAttr:
                            var extraAttrIcon = BattleHelper.GetExtraAttrIcon(data.DiceConfig.SelfDiceData.ExtraAttr);
                            Sprite loadExtraSpr = null;
                            await ResourceLibraryHelper.GetResLoad(extraAttrIcon.IconPathReference, (o) =>
                            {
                                loadExtraSpr = o;
                            });
                            Image_SpecialSkillCheckSkillIcon.sprite = loadExtraSpr;
                            break;
                        case EDiceValueType.Skill:
                        case EDiceValueType.Unite:
                            var skillIcon = BattleHelper.GetIcon(data.DiceConfig.SelfDiceData.Skill);
                            Sprite loadSprSkill = null;
                            await ResourceLibraryHelper.GetResLoad(skillIcon.IconPathReference, (o) =>
                            {
                                loadSprSkill = o;
                            });
                            Image_SpecialSkillCheckSkillIcon.sprite = loadSprSkill;

                            if (data.DiceConfig.SelfDiceData.CheckType == EDiceValueType.Unite)
                            {
                                addData.UniteSkill = data.DiceConfig.SelfDiceData.UniteSkill;
                            }
                            else
                            {
                                addData.IsSkillCheck = true;
                            }
                            break;
                        case EDiceValueType.Custom:
                            await battleSkillData.GetIcon((o) =>
                            {
                                Image_SpecialSkillCheckSkillIcon.sprite = o;
                            });
                            break;
                    }
                }else if (data.DiceType == EDiceType.CompareDice)
                {
                    // Both sides are filled independently; a null side leaves its icon unchanged,
                    // while the compare flag is still set below.
                    Trans_SpecialSkillCompareSkill.gameObject.SetActive(true);
                    
                    if (data.DiceConfig.SelfDiceData != null)
                    {
                        switch (data.DiceConfig.SelfDiceData.CheckType)
                        {
                            case EDiceValueType.Attr:
                                var attributeIcon = BattleHelper.GetAttrIcon(data.DiceConfig.SelfDiceData.Attr);
                                Sprite loadSpr = null;
                                await ResourceLibraryHelper.GetResLoad(attributeIcon.IconPathReference, (o) =>
                                {
                                    loadSpr = o;
                                });
                                Image_SpecialSkillLeftSkill.sprite = loadSpr;
                                break;
                            case EDiceValueType.ExtraAttr:
                                var extraAttrIcon = BattleHelper.GetExtraAttrIcon(data.DiceConfig.SelfDiceData.ExtraAttr);
                                Sprite loadExtraSpr = null;
                                await ResourceLibraryHelper.GetResLoad(extraAttrIcon.IconPathReference, (o) =>
                                {
                                    loadExtraSpr = o;
                                });
                                Image_SpecialSkillLeftSkill.sprite = loadExtraSpr;
                                break;
                            case EDiceValueType.Skill:
                            case EDiceValueType.Unite:
                                var skillIcon = BattleHelper.GetIcon(data.DiceConfig.SelfDiceData.Skill);
                                Sprite loadSprSkill = null;
                                await ResourceLibraryHelper.GetResLoad(skillIcon.IconPathReference, (o) =>
                                {
                                    loadSprSkill = o;
                                });
                                Image_SpecialSkillLeftSkill.sprite = loadSprSkill;

                                if (data.DiceConfig.SelfDiceData.CheckType == EDiceValueType.Unite)
                                {
                                    addData.UniteSkill = data.DiceConfig.SelfDiceData.UniteSkill;
                                }
                                else
                                {
                                    addData.IsSkillCheck = true;
                                }
                                break;
                            case EDiceValueType.Custom:
                                await battleSkillData.GetIcon((o) =>
                                {
                                    Image_SpecialSkillLeftSkill.sprite = o;
                                });
                                break;
                        }
                    }
                    
                    // The target side only sets its icon and adds no flags to addData.
                    if (data.DiceConfig.TargetDiceData != null)
                    {
                        switch (data.DiceConfig.TargetDiceData.CheckType)
                        {
                            case EDiceValueType.Attr:
                                var attributeIcon = BattleHelper.GetAttrIcon(data.DiceConfig.TargetDiceData.Attr);
                                Sprite loadSpr = null;
                                await ResourceLibraryHelper.GetResLoad(attributeIcon.IconPathReference, (o) =>
                                {
 
                                    loadSpr = o;
                                });
                                Image_SpecialSkillRightSkill.sprite = loadSpr;
                                break;
                            case EDiceValueType.ExtraAttr:
                                var extraAttrIcon = BattleHelper.GetExtraAttrIcon(data.DiceConfig.TargetDiceData.ExtraAttr);
                                Sprite loadExtraSpr = null;
                                await ResourceLibraryHelper.GetResLoad(extraAttrIcon.IconPathReference, (o) =>
                                {
                                 
                                    loadExtraSpr = o;
                                });
                                Image_SpecialSkillRightSkill.sprite = loadExtraSpr;
                                break;
                            case EDiceValueType.Skill:
                            case EDiceValueType.Unite:
                                var skillIcon = BattleHelper.GetIcon(data.DiceConfig.TargetDiceData.Skill);
                                Sprite loadSprSkill = null;
                                await ResourceLibraryHelper.GetResLoad(skillIcon.IconPathReference, (o) =>
                                {
                                 
                                    loadSprSkill = o;
                                });
                                Image_SpecialSkillRightSkill.sprite = loadSprSkill;
                                break;
                            case EDiceValueType.Custom:
                                await battleSkillData.GetIcon((o) =>
                                {
                                    Image_SpecialSkillRightSkill.sprite = o;
                                });
                                break;
                        }
                    }

                    // Set whenever the dice type is CompareDice, whichever sides had data.
                    addData.IsSkillCompareCheck = true;
                }
            }

            // Value pass, separate from the icon pass, and the only place needDice becomes true.
            // The weapon path uses the weapon's check skill. Otherwise the self dice data supplies
            // the check type, id, ratio and optional override. A skill whose custom icon won the
            // icon pass still reaches these branches.
            if (data.UseWeaponAttackEffectType && !data.IgnoreSelfDice)
            {
                battleSkillData.UninstallWeapon();
                battleSkillData.ReloadWeapon(Role);

                if (battleSkillData.MasterHandWeapon != null)
                {
                    MOD_Dynamic_Item weapon = battleSkillData.MasterHandWeapon;
                    if (weapon.Config != null && weapon.Config.Weapon.CheckSkill != GamePlayEvent.EExploreSkill.None)
                    {
                        needDice = true;
                        valueType = EDiceValueType.Skill;
                        // checkId holds the check skill's enum value cast to int; the switch
                        // further down casts it back to the enum that matches valueType.
                        checkId = (int)weapon.Config.Weapon.CheckSkill;
                        if (weapon.Config.Weapon.UniteCheckSkill != GamePlayEvent.EExploreSkill.None)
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
            else if (data.DiceConfig != null && data.DiceConfig.SelfDiceData != null)
            {
                needDice = true;
                addData.CheckRatio = data.DiceConfig.SelfDiceData.CheckValueRatio;
                // The override is passed on only when it is enabled and positive; a value of 0 or
                // less is ignored.
                if (data.DiceConfig.SelfDiceData.IsOverrideCheck && data.DiceConfig.SelfDiceData.OverrideCheckValue > 0)
                {
                    addData.OverrideCheckValue = data.DiceConfig.SelfDiceData.OverrideCheckValue;
                }
                valueType = data.DiceConfig.SelfDiceData.CheckType;
                switch (data.DiceConfig.SelfDiceData.CheckType)
                {
                    case EDiceValueType.Attr:
                        checkId = (int)data.DiceConfig.SelfDiceData.Attr;
                        break;
                    case EDiceValueType.ExtraAttr:
                        checkId = (int)data.DiceConfig.SelfDiceData.ExtraAttr;
                        break;
                    case EDiceValueType.Skill:
                    case EDiceValueType.Unite:
                        checkId = (int)data.DiceConfig.SelfDiceData.Skill;
                        addData.IsSkillCheck = true;
                        if (data.DiceConfig.SelfDiceData.CheckType == EDiceValueType.Unite)
                        {
                            addData.UniteSkill = data.DiceConfig.SelfDiceData.UniteSkill;
                        }
                        else
                        {
                            addData.IsSkillCheck = true;
                        }
                        break;
                    case EDiceValueType.Custom:
                        // Custom checks use the skill's own SkillValue as the check value, and
                        // checkId stays 0.
                        addData.CustomCheckValue = data.SkillValue;
                        break;
                }

                // Compare dice add the compare flag on top of the self-side data.
                if (data.DiceType == EDiceType.CompareDice)
                {
                    addData.IsSkillCompareCheck = true;
                }
            }
        }
        else if (data.UseCustomSkillElementIcon)
        {
            Trans_SpecialSkillCheckSkill.gameObject.SetActive(true);
            if (data.CustomSkillElementIconReference != null)
            {
                await ResourceLibraryHelper.GetResLoad(data.CustomSkillElementIconReference, (o) =>
                {
                    Image_SpecialSkillCheckSkillIcon.sprite = o;
                });
            }
        }
        
        // Stored only after every await above, so until this method finishes the tip sees the
        // defaults from Clear.
        _selectBattleSkillNeedDice = needDice;
        if (needDice)
        {
            // The check name key is chosen from valueType and checkId; Custom uses a fixed text
            // instead of a lookup, and any unlisted type leaves the key null.
            switch (valueType)
            {
                case EDiceValueType.Attr:
                    var attr = (EHeroAttribute)checkId;
                    _selectBattleSkillCheckNameKey = BattleHelper.GetLocalizationKeyData(attr);
                    break;
                case EDiceValueType.Skill:
                case EDiceValueType.Unite:
                    var skill = (EExploreSkill)checkId;
                    _selectBattleSkillCheckNameKey = BattleHelper.GetLocalizationKeyData(skill);
                    break;
                case EDiceValueType.ExtraAttr:
                    var extraAttr = (ERoleExtraAttribute)checkId;
                    _selectBattleSkillCheckNameKey = BattleHelper.GetLocalizationKeyData(extraAttr);
                    break;
                case EDiceValueType.Custom:
                    _selectBattleSkillCheckNameKey = new LocalizationGlobalKeyData()
                    {
                        InputText = "自定义",
                    };
                    break;
            }
            // Both values come from BattleHelper with the same role, check and addData, so the
            // value and rate shown in the tip belong together.
            _selectBattleSkillCheckValue = BattleHelper.GetFinalCheckValue(Role, valueType, checkId, addData);
            float successRate = BattleHelper.CalculateSuccessRate(Role, valueType, checkId, addData);
            _selectBattleSkillSuccessRate = successRate;
        }
        else
        {
            // A skill without a dice check is treated as certain success, rate 1.
            _selectBattleSkillSuccessRate = 1;
        }
    }

    /// <summary>
    /// FocusSkill1 takes the check from the career's slot field and the effect from the shared
    /// table entry for the focus skill. FocusSkill2 does the reverse, taking the effect from the
    /// career and the check from the shared table. UnlockData is read without a null check;
    /// SetElement only calls this when it is set.
    /// </summary>
    public void ShowFocusSkillInfo()
    {
        Trans_FocusSkill.gameObject.SetActive(true);
        if (CareerData != null)
        {
            EExploreSkill focusSkill = UnlockData.FocusSkill;
            FocusSkillCheckData checkData = null;
            FocusSkillEffectData effectData = null;
            if (UnlockData.UnlockType == ECareerUnlockType.FocusSkill1)
            {
                switch (Index)
                {
                    case 1:
                        checkData = CareerData.FocusSkillCheckData1;
                        break;
                    case 2:
                        checkData = CareerData.FocusSkillCheckData2;
                        break;
                    case 3:
                        checkData = CareerData.FocusSkillCheckData3;
                        break;
                }

                if (Singleton<ResManager>.Instance.CareerCommonData != null && Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas != null)
                {
                    // Find returns the first entry whose Skill matches; with no match the effect
                    // stays null and a placeholder text is shown.
                    CareerFocusSkillData commonData = Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas.Find(o => o.Skill == focusSkill);
                    if (commonData != null)
                    {
                        effectData = commonData.EffectData;
                    }
                }
            }else if (UnlockData.UnlockType == ECareerUnlockType.FocusSkill2)
            {
                switch (Index)
                {
                    case 1:
                        effectData = CareerData.FocusSkillEffectData1;
                        break;
                    case 2:
                        effectData = CareerData.FocusSkillEffectData2;
                        break;
                    case 3:
                        effectData = CareerData.FocusSkillEffectData3;
                        break;
                }

                if (Singleton<ResManager>.Instance.CareerCommonData != null && Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas != null)
                {
                    CareerFocusSkillData commonData = Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas.Find(o => o.Skill == focusSkill);
                    if (commonData != null)
                    {
                        checkData = commonData.CheckData;
                    }
                }
            }
            
            // The related-skill hint appears only when a focus skill is set, formatting a fixed
            // key with that skill's name.
            Text_FocusSkillTip.gameObject.SetActive(focusSkill != EExploreSkill.None);
            if (focusSkill != EExploreSkill.None)
            {
                GameHelper.SetLocalization(Text_FocusSkillTip, "关联技能提示", BattleHelper.GetLocalizationKeyData(focusSkill));
            }
            // Missing check or effect data shows a fixed placeholder key, so no earlier text is
            // left behind.
            if (checkData != null)
            {
                GameHelper.SetLocalization(Text_FocusSkillCheck, checkData.CheckData.Loc);
            }
            else
            {
                GameHelper.SetLocalization(Text_FocusSkillCheck, "专注技能未选择触发条件提示");
            }

            if (effectData != null)
            {
                // A role originally good at the focus skill sees the advanced effect text; other
                // roles see the normal text.
                if (Role.Data.IsOriginGoodAtSkill(focusSkill))
                {
                    GameHelper.SetLocalization(Text_FocusSkillEffect, effectData.AdvanceLoc);
                }
                else
                {
                    GameHelper.SetLocalization(Text_FocusSkillEffect, effectData.Loc);
                }
            }
            else
            {
                GameHelper.SetLocalization(Text_FocusSkillEffect, "专注技能未选择触发效果提示");
            }
        }
    }

    /// <summary>
    /// Fills the locked overlay with the condition text for slot 2 or 3 and the progress count.
    /// Slot 1, missing unlock data or missing common career data leave the overlay text untouched.
    /// </summary>
    private void _ShowUnlockConditionDes()
    {
        if (Index < 2 || UnlockData == null || Singleton<ResManager>.Instance.CareerCommonData == null)
        {
            return;
        }
        
        // The same lock test as SetElement is used, so for a locked slot the counts hold the real
        // progress, e.g. 2/4; otherwise they stay 0/0.
        int curCount = 0;
        int targetCount = 0;
        if (Index == 2)
        {
            if(UnlockData.Pos2CurrentValue > 0 && UnlockData.Pos2TargetValue > 0 && UnlockData.Pos2CurrentValue < UnlockData.Pos2TargetValue)
            {
                curCount = UnlockData.Pos2CurrentValue;
                targetCount = UnlockData.Pos2TargetValue;
            }
        }
        if (Index == 3)
        {
            if (UnlockData.Pos3CurrentValue > 0 && UnlockData.Pos3TargetValue > 0 && UnlockData.Pos3CurrentValue < UnlockData.Pos3TargetValue)
            {
                curCount = UnlockData.Pos3CurrentValue;
                targetCount = UnlockData.Pos3TargetValue;
            }
        }
    
        // Each pair of unlock type and slot has its own condition entry in the common career data;
        // type None leaves the key null, and then neither text is written.
        LocalizationKeyData key = null;
        switch (UnlockData.UnlockType)
        {
            case ECareerUnlockType.CareerItem:
                if (Index == 2)
                {
                    key = Singleton<ResManager>.Instance.CareerCommonData.CareerItem2UnlockCheckData.Loc;
                }
                else if (Index == 3)
                {
                    key = Singleton<ResManager>.Instance.CareerCommonData.CareerItem3UnlockCheckData.Loc;
                }
                break;
            case ECareerUnlockType.BattleSkill:
                if (Index == 2)
                {
                    key =  Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill2UnlockCheckData.Loc;
                }
                else if (Index == 3)
                {
                    key =Singleton<ResManager>.Instance.CareerCommonData.CareerBattleSkill3UnlockCheckData.Loc;
                }
                break;
            case ECareerUnlockType.FocusSkill1:
                if (Index == 2)
                {
                    key = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part2UnlockCheckData.Loc;
                }
                else if (Index == 3)
                {
                    key = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill1Part3UnlockCheckData.Loc;
                }
                break;
            case ECareerUnlockType.FocusSkill2:
                if (Index == 2)
                {
                    key = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part2UnlockCheckData.Loc;
                }
                else if (Index == 3)
                {
                    key = Singleton<ResManager>.Instance.CareerCommonData.FocusSkill2Part3UnlockCheckData.Loc;
                }
                break;
        }
        
        if (key != null)
        {
            GameHelper.SetLocalization(Text_UnlockTip, key);
            Text_UnlockCount.text = $"{curCount}/{targetCount}";
        }
    }

    
    /// <summary>
    /// Resets the cached state and hides all sections and both frames; SetElement relies on this to
    /// start from a blank slot. Text and sprites inside the sections are hidden, not reset.
    /// </summary>
    public void Clear()
    {
        IsLocked = false;
        Index = 0;
        Role = null;
        CareerData = null;
        UnlockData = null;
        _careerItemId = 0;
        _battleSkillId = 0;
        _exploreSkillId = 0;
        _selectBattleSkillNeedDice = false;
        _selectBattleSkillCheckNameKey = null;
        _selectBattleSkillCheckValue = 0;
        _selectBattleSkillSuccessRate = 0;
        ActiveChooseFrame(false);
        ActiveSelectFrame(false);
        
        Trans_CareerItem.gameObject.SetActive(false);
        Trans_SpecialSkill.gameObject.SetActive(false);
        Trans_FocusSkill.gameObject.SetActive(false);
        Trans_LockedRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shown on a click by OnClickSelectButton and hidden again by Clear.
    /// </summary>
    public void ActiveChooseFrame(bool active)
    {
        Image_ChooseFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Shown by OnButtonSelected and hidden by OnButtonDeselected and Clear.
    /// </summary>
    public void ActiveSelectFrame(bool active)
    {
        Image_SelectFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Closes any open popup, then opens this slot's tip on the shared panel. Career items always
    /// open the item tip, even with id 0. Battle skill slots prefer the battle tip with the cached
    /// dice results, fall back to the explore tip, and show nothing if both ids are 0. Focus skill
    /// types open no tip.
    /// </summary>
    public void OnButtonSelected()
    {
        _CloseAllTipInfo();
        ActiveSelectFrame(true);
        if (UnlockData != null)
        {
            switch (UnlockData.UnlockType)
            {
                case ECareerUnlockType.CareerItem:
                    PrefabSingleton<UICharacterCareerInfoPanel>.Instance.ShowItemInfoTip(_careerItemId);
                    break;
                case ECareerUnlockType.BattleSkill:
                    if(_battleSkillId > 0)
                    {
                        PrefabSingleton<UICharacterCareerInfoPanel>.Instance.ShowBattleSkillInfoTip(_selectBattleSkillNeedDice, _selectBattleSkillCheckNameKey, _selectBattleSkillCheckValue, _battleSkillId, _selectBattleSkillSuccessRate);
                    }
                    else if (_exploreSkillId > 0)
                    {
                        PrefabSingleton<UICharacterCareerInfoPanel>.Instance.ShowExploreSkillInfoTip(_exploreSkillId);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the select frame but not the choose frame, so the picked slot stays marked.
    /// </summary>
    public void OnButtonDeselected()
    {
        _CloseAllTipInfo();
        ActiveSelectFrame(false);
    }

    /// <summary>
    /// Closes every popup on the panel, not only this slot's tip.
    /// </summary>
    private void _CloseAllTipInfo()
    {
        PrefabSingleton<UICharacterCareerInfoPanel>.Instance.CloseAllPopup();
    }

    /// <summary>
    /// Ignores locked slots and slots without an unlock type. Otherwise the panel first clears the
    /// choose frame on all slots so only this one stays marked. It then records this slot's Index
    /// and opens its tip.
    /// </summary>
    public void OnClickSelectButton()
    {
        if (IsLocked)
        {
            return;
        }
        
        if (UnlockData != null && UnlockData.UnlockType != ECareerUnlockType.None)
        {
            PrefabSingleton<UICharacterCareerInfoPanel>.Instance.ClearAllSelectElementChooseFrame();
            ActiveChooseFrame(true);
            PrefabSingleton<UICharacterCareerInfoPanel>.Instance.SetSelectIndex(Index);
            OnButtonSelected();
        }
    }

    /// <summary>
    /// Binds every UI reference by its path under this object, overwriting inspector values.
    /// Renaming or moving a child breaks this: Find returns null and the GetComponent call on it
    /// throws.
    /// </summary>
    public void Awake()
    {
        Image_ChooseFrame = transform.Find("Image_ChooseFrame").GetComponent<Image>();
        Trans_CareerItem = transform.Find("Trans_CareerItem").GetComponent<Transform>();
        Image_ItemIcon = transform.Find("Trans_CareerItem/BG/Image_ItemIcon").GetComponent<Image>();
        Text_ItemName = transform.Find("Trans_CareerItem/Text_ItemName").GetComponent<Text>();
        Trans_SpecialSkill = transform.Find("Trans_SpecialSkill").GetComponent<Transform>();
        Image_MultiTarget = transform.Find("Trans_SpecialSkill/UpperRoot/Image_MultiTarget").GetComponent<Image>();
        Text_SpecialSkillName = transform.Find("Trans_SpecialSkill/UpperRoot/Text_SpecialSkillName").GetComponent<Text>();
        Trans_SpecialSkillCheckSkill = transform.Find("Trans_SpecialSkill/UpperRoot/Trans_SpecialSkillCheckSkill").GetComponent<Transform>();
        Image_SpecialSkillCheckSkillIcon = transform.Find("Trans_SpecialSkill/UpperRoot/Trans_SpecialSkillCheckSkill/Image_SpecialSkillCheckSkillIcon").GetComponent<Image>();
        Trans_SpecialSkillCompareSkill = transform.Find("Trans_SpecialSkill/UpperRoot/Trans_SpecialSkillCompareSkill").GetComponent<Transform>();
        Image_SpecialSkillLeftSkill = transform.Find("Trans_SpecialSkill/UpperRoot/Trans_SpecialSkillCompareSkill/Image_SpecialSkillLeftSkill").GetComponent<Image>();
        Image_SpecialSkillRightSkill = transform.Find("Trans_SpecialSkill/UpperRoot/Trans_SpecialSkillCompareSkill/Image_SpecialSkillRightSkill").GetComponent<Image>();
        Text_SpecialSkillType = transform.Find("Trans_SpecialSkill/Text_SpecialSkillType").GetComponent<Text>();
        Trans_FocusSkill = transform.Find("Trans_FocusSkill").GetComponent<Transform>();
        Text_FocusSkillCheck = transform.Find("Trans_FocusSkill/Text_FocusSkillCheck").GetComponent<Text>();
        Text_FocusSkillEffect = transform.Find("Trans_FocusSkill/Text_FocusSkillEffect").GetComponent<Text>();
        Text_FocusSkillTip = transform.Find("Trans_FocusSkill/Text_FocusSkillTip").GetComponent<Text>();
        Trans_LockedRoot = transform.Find("Trans_LockedRoot").GetComponent<Transform>();
        Text_UnlockTip = transform.Find("Trans_LockedRoot/Text_UnlockTip").GetComponent<Text>();
        Text_UnlockCount = transform.Find("Trans_LockedRoot/Text_UnlockTip/Text_UnlockCount").GetComponent<Text>();
        Button_Select = transform.Find("Button_Select").GetComponent<Button>();
        Image_SelectFrame = transform.Find("Image_SelectFrame").GetComponent<Image>();
    }
}
