/*
 * Fills the battle panel's skill-info area and manages target picking. For a chosen weapon throw,
 * skill, magic skill or item, it works out which source the dice check reads: a hero attribute, an
 * explore skill, an extra attribute or a custom value. It then asks BattleHelper for the final
 * check value, the success rate and the lists of value and dice changes, and shows those changes
 * as pooled rows with separator lines. Those rows live in _checkDetailElements and
 * _checkLineElements, and each refresh first returns them to their pools. Target selection writes
 * into _itemUsageTargets when _selectItem is set and into the hero's CurrentBehaviourData.Targets
 * otherwise, and updates HUD marks and select buttons to match. UpdateNextPhaseButton relabels the
 * confirm button from the same mode flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Game.SkillData;
using MOD;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityWeld;
using Random = UnityEngine.Random;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// Chooses the check source in priority order: a weapon throw with skillData first, then
    /// skillData or magicSkill, then itemInfo alone. The result feeds the final value, the success
    /// rate and the detail rows. When no branch matches, the method falls through with the check
    /// type None and a check still counted as needed.
    /// </summary>
    void _ShowSelectSkillInfo(LocalizationKeyData nameKey, LocalizationKeyData desKey, EBattleActionType type,
        BattleSkillData skillData = null, MagicSkillData magicSkill = null, ItemInfoData itemInfo = null, object[] nameParams = null, object[] descParams = null)
    {
        // Returns the previous call's rows and lines to their pools before new ones are allocated;
        // without this the lists would grow on every refresh.
        _ClearCheckDetailElements();
        GameHelper.SetLocalization(Text_SelectSkillName, nameKey, nameParams);
        Trans_TokenInfo.gameObject.SetActive(false);

        // checkBySkill records that the value came from one of the hero's explore skills.
        // notNeedCheck turns the check off. checkValueType and checkValueParam tell BattleHelper
        // which source was used, and they stay None and 0 when nothing sets them.
        var checkBySkill = false;
        var notNeedCheck = false;
        var checkValueType = EDiceValueType.None;
        var checkValueParam = 0;

        // These default holders remain in use when the hero lacks the attribute or skill. The
        // branches below either replace them or write into them through Assign.
        var checkValue = new VariableData<int>();
        var diceValue = new DiceVariableData();
        var addData = new CheckDetailAdditionalData();

        // The weapon-throw path reads only the first selected item, so SelectItems must hold at
        // least one entry here.
        if (_weaponThrowItem && skillData != null)
        {
            var item = skillData.SelectItems[0];
            if (item.Config != null && item.Config.Weapon != null)
            {
                // Throws that hit a whole side or everyone need no check. The check source is
                // still filled in below, but the "no check" label replaces the check name later.
                if (item.Config.Weapon.TargetSelect == ETargetSelect.All ||
                    item.Config.Weapon.TargetSelect == ETargetSelect.Enemy_All ||
                    item.Config.Weapon.TargetSelect == ETargetSelect.Self_All)
                {
                    notNeedCheck = true;
                }

                // Power weapons check STR. All other weapons check the Motion explore skill, and
                // only that path can set checkBySkill when the hero has the skill.
                if (item.Config.Weapon.WeaponTypes.Contains(EWeaponType.Power))
                {
                    checkValueType = EDiceValueType.Attr;
                    checkValueParam = (int)EHeroAttribute.STR;
                    if (_heroRole != null && _heroRole.Data.Attribute != null &&
                        _heroRole.Data.Attribute.AttrDict != null)
                    {
                        if (_heroRole.Data.Attribute.AttrDict.ContainsKey(EHeroAttribute.STR))
                        {
                            checkValue = _heroRole.Data.Attribute.AttrDict[EHeroAttribute.STR];
                            diceValue = _heroRole.Data.Attribute.AttrDict[EHeroAttribute.STR];
                        }
                    }

                    // Uses the shared check-name key, formatted with the localized name of the
                    // attribute being checked.
                    GameHelper.SetLocalization(Text_CheckName, "使用技能提示",
                        BattleHelper.GetLocalizationKeyData(EHeroAttribute.STR));
                }
                else
                {
                    checkValueType = EDiceValueType.Skill;
                    checkValueParam = (int)GamePlayEvent.EExploreSkill.Motion;
                    if (_heroRole != null && _heroRole.Data.RoleSkills != null)
                    {
                        var skill =
                            _heroRole.Data.RoleSkills.Find(o => o.SkillType == GamePlayEvent.EExploreSkill.Motion);
                        if (skill != null)
                        {
                            checkValue = skill.SkillValue;
                            diceValue = skill.SkillValue;
                            checkBySkill = true;
                        }
                    }

                    GameHelper.SetLocalization(Text_CheckName, "使用技能提示",
                        BattleHelper.GetLocalizationKeyData(GamePlayEvent.EExploreSkill.Motion));
                }

                // Passes the throwing skill on so BattleHelper can include its modifiers in the
                // change lists.
                addData.BattleSkillData = skillData;
            }
        }
        else if (skillData != null || magicSkill != null) // 技能触发检定
        {
            DiceCheckElementData diceCheck = null;
            var isDiceCompare = false;
            if (skillData != null)
            {
                // Weapon-attack skills that do not skip the self dice reload the weapon from the
                // hero first. As a result, the check follows the master-hand weapon currently
                // equipped. This path only ever builds a Skill-type check and leaves isDiceCompare
                // false.
                if (skillData.Config != null &&
                    skillData.Config.UseWeaponAttackEffectType == true &&
                    skillData.Config.IgnoreSelfDice == false)
                {
                    skillData.UninstallWeapon();
                    skillData.ReloadWeapon(_heroRole);
                    if (skillData.MasterHandWeapon != null)
                    {
                        var item = skillData.MasterHandWeapon;
                        // A weapon whose CheckSkill is None leaves diceCheck null, which sends
                        // control to the item fallback below.
                        if (item.Config != null && item.Config.Weapon.CheckSkill != GamePlayEvent.EExploreSkill.None)
                        {
                            diceCheck = new DiceCheckElementData();
                            diceCheck.CheckType = EDiceValueType.Skill;
                            diceCheck.Skill = item.Config.Weapon.CheckSkill;
                        }
                    }
                }
                else
                {
                    // For other skills, the skill's own dice element decides the check. A compare
                    // check is flagged only when the config needs dice and uses the CompareDice
                    // type.
                    diceCheck = skillData.GetSelfDiceCheckElement();
                    isDiceCompare = skillData.Config != null && skillData.Config.NeedDice &&
                                    skillData.Config.DiceType == EDiceType.CompareDice;
                }

                addData.BattleSkillData = skillData;
            }
            else if (magicSkill != null)
            {
                diceCheck = magicSkill.GetSelfDiceCheckElement();
                addData.MagicSkillData = magicSkill;
                isDiceCompare = magicSkill.Config != null && magicSkill.Config.NeedDice &&
                                magicSkill.Config.DiceType == EDiceType.CompareDice;
            }
        
            addData.IsSkillCompareCheck = isDiceCompare;

            // With no dice element, an item with an explore skill supplies the check. An item
            // without one, or no item at all, means no check.
            if (diceCheck == null)
            {
                if (itemInfo != null)
                {
                    if (itemInfo.ExploreSkill != GamePlayEvent.EExploreSkill.None)
                    {
                        var value = itemInfo.ExploreSkill;
                        checkValueType = EDiceValueType.Skill;
                        checkValueParam = (int)value;

                        if (value != GamePlayEvent.EExploreSkill.None)
                        {
                            if (_heroRole != null && _heroRole.Data.RoleSkills != null)
                            {
                                var skill = _heroRole.Data.RoleSkills.Find(o => o.SkillType == value);
                                if (skill != null)
                                {
                                    checkValue = skill.SkillValue;
                                    diceValue = skill.SkillValue;
                                    checkBySkill = true;
                                }
                            }
                        }

                        GameHelper.SetLocalization(Text_CheckName, "使用技能提示",
                            BattleHelper.GetLocalizationKeyData(itemInfo.ExploreSkill));
                    }
                    else
                    {
                        notNeedCheck = true;
                    }
                }
                else
                {
                    notNeedCheck = true;
                }
            }
            else
            {
                // The ratio is always copied. The override is copied only when it is enabled and
                // above zero, so zero or a negative value keeps the computed base.
                addData.CheckRatio = diceCheck.CheckValueRatio;
                if (diceCheck.IsOverrideCheck && diceCheck.OverrideCheckValue > 0)
                {
                    addData.OverrideCheckValue = diceCheck.OverrideCheckValue;
                }
            
                var nameKeyData = new LocalizationKeyData();
                // Check types outside these cases leave nameKeyData empty and checkValueType None.
                switch (diceCheck.CheckType)
                {
                    case EDiceValueType.Attr:
                        var attr = diceCheck.Attr;
                        nameKeyData = BattleHelper.GetLocalizationKeyData(attr);
                        checkValueType = EDiceValueType.Attr;
                        checkValueParam = (int)attr;

                        // If the attribute is None or the hero lacks it, checkValue keeps its
                        // default while checkValueType is still Attr.
                        if (attr != EHeroAttribute.None)
                        {
                            if (_heroRole != null && _heroRole.Data.Attribute != null &&
                                _heroRole.Data.Attribute.AttrDict != null)
                            {
                                if (_heroRole.Data.Attribute.AttrDict.ContainsKey(attr))
                                {
                                    checkValue = _heroRole.Data.Attribute.AttrDict[attr];
                                    diceValue = _heroRole.Data.Attribute.AttrDict[attr];
                                }
                            }
                        }

                        break;
                    // Skill and Unite share the explore-skill lookup. Unite also hands its
                    // UniteSkill to BattleHelper through addData.
                    case EDiceValueType.Skill:
                    case EDiceValueType.Unite:
                        var skill = diceCheck.Skill;
                        nameKeyData = BattleHelper.GetLocalizationKeyData(skill);
                        checkValueType = diceCheck.CheckType == EDiceValueType.Skill
                            ? EDiceValueType.Skill
                            : EDiceValueType.Unite;
                        checkValueParam = (int)skill;

                        if (skill != GamePlayEvent.EExploreSkill.None)
                        {
                            if (_heroRole != null && _heroRole.Data.RoleSkills != null)
                            {
                                var roleSkill = _heroRole.Data.RoleSkills.Find(o =>
                                    o.SkillType == skill);
                                if (roleSkill != null)
                                {
                                    checkBySkill = true;
                                    checkValue = roleSkill.SkillValue;
                                    diceValue = roleSkill.SkillValue;
                                }
                            }
                        }

                        if (diceCheck.CheckType == EDiceValueType.Unite)
                        {
                            addData.UniteSkill = diceCheck.UniteSkill;
                        }

                        break;
                    // The current Hp, Mp, San, Dodge, Armor and Luck values are read straight from
                    // the role data. Only San and Dodge also supply their own extra dice. Any
                    // other extra attribute is written through Assign into the default holder.
                    case EDiceValueType.ExtraAttr:
                        var extraAttr = diceCheck.ExtraAttr;
                        nameKeyData = BattleHelper.GetLocalizationKeyData(extraAttr);
                        checkValueType = EDiceValueType.ExtraAttr;
                        checkValueParam = (int)extraAttr;
                        if (_heroRole != null)
                        {
                            if (extraAttr == ERoleExtraAttribute.CurrentHp)
                            {
                                checkValue = _heroRole.Data.Hp;
                            }
                            else if (extraAttr == ERoleExtraAttribute.CurrentMp)
                            {
                                checkValue = _heroRole.Data.Mp;
                            }
                            else if (extraAttr == ERoleExtraAttribute.CurrentSan)
                            {
                                checkValue = _heroRole.Data.San;
                                diceValue = _heroRole.Data.CurrentSanExDice;
                            }
                            else if (extraAttr == ERoleExtraAttribute.Dodge)
                            {
                                checkValue = _heroRole.Data.ExtraDodgeValue;
                                diceValue = _heroRole.Data.DodgeExDice;
                            }
                            else if (extraAttr == ERoleExtraAttribute.Armor)
                            {
                                checkValue = _heroRole.Data.Armor;
                            }
                            else if (extraAttr == ERoleExtraAttribute.Luck)
                            {
                                checkValue = _heroRole.Data.Luck;
                            }
                            else
                            {
                                checkValue.Assign(_heroRole.Data.GetRoleExtraAttrValue(extraAttr));
                            }
                        }

                        break;
                    // Custom checks label the name with fixed input text and take the value from
                    // the skill config's SkillValue. checkValueType is not set here, so it reaches
                    // BattleHelper as None.
                    case EDiceValueType.Custom:
                        nameKeyData = new LocalizationGlobalKeyData() { InputText = "自定义"};
                        if (skillData != null)
                        {
                            checkValue.Assign(skillData.Config.SkillValue);
                        }
                        break;
                }

                // All dice-element cases share one label write, using whichever name key the
                // switch produced.
                GameHelper.SetLocalization(Text_CheckName, "使用技能提示", nameKeyData);
            }
        }
        else if (itemInfo != null) // 道具检定
        {
            if (itemInfo.ExploreSkill != GamePlayEvent.EExploreSkill.None)
            {
                var value = itemInfo.ExploreSkill;
                checkValueType = EDiceValueType.Skill;
                checkValueParam = (int)value;
                if (value != GamePlayEvent.EExploreSkill.None)
                {
                    if (_heroRole != null && _heroRole.Data.RoleSkills != null)
                    {
                        var skill = _heroRole.Data.RoleSkills.Find(o => o.SkillType == value);
                        if (skill != null)
                        {
                            checkBySkill = true;
                            checkValue = skill.SkillValue;
                            diceValue = skill.SkillValue;
                        }
                    }
                }

                GameHelper.SetLocalization(Text_CheckName, "使用技能提示",
                    BattleHelper.GetLocalizationKeyData(itemInfo.ExploreSkill));
            }
            else
            {
                notNeedCheck = true;
            }
        }

        // Stored on the panel because it decides below whether the check-value root may show.
        _skillNeedDiceCheck = !notNeedCheck;

        if (notNeedCheck)
        {
            GameHelper.SetLocalization(Text_CheckName, "无需检定");
        }
        else
        {
            // IsSkillCheck is only set when a check happens, so a skipped check keeps the default
            // in addData.
            addData.IsSkillCheck = checkBySkill;
        }

        GameHelper.SetLocalization(Text_SelectSkillInfo, desKey, descParams);
        // The description and the check detail take turns: the description is hidden whenever the
        // detail view is shown.
        Text_SelectSkillInfo.gameObject.SetActive(!_isSkillCheckDetailShow);

        // The base value combines the source, the raw value, the optional override and the ratio.
        // The same number is written to the text and its background copy.
        var finalCheckValue = BattleHelper.GetFinalCheckDetailBaseValue(_heroRole, checkValueType, checkValueParam,
            checkValue, addData.OverrideCheckValue, addData.CheckRatio);
        Trans_CheckValueRoot.gameObject.SetActive(_isSkillCheckDetailShow && _skillNeedDiceCheck);
        Text_CheckValue_BG.text = finalCheckValue.ToString();
        Text_CheckValue.text = finalCheckValue.ToString();
      
        // Only a Luck extra-attribute check asks the change list to include the one-hundred case.
        var includeOneHundred = checkValueType == EDiceValueType.ExtraAttr
                                && checkValueParam == (int)ERoleExtraAttribute.Luck;
        var changeList = BattleHelper.GetValueChangeDetailList(_heroRole, checkValue, addData, finalCheckValue,
            includeOneHundred);
        // The dice changes are split into four groups by IsReduceDice and by sign. Entries with a
        // change of zero fall into none of the groups and are never shown.
        var addValueList = new List<CheckDetailData>();
        var addValueMinusList = new List<CheckDetailData>();
        var addDiceList = BattleHelper.GetDiceChangeDetailList(_heroRole, checkValueType,
            checkValueParam, diceValue, addData);
        var addDicePlusList = new List<CheckDetailData>();
        var addDiceMinusList = new List<CheckDetailData>();
        var minusDiceList = new List<CheckDetailData>();
        var minusDiceMinusList = new List<CheckDetailData>();

        // A check that is not needed always shows a certain outcome.
        if (notNeedCheck)
        {
            Text_SuccessRateValue.text = "100%";
        }
        else
        {
            var successRate = BattleHelper.GetCheckDetailSuccessRate(_heroRole, checkValueType, checkValueParam,
                checkValue, finalCheckValue, changeList, addDiceList);
            // Luck attack: the rate is first computed without any dice changes, using an empty
            // list, and that rate classifies the luck-attack result stored in addData. The rate
            // and both change lists are then rebuilt with that addData, so the rows match the
            // luck-attack outcome. This path reads _heroRole without a null check.
            if (_heroRole.UseLuckAtk)
            {
                var normalSuccessRate = BattleHelper.GetCheckDetailSuccessRate(_heroRole, checkValueType,
                    checkValueParam, checkValue, finalCheckValue, changeList, new List<CheckDetailData>());
                addData.LuckAtkType = BattleHelper.GetLuckAtkResultType(normalSuccessRate);
                
                successRate = BattleHelper.CalculateSuccessRate(BattleHelper.BattleHeroInfo, checkValueType, checkValueParam, addData, false);
                changeList = BattleHelper.GetValueChangeDetailList(_heroRole, checkValue, addData, finalCheckValue, includeOneHundred);
                addDiceList = BattleHelper.GetDiceChangeDetailList(_heroRole, checkValueType, checkValueParam, diceValue, addData);
            }
            
            // P0 formats the fraction as a whole percentage, so 0.75 shows as 75%.
            Text_SuccessRateValue.text = $"{successRate:P0}";
        }

        // Positive and negative value changes become two separate groups, positives first.
        if (changeList.Count > 0)
        {
            addValueList =
                changeList.Where(o => o.ChangeValue > 0).ToList();
            addValueMinusList = changeList.Where(o => o.ChangeValue < 0)
                .ToList();
        }

        addDicePlusList = addDiceList.Where(o => !o.IsReduceDice && o.ChangeValue > 0).ToList();
        addDiceMinusList = addDiceList.Where(o => o.IsReduceDice && o.ChangeValue < 0).ToList();
        minusDiceList = addDiceList.Where(o => !o.IsReduceDice && o.ChangeValue < 0).ToList();
        minusDiceMinusList = addDiceList.Where(o => o.IsReduceDice && o.ChangeValue > 0).ToList();

        // Rows are built only when a check is needed and at least one group has entries. Otherwise
        // a single empty placeholder row is shown.
        if ((addValueList.Count > 0 || addValueMinusList.Count > 0 ||
             addDicePlusList.Count > 0 || addDiceMinusList.Count > 0 ||
             minusDiceList.Count > 0 || minusDiceMinusList.Count > 0) && !notNeedCheck)
        {
            if (addValueList.Count > 0)
            {
                for (var i = 0; i < addValueList.Count; i++)
                {
                    var data = addValueList[i];
                    var uiElement = Pool_CheckDetailElement.Alloc<UICheckDetailElement>();
                    uiElement.SetValueElement(data.GetName(), data.ChangeValue);
                    _checkDetailElements.Add(uiElement);
                }
            }

            // A separator line goes in before a group only when rows already exist, so the first
            // group shown never starts with a line.
            if (addValueMinusList.Count > 0)
            {
                if (_checkDetailElements.Count > 0)
                {
                    var line = Pool_CheckLineElement.Alloc<Transform>();
                    _checkLineElements.Add(line);
                }

                for (var i = 0; i < addValueMinusList.Count; i++)
                {
                    var data = addValueMinusList[i];
                    var uiElement = Pool_CheckDetailElement.Alloc<UICheckDetailElement>();
                    uiElement.SetValueElement(data.GetName(), data.ChangeValue);
                    _checkDetailElements.Add(uiElement);
                }
            }

            if (addDicePlusList.Count > 0)
            {
                if (_checkDetailElements.Count > 0)
                {
                    var line = Pool_CheckLineElement.Alloc<Transform>();
                    _checkLineElements.Add(line);
                }

                for (var i = 0; i < addDicePlusList.Count; i++)
                {
                    var data = addDicePlusList[i];
                    var uiElement = Pool_CheckDetailElement.Alloc<UICheckDetailElement>();
                    uiElement.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _checkDetailElements.Add(uiElement);
                }
            }

            if (addDiceMinusList.Count > 0)
            {
                // Reduce-dice entries with negative change join the added-dice group, so they get
                // their own line only when that group is empty. Example: with a +2 value row, a +1
                // dice row and a −1 reduce row, one line goes before the dice row and none before
                // the reduce row.
                if (addDicePlusList.Count == 0 && _checkDetailElements.Count > 0)
                {
                    var line = Pool_CheckLineElement.Alloc<Transform>();
                    _checkLineElements.Add(line);
                }

                for (var i = 0; i < addDiceMinusList.Count; i++)
                {
                    var data = addDiceMinusList[i];
                    var uiElement = Pool_CheckDetailElement.Alloc<UICheckDetailElement>();
                    uiElement.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _checkDetailElements.Add(uiElement);
                }
            }

            if (minusDiceList.Count > 0)
            {
                if (_checkDetailElements.Count > 0)
                {
                    var line = Pool_CheckLineElement.Alloc<Transform>();
                    _checkLineElements.Add(line);
                }

                for (var i = 0; i < minusDiceList.Count; i++)
                {
                    var data = minusDiceList[i];
                    var uiElement = Pool_CheckDetailElement.Alloc<UICheckDetailElement>();
                    uiElement.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _checkDetailElements.Add(uiElement);
                }
            }

            if (minusDiceMinusList.Count > 0)
            {
                // The same pairing applies here: positive reduce-dice entries share the lost-dice
                // group's separator.
                if (minusDiceList.Count == 0 && _checkDetailElements.Count > 0)
                {
                    var line = Pool_CheckLineElement.Alloc<Transform>();
                    _checkLineElements.Add(line);
                }

                for (var i = 0; i < minusDiceMinusList.Count; i++)
                {
                    var data = minusDiceMinusList[i];
                    var uiElement = Pool_CheckDetailElement.Alloc<UICheckDetailElement>();
                    uiElement.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _checkDetailElements.Add(uiElement);
                }
            }
        }
        else
        {
            var uiElement = Pool_CheckDetailElement.Alloc<UICheckDetailElement>();
            uiElement.SetEmptyShow();
            _checkDetailElements.Add(uiElement);
        }

        // Rows are allocated even when the detail view is hidden; only their active state follows
        // _isSkillCheckDetailShow.
        _checkDetailElements.ForEach(o =>
        {
            o.gameObject.SetActive(_isSkillCheckDetailShow);
        });
        _checkLineElements.ForEach(o => { o.gameObject.SetActive(_isSkillCheckDetailShow); });
        _UpdateSwitchSelectSkillShowButtonHeight();
        // A value of 1 scrolls the info view back to the top for the new content.
        ScrollView_SkillInfo.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Re-applies the throw description after a language change. It acts only while the info panel
    /// is open, the action is Throw, and the current skill is an item skill with exactly one
    /// selected item; every other case keeps its text.
    /// </summary>
    void _FreshSkillInfoDescriptionOnLocalizationChanged()
    {
        if (Trans_SelectSkillInfo.gameObject.activeSelf && _curActionType == EBattleActionType.Throw
                                                        && _heroRole.CurrentBehaviourData.BattleSkillData != null &&
                                                        _heroRole.CurrentBehaviourData.BattleSkillData.IsItemSkill
                                                        && _heroRole.CurrentBehaviourData.BattleSkillData.SelectItems
                                                            .Count == 1)
        {
            var select = _heroRole.CurrentBehaviourData.BattleSkillData.SelectItems[0];
            GameHelper.SetLocalization(Text_SelectSkillInfo, select.GetThrowDescription());
        }
    }

    /// <summary>
    /// Each row is reset before it is recycled, so a reused row carries no stale content. Null
    /// lists are skipped.
    /// </summary>
    void _ClearCheckDetailElements()
    {
        if (_checkDetailElements != null)
        {
            _checkDetailElements.ForEach(o =>
            {
                o.Reset();
                Pool_CheckDetailElement.Recycle(o.transform);
            });
            _checkDetailElements.Clear();
        }

        if (_checkLineElements != null)
        {
            _checkLineElements.ForEach(o => { Pool_CheckLineElement.Recycle(o); });
            _checkLineElements.Clear();
        }
    }

    #region 选目标, 可以取消

    /// <summary>
    /// Adds a clicked role as a target, but only in TargetSelect mode. The role may be added more
    /// than once, and the HUD shows how many times it appears in the list.
    /// </summary>
    public void AddTarget(BattleRole role)
    {
        if (role == null)
            return;

        if (ShowType != EShowType.TargetSelect)
            return;

        if ( role.Model != null && role.Model.Hud != null)
        {
            role.Model.Hud.OnTargetSelected();
        }

        // On the item path, maxSelectCount is fixed at 1, so a second pick always replaces the
        // first and clears that role's mark.
        var maxSelectCount = 1;
        if (_selectItem)
        {
            maxSelectCount = 1;
            _itemUsageTargets.Add(role);
            if (maxSelectCount == 1 && _itemUsageTargets.Count > 1)
            {
                var target = _itemUsageTargets[0];
                if (target.Model != null && target.Model.Hud != null)
                {
                    target.Model.Hud.ClearTargetSelectShow();
                }

                _itemUsageTargets.RemoveAt(0);
            }

            // Counts how many times the role is now in the list; with the single-target cap this
            // is 1.
            var count = 0;
            for (var i = 0; i < _itemUsageTargets.Count; i++)
            {
                if (_itemUsageTargets[i] == role)
                {
                    count += 1;
                }
            }

            if ( role.Model != null && role.Model.Hud != null)
            {
                // The item's target-select type comes from the config entry at _curItemIndex.
                var targetSelect = _curSelectItem.Config.ConfigData[_curItemIndex].TargetSelect;
                role.Model.Hud.UpdateTargetSelectShow(targetSelect, false, count);
            }
        }
        else
        {
            _heroRole.CurrentBehaviourData.Targets.Add(role);
            // The cap comes from the behaviour data. At a cap of 1, the newest pick replaces the
            // oldest, as on the item path.
            maxSelectCount = _heroRole.CurrentBehaviourData.GetMaxSelectCount();

            if (maxSelectCount == 1 && _heroRole.CurrentBehaviourData.Targets.Count > 1)
            {
                var target = _heroRole.CurrentBehaviourData.Targets[0];
                if (target.Model != null && target.Model.Hud !=
                    null)
                {
                    target.Model.Hud.ClearTargetSelectShow();
                }

                _heroRole.CurrentBehaviourData.Targets.RemoveAt(0);
            }

            // Once a multi-target cap is reached, every select button on allies and current-wave
            // enemies is turned off, so no further picks can be made. Example: with a cap of 3,
            // picking A, A and then B disables the buttons, and A shows a count of 2.
            if (_heroRole.CurrentBehaviourData.Targets.Count >= maxSelectCount && maxSelectCount > 1)
            {
                var allies = BattleHelper.FightContent.Allies;
                for (var i = 0; i < allies.Count; i++)
                {
                    var allRole = allies[i];
                    if (allRole.Model != null && allRole.Model.Hud != null)
                    {
                        allRole.Model.Hud.ActiveTargetSelectButton(false);
                    }
                }

                var enemies = BattleHelper.FightContent.CurWaveEnemies;
                for (var i = 0; i < enemies.Count; i++)
                {
                    var enemy = enemies[i];
                    if (enemy.Model != null && enemy.Model.Hud != null)
                    {
                        enemy.Model.Hud.ActiveTargetSelectButton(false);
                    }
                }
            }
            
            var count = 0;
            for (var i = 0; i < _heroRole.CurrentBehaviourData.Targets.Count; i++)
            {
                if (_heroRole.CurrentBehaviourData.Targets[i] == role)
                {
                    count += 1;
                }
            }

            if (role.Model != null && role.Model.Hud != null)
            {
                // The multi flag is true only for caps above 1, and count is this role's number of
                // occurrences.
                role.Model.Hud.UpdateTargetSelectShow(_curTargetSelectType, maxSelectCount > 1, count);
            }
        }

        // Keeps the confirm button label in step with the selection.
        UpdateNextPhaseButton(_heroRole);
    }

    /// <summary>
    /// Reports whether an undo is possible, and only for the single-kind target types. On the item
    /// path, more than one item target allows it. Otherwise the behaviour targets are checked even
    /// when _selectItem is set. Example: a cap of 1 with one target gives false, while a cap of 3
    /// with one target gives true.
    /// </summary>
    public bool CanRemoveLastSelectTarget()
    {
        if (ShowType == EShowType.TargetSelect)
        {
            var targetSelect = ETargetSelect.None;
            var maxSelectCount = 1;
            if (_selectItem)
            {
                targetSelect = _curSelectItem.Config.ConfigData[_curItemIndex].TargetSelect;
            }
            else
            {
                targetSelect = _curTargetSelectType;
                maxSelectCount = _heroRole.CurrentBehaviourData.GetMaxSelectCount();
            }

            if (targetSelect == ETargetSelect.Self_Single || targetSelect == ETargetSelect.Enemy_Single ||
                targetSelect == ETargetSelect.All_Single || targetSelect == ETargetSelect.Ally_Single_ExceptSelf ||
                targetSelect == ETargetSelect.All_Single_ExceptSelf)
            {
                if (_selectItem && _itemUsageTargets.Count > 1)
                {
                    return true;
                }

                if (_heroRole.CurrentBehaviourData.Targets.Count == 1 && maxSelectCount > 1 ||
                    _heroRole.CurrentBehaviourData.Targets.Count > 1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same rules as CanRemoveLastSelectTarget to pick a list. usageTargets then refers to
    /// that list itself, so RemoveAt changes the live selection. If neither rule holds, the empty
    /// list leaves everything unchanged.
    /// </summary>
    public void RemoveLastSelectTarget()
    {
        if (ShowType == EShowType.TargetSelect)
        {
            var maxSelectCount = 1;
            var targetSelect = ETargetSelect.None;
            if (_selectItem)
            {
                // On the item path maxSelectCount stays 1, so any redrawn mark is shown as a
                // single pick.
                targetSelect = _curSelectItem.Config.ConfigData[_curItemIndex].TargetSelect;
            }
            else
            {
                maxSelectCount = _heroRole.CurrentBehaviourData.GetMaxSelectCount();
                targetSelect = _curTargetSelectType;
            }

            var isSelectSingle = targetSelect == ETargetSelect.Self_Single ||
                                 targetSelect == ETargetSelect.Enemy_Single || targetSelect == ETargetSelect.All_Single ||
                                 targetSelect == ETargetSelect.Ally_Single_ExceptSelf ||
                                 targetSelect == ETargetSelect.All_Single_ExceptSelf;

            var usageTargets = new List<BattleRole>();

            if (isSelectSingle)
            {
                if (_selectItem && _itemUsageTargets.Count > 1)
                {
                    usageTargets = _itemUsageTargets;
                }
                else if (_heroRole.CurrentBehaviourData.Targets.Count == 1 && maxSelectCount > 1 ||
                         _heroRole.CurrentBehaviourData.Targets.Count > 1)
                {
                    usageTargets = _heroRole.CurrentBehaviourData.Targets;
                }

                if (usageTargets.Count > 0)
                {
                    if (_selectHUDElement != null)
                    {
                        _selectHUDElement.OnDeselect();
                    }

                    // Recounts the remaining copies of the removed role. Zero clears its mark;
                    // otherwise the mark is redrawn with the lower count.
                    var role = usageTargets[usageTargets.Count - 1];
                    usageTargets.RemoveAt(usageTargets.Count - 1);
                    var count = 0;
                    for (var i = 0; i < usageTargets.Count; i++)
                    {
                        if (usageTargets[i] == role)
                        {
                            count += 1;
                        }
                    }
                    
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        if (count == 0)
                        {
                            role.Model.Hud.ClearTargetSelectShow();
                        }
                        else
                        {
                            role.Model.Hud.UpdateTargetSelectShow(targetSelect, maxSelectCount > 1, count);
                        }
                    }

                    // A removal leaves the list below its cap, so select buttons are turned back
                    // on for every role in _allNeedSelectRole, which undoes the lockout from
                    // AddTarget.
                    for (var i = 0; i < _allNeedSelectRole.Count; i++)
                    {
                        var allRole = _allNeedSelectRole[i];
                        if (allRole.Model != null && allRole.Model.Hud != null)
                        {
                            allRole.Model.Hud.ActiveTargetSelectButton(true);
                        }
                    }

                    // The new last target is marked as selected again, so the HUD highlight
                    // follows the top of the list.
                    if (usageTargets.Count > 0)
                    {
                        var target = usageTargets.Last();
                        if (target != null && target.Model != null && target.Model.Hud != null)
                        {
                            target.Model.Hud.OnTargetSelected();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the selection marks and disables the select buttons on every ally and current-wave
    /// enemy, skipping null roles. Exceptions are logged rather than rethrown, so the caller
    /// carries on after a failure.
    /// </summary>
    private void _ClearAllRoleTargetSelectShow()
    {
        try
        {
            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                var role = BattleHelper.FightContent.Allies[i];
                if (role != null && role.Model != null && role.Model.Hud != null)
                {
                    role.Model.Hud.ClearTargetSelectShow();
                    role.Model.Hud.ActiveTargetSelectButton(false);
                }
            }

            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
            {
                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                if (role != null && role.Model != null && role.Model.Hud != null)
                {
                    role.Model.Hud.ClearTargetSelectShow();
                    role.Model.Hud.ActiveTargetSelectButton(false);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// Closes each HUD skill icon one after another, allies first and then enemies. Each close is
    /// awaited before the next starts, so the total time is the sum of all of them.
    /// </summary>
    async Task _ClearAllRoleSkillIconShow()
    {
        for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
        {
            var role = BattleHelper.FightContent.Allies[i];
            if (role.Model != null && role.Model.Hud != null)
            {
                await role.Model.Hud.CloseSkillIcon(false);
            }
        }

        for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
        {
            var role = BattleHelper.FightContent.CurWaveEnemies[i];
            if (role.Model != null && role.Model.Hud != null)
            {
                await role.Model.Hud.CloseSkillIcon(false);
            }
        }
    }

    #endregion


    /// <summary>
    /// Picks the label in priority order: item use, throw, escape, then finish selection while
    /// other roles still have actions pending, and otherwise start battle. The role argument is not
    /// read.
    /// </summary>
    public  void UpdateNextPhaseButton(BattleRole role)
    {
        if (_selectItem)
        {

            GameHelper.SetLocalization(Text_NextPhase, "使用道具");
        }
        else if (_normalThrowItem || _weaponThrowItem)
        {
            GameHelper.SetLocalization(Text_NextPhase, "投掷道具");
        }
        else if (_curActionType == EBattleActionType.Escape)
        {
            GameHelper.SetLocalization(Text_NextPhase, "逃跑");
        }
        else if (_haveNextActionNotFinishRole || _havePreviousActionNotFinishRole)
        {
            GameHelper.SetLocalization(Text_NextPhase, "完成选择");
        }
        else
        {
            GameHelper.SetLocalization(Text_NextPhase, "开始战斗");
        }
    }

    /// <summary>
    /// Shows or hides the next-frame image.
    /// </summary>
    public void ActiveNextFrame(bool active)
    {
        Image_NextFrame.gameObject.SetActive(active);
    }
}
