/*
 * Turns item affix enums into localization keys and turns attribute, extra-attribute, skill and
 * dice changes into either one comma-joined text line or a list of UI detail rows. It also maps
 * screen points onto UI rectangles through the UI root camera, stores an export folder path in
 * PlayerPrefs, and keeps steam id records in the ES3 files TempRecord and SteamSaveRecord. The
 * text path runs GetAttrChangeLocalization through _GetValueChangeString for plain values and
 * _GetDiceChangeString for dice counts, while the UI-row path builds one element per filled entry
 * instead. Each achievement check compares hall data from HallWorld with records in BattleConfig,
 * resolves an achievement id through ResManager's achievement table, and unlocks its SteamId only
 * when the Steam runtime manager exists and is initialized. Several steam id helpers delete their
 * ES3 file when reading it throws, so a broken file is discarded instead of failing on every later
 * call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Sirenix.OdinInspector;
using System.Linq;
using String = System.String;
using Random = UnityEngine.Random;
using MOD;
using System.Text;
using Rewired;

public static partial class BattleHelper
{
    /// <summary>
    /// Maps each static affix to the global localization key of its description. Any value without
    /// a case falls back to a key equal to the enum name, so a newly added enum member still
    /// returns a key instead of throwing.
    /// </summary>
    public static LocalizationKeyData GetDesc(this EItemStaticAffixType type)
    {
        switch (type)
        {
            case EItemStaticAffixType.LightSource:
                // Every call builds a fresh key object, so a caller may keep or change the
                // returned key without affecting any other caller.
                return new LocalizationGlobalKeyData()
                {
                    InputText = "光源描述"
                };
            case EItemStaticAffixType.FireSource:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "燃烧描述"
                };
            case EItemStaticAffixType.Inflammable:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "易燃物描述"
                };
            case EItemStaticAffixType.Explosive:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "易爆物描述"
                };
            case EItemStaticAffixType.Electric:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "电击描述"
                };
            case EItemStaticAffixType.Paralysis:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "麻痹描述"
                };
            case EItemStaticAffixType.BreakAction:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "打断描述"
                };
            case EItemStaticAffixType.LightFire:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "点燃描述"
                };
            case EItemStaticAffixType.Perceive:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "洞察描述"
                };
            // Fallback: the key text is the enum member's name, for example the string produced by
            // type.ToString() for an unlisted member.
            default:
                return new LocalizationGlobalKeyData()
                {
                    InputText = type.ToString()
                };
        }
    }

    /// <summary>
    /// Maps each dynamic affix to the global localization key of its display name, with the same
    /// enum-name fallback as the static affix descriptions.
    /// </summary>
    public static LocalizationKeyData GetName(this EItemDynamicAffixType type)
    {
        switch (type)
        {
            case EItemDynamicAffixType.Bleed:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "锐器"
                };
            case EItemDynamicAffixType.Fracture:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "钝器"
                };
            case EItemDynamicAffixType.ArmorPiercing:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "破甲"
                };
            case EItemDynamicAffixType.ArmorDestory:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "毁甲"
                };
            case EItemDynamicAffixType.IncreaseDamage:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "锋利"
                };
            case EItemDynamicAffixType.DecreaseDamage:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "损坏"
                };
            case EItemDynamicAffixType.AddArmor:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "壁垒"
                };
            case EItemDynamicAffixType.RemoveArmor:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "破损"
                };
            case EItemDynamicAffixType.ValueIncrease:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "数值提升"
                };
            case EItemDynamicAffixType.ValueDecrease:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "数值下降"
                };
            case EItemDynamicAffixType.RewardRoll:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "奖励骰"
                };
            case EItemDynamicAffixType.PunishRoll:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "惩罚骰"
                };
            case EItemDynamicAffixType.AddCharge:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "耐久"
                };
            case EItemDynamicAffixType.RemoveCharge:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "残缺"
                };
            case EItemDynamicAffixType.Poison:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "淬毒"
                };
            case EItemDynamicAffixType.FractureOnly:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "骨折"
                };
            // Unlisted dynamic affixes use their enum name as the key, so the lookup never returns
            // null.
            default:
                return new LocalizationGlobalKeyData()
                {
                    InputText = type.ToString()
                };
        }
    }
    /// <summary>
    /// Maps each dynamic affix to the key of its description. It covers the same members as
    /// GetName, so both switches have to gain a case together when the enum grows, or one of them
    /// falls back to the enum name.
    /// </summary>
    public static LocalizationKeyData GetDesc(this EItemDynamicAffixType type)
    {
        switch (type)
        {
            case EItemDynamicAffixType.Bleed:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "锐器描述"
                };
            case EItemDynamicAffixType.Fracture:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "钝器描述"
                };
            case EItemDynamicAffixType.ArmorPiercing:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "破甲描述"
                };
            case EItemDynamicAffixType.ArmorDestory:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "毁甲描述"
                };
            case EItemDynamicAffixType.IncreaseDamage:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "锋利描述"
                };
            case EItemDynamicAffixType.DecreaseDamage:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "损坏描述"
                };
            case EItemDynamicAffixType.AddArmor:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "壁垒描述"
                };
            case EItemDynamicAffixType.RemoveArmor:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "破损描述"
                };
            case EItemDynamicAffixType.ValueIncrease:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "数值提升描述"
                };
            case EItemDynamicAffixType.ValueDecrease:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "数值下降描述"
                };
            case EItemDynamicAffixType.RewardRoll:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "奖励骰描述"
                };
            case EItemDynamicAffixType.PunishRoll:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "惩罚骰描述"
                };
            case EItemDynamicAffixType.AddCharge:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "耐久描述"
                };
            case EItemDynamicAffixType.RemoveCharge:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "残缺描述"
                };
            case EItemDynamicAffixType.Poison:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "淬毒描述"
                };
            case EItemDynamicAffixType.FractureOnly:
                return new LocalizationGlobalKeyData()
                {
                    InputText = "骨折描述"
                };
            default:
                return new LocalizationGlobalKeyData()
                {
                    InputText = type.ToString()
                };
        }
    }

    /// <summary>
    /// Builds one display line from a list of change entries. Each entry can contribute up to six
    /// fragments, always in this order: role attribute, extra attribute, skill, then the dice
    /// counts for those same three. Fragments are joined with a bare comma and no space, for
    /// example "A +2" and "B -[1D4]" become "A +2,B -[1D4]". A null or empty list returns an empty
    /// string.
    /// </summary>
    public static string GetAttrChangeLocalization(List<ChangeAttrData> datas)
    {
        string str = "";
        // Null and empty input both leave str as "", so callers never receive null from this
        // method.
        if (datas != null && datas.Count > 0)
        {
            List<string> localizationStrs = new List<string>();
            for (int i = 0; i < datas.Count; i++)
            {
                ChangeAttrData changeAttrData = datas[i];
                //角色属性
                if (changeAttrData.RoleAttr != null && changeAttrData.RoleAttr.Type != EHeroAttribute.None && !string.IsNullOrEmpty(changeAttrData.RoleAttr.Value))
                {
                    // Plain values are skipped when their text is empty. The role attribute key is
                    // fetched with false as the second argument, while the extra attribute and
                    // skill lookups use the overloads without that argument.
                    string localizationStr = _GetValueChangeString(changeAttrData.RoleAttr.Value, BattleHelper.GetLocalizationKeyData(changeAttrData.RoleAttr.Type, false));
                    if (!string.IsNullOrEmpty(localizationStr))
                    {
                        // Only non-empty fragments are kept, so an entry that yields nothing adds
                        // no stray comma to the joined line.
                        localizationStrs.Add(localizationStr);
                    }
                }
                //角色额外属性
                if (changeAttrData.RoleExAttr != null && changeAttrData.RoleExAttr.Type != ERoleExtraAttribute.None && !string.IsNullOrEmpty(changeAttrData.RoleExAttr.Value))
                {
                    string localizationStr = _GetValueChangeString(changeAttrData.RoleExAttr.Value, BattleHelper.GetLocalizationKeyData(changeAttrData.RoleExAttr.Type));
                    if (!string.IsNullOrEmpty(localizationStr))
                    {
                        localizationStrs.Add(localizationStr);
                    }
                }
                //角色技能
                if (changeAttrData.RoleSkill != null && changeAttrData.RoleSkill.Type != GamePlayEvent.EExploreSkill.None && !string.IsNullOrEmpty(changeAttrData.RoleSkill.Value))
                {
                    string localizationStr = _GetValueChangeString(changeAttrData.RoleSkill.Value, BattleHelper.GetLocalizationKeyData(changeAttrData.RoleSkill.Type));
                    if (!string.IsNullOrEmpty(localizationStr))
                    {
                        localizationStrs.Add(localizationStr);
                    }
                }
                //骰子
                if (changeAttrData.ExDiceData != null)
                {
                    //角色属性
                    if (changeAttrData.ExDiceData.HeroAttribute != null && changeAttrData.ExDiceData.HeroAttribute.Type != EHeroAttribute.None)
                    {
                        // Dice entries need only a non-None type. A zero count still reaches
                        // _GetDiceChangeString, which returns "", and the empty-check below then
                        // drops it. Temporary dice are shown here, unlike in
                        // GetNumChangeDataByChangeAttr, which skips them.
                        string localizationStr = _GetDiceChangeString(changeAttrData.ExDiceData.HeroAttribute.Value, changeAttrData.ExDiceData.HeroAttribute.IsTemp, BattleHelper.GetLocalizationKeyData(changeAttrData.ExDiceData.HeroAttribute.Type, false));
                        if (!string.IsNullOrEmpty(localizationStr))
                        {
                            localizationStrs.Add(localizationStr);
                        }
                    }
                    //角色额外属性
                    if (changeAttrData.ExDiceData.ExtraAttribute != null && changeAttrData.ExDiceData.ExtraAttribute.Type != ERoleExtraAttribute.None)
                    {
                        string localizationStr = _GetDiceChangeString(changeAttrData.ExDiceData.ExtraAttribute.Value, changeAttrData.ExDiceData.ExtraAttribute.IsTemp, BattleHelper.GetLocalizationKeyData(changeAttrData.ExDiceData.ExtraAttribute.Type));
                        if (!string.IsNullOrEmpty(localizationStr))
                        {
                            localizationStrs.Add(localizationStr);
                        }
                    }
                    //角色技能
                    if (changeAttrData.ExDiceData.ExploreSkill != null && changeAttrData.ExDiceData.ExploreSkill.Type != GamePlayEvent.EExploreSkill.None)
                    {
                        string localizationStr = _GetDiceChangeString(changeAttrData.ExDiceData.ExploreSkill.Value, changeAttrData.ExDiceData.ExploreSkill.IsTemp, BattleHelper.GetLocalizationKeyData(changeAttrData.ExDiceData.ExploreSkill.Type));
                        if (!string.IsNullOrEmpty(localizationStr))
                        {
                            localizationStrs.Add(localizationStr);
                        }
                    }
                }
            }
            // Commas go only between fragments: three fragments give two commas and one fragment
            // gives none.
            if (localizationStrs.Count > 0)
            {
                for (int i = 0; i < localizationStrs.Count; i++)
                {
                    string localizationStr = localizationStrs[i];
                    str += localizationStr;
                    if (i < localizationStrs.Count - 1)
                    {
                        str += ",";
                    }
                }
            }
        }
        return str;
    }

    /// <summary>
    /// Formats one plain value change as "&lt;name&gt; +value" or "&lt;name&gt; -value". A value
    /// that reads as an integer is printed bare, and anything else, such as a dice expression, is
    /// wrapped in brackets. Trace: "-2" becomes a decrease with text "2", the show string "2"
    /// parses, so the result is "&lt;name&gt; -2". "1D4" stays an increase and does not parse, so
    /// the result is "&lt;name&gt; +[1D4]".
    /// </summary>
    private static string _GetValueChangeString(string valueStr, LocalizationKeyData valueTypeKey)
    {
        string str = "";
        bool isAdd = true;
        var dice = new DiceValueData();
        if (!string.IsNullOrEmpty(valueStr))
        {
            // A minus sign anywhere in the text marks a decrease, and every minus sign is
            // stripped, so only the magnitude reaches DiceValueData and the sign is carried by
            // isAdd instead.
            if (valueStr.Contains("-"))
            {
                isAdd = false;
                valueStr = valueStr.Replace("-", "");
            }
            // DiceValueData parses the text, and its show string decides the format: only a string
            // that Int32.TryParse accepts counts as a plain number.
            dice.FreshDiceValue(valueStr);
            var valueShow = dice.GetShowValueString();
            bool isDiceString = true;
            int valueInt;
            // A successful parse means a fixed number, so the brackets used for dice expressions
            // are left off.
            if (Int32.TryParse(valueShow, out valueInt))
            {
                isDiceString = false;
            }
            if (isAdd)
            {
                //增加
                if (isDiceString)
                {
                    str = $"{valueTypeKey.GetValue()} +[{valueShow}]";//加攻击力(1D4)
                }
                else
                {
                    str = $"{valueTypeKey.GetValue()} +{valueShow}";//加攻击力1
                }
            }
            else
            {
                //减少
                if (isDiceString)
                {
                    str = $"{valueTypeKey.GetValue()} -[{valueShow}]";
                }
                else
                {
                    str = $"{valueTypeKey.GetValue()} -{valueShow}";
                }
            }
        }

        // Empty or null input returns "", which the caller treats as "nothing to show".
        return str;
    }

    /// <summary>
    /// Formats a change in reward or penalty dice count as "&lt;name&gt; &lt;dice kind&gt;(&lt;temp
    /// label&gt;) ±count". A zero change returns "". Trace: changeValue -2 with isTemp true uses
    /// the penalty-dice key, the temporary label and "-", and prints Math.Abs(-2) = 2.
    /// </summary>
    private static string _GetDiceChangeString(int changeValue, bool isTemp, LocalizationKeyData valueTypeKey)
    {
        string str = "";
        if (changeValue != 0)
        {
            // The sign alone picks the reward-dice or penalty-dice global key. Zero has already
            // been excluded, so one of the two always applies.
            string diceTypeStr = changeValue > 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("奖励骰") : Singleton<LocalizationHandler>.Instance.GetGlobalValue("惩罚骰");
            string symbolStr = "+";
            // Because zero returned earlier, exactly one of these branches runs, and the initial
            // "+" only matters for positive values.
            if (changeValue > 0)
            {
                symbolStr = "+";
            }
            else if (changeValue < 0)
            {
                symbolStr = "-";
            }
            string tempStr = "";
            if (isTemp)
            {
                // The temporary label sits in parentheses directly after the dice kind, with no
                // space, and is empty for persistent dice.
                tempStr = $"({Singleton<LocalizationHandler>.Instance.GetGlobalValue("临时")})";
            }
            //增减 骰子类型（持久）+-次数
            //增减 骰子类型（临时）+-次数
            str = $"{valueTypeKey.GetValue()} {diceTypeStr}{tempStr} {symbolStr}{Math.Abs(changeValue)}";//力量奖励骰（临时）+1
        }
        
        return str;
    }

    /// <summary>
    /// Converts change entries into UI number-detail rows, one row per filled role attribute, extra
    /// attribute, skill and persistent dice entry. Null or empty input returns null, not an empty
    /// list, so callers must check for null. This differs from
    /// GetNumChangeDataByItemConfigInfoDatas, which always returns a list.
    /// </summary>
    public static List<UIItemManagementNumDetailElementData> GetNumChangeDataByChangeAttr(List<ChangeAttrData> datas)
    {
        if (datas != null && datas.Count > 0)
        {
            List<UIItemManagementNumDetailElementData> detailDatas = new List<UIItemManagementNumDetailElementData>();
            for (int i = 0; i < datas.Count; i++)
            {
                ChangeAttrData changeAttrData = datas[i];

                //角色属性
                if (changeAttrData.RoleAttr != null && changeAttrData.RoleAttr.Type != EHeroAttribute.None)
                {
                    //添加
                    var detailData = new UIItemManagementNumDetailElementData();
                    // Value rows carry exactly one of eHeroAttribute, eRoleExtraAttribute or
                    // eExploreSkill, which tells the row which stat it describes.
                    detailData.eElementDataType = EUIItemManagementNumDetailElementDataType.Value;
                    detailData.eHeroAttribute = changeAttrData.RoleAttr.Type;
                    // Ratio entries pass Ratio through and set isRatio, so changeValue stays at
                    // its default for them.
                    if (changeAttrData.RoleAttr.IsRatio)
                    {
                        detailData.changeValueRatio = changeAttrData.RoleAttr.Ratio;
                        detailData.isRatio = true;
                    }
                    else
                    {
                        // Unlike the text path, the sign is kept here: "-3" parses to -3. Text
                        // that Int32.TryParse rejects, such as "1D4" or an empty value, leaves
                        // changeValue at 0, because TryParse writes 0 on failure.
                        Int32.TryParse(changeAttrData.RoleAttr.Value, out detailData.changeValue);
                    }
                    detailData.name = BattleHelper.GetLocalizationKeyData(changeAttrData.RoleAttr.Type, false).GetValue();
                    // A row whose name localizes to empty or whitespace is dropped, so unnamed
                    // stats never show up as blank lines.
                    if (!string.IsNullOrEmpty(detailData.name) &&
                        !string.IsNullOrWhiteSpace(detailData.name))
                    {
                        detailDatas.Add(detailData);
                    }
                }
                //角色额外属性
                if (changeAttrData.RoleExAttr != null && changeAttrData.RoleExAttr.Type != ERoleExtraAttribute.None)
                {
                    //添加
                    var detailData = new UIItemManagementNumDetailElementData();
                    detailData.eElementDataType = EUIItemManagementNumDetailElementDataType.Value;
                    detailData.eRoleExtraAttribute = changeAttrData.RoleExAttr.Type;
                    if (changeAttrData.RoleExAttr.IsRatio)
                    {
                        detailData.changeValueRatio = changeAttrData.RoleExAttr.Ratio;
                        detailData.isRatio = true;
                    }
                    else
                    {
                        Int32.TryParse(changeAttrData.RoleExAttr.Value, out detailData.changeValue);
                    }
                    // Extra attributes use the lookup overload without the false flag, the same as
                    // in the text path.
                    detailData.name = BattleHelper.GetLocalizationKeyData(changeAttrData.RoleExAttr.Type).GetValue();
                    if (!string.IsNullOrEmpty(detailData.name) &&
                        !string.IsNullOrWhiteSpace(detailData.name))
                    {
                        detailDatas.Add(detailData);
                    }
                }
                //角色技能
                if (changeAttrData.RoleSkill != null && changeAttrData.RoleSkill.Type != GamePlayEvent.EExploreSkill.None)
                {
                    //添加
                    var detailData = new UIItemManagementNumDetailElementData();
                    detailData.eElementDataType = EUIItemManagementNumDetailElementDataType.Value;
                    detailData.eExploreSkill = changeAttrData.RoleSkill.Type;
                    if (changeAttrData.RoleSkill.IsRatio)
                    {
                        detailData.changeValueRatio = changeAttrData.RoleSkill.Ratio;
                        detailData.isRatio = true;
                    }
                    else
                    {
                        // Same parse rule as for role attributes: an unparsable skill value
                        // becomes 0.
                        Int32.TryParse(changeAttrData.RoleSkill.Value, out detailData.changeValue);
                    }
                    detailData.name = BattleHelper.GetLocalizationKeyData(changeAttrData.RoleSkill.Type).GetValue();
                    if (!string.IsNullOrEmpty(detailData.name) &&
                        !string.IsNullOrWhiteSpace(detailData.name))
                    {
                        detailDatas.Add(detailData);
                    }
                }
                //骰子
                if (changeAttrData.ExDiceData != null)
                {
                    //角色属性
                    if (changeAttrData.ExDiceData.HeroAttribute != null && changeAttrData.ExDiceData.HeroAttribute.Type != EHeroAttribute.None &&
                        !changeAttrData.ExDiceData.HeroAttribute.IsTemp)
                    {
                        //添加
                        var detailData = new UIItemManagementNumDetailElementData();
                        // Dice rows are built only for persistent dice, because the condition
                        // above excludes IsTemp entries. Temporary dice therefore never appear in
                        // this list.
                        detailData.eElementDataType = EUIItemManagementNumDetailElementDataType.Dice;
                        detailData.eHeroAttribute = changeAttrData.ExDiceData.HeroAttribute.Type;
                        // diceCount keeps the signed count, and isReduceDice marks negative
                        // counts. A count of 0 still produces a row, with isReduceDice false.
                        detailData.diceCount = changeAttrData.ExDiceData.HeroAttribute.Value;
                        detailData.isReduceDice = changeAttrData.ExDiceData.HeroAttribute.Value < 0;
                        detailData.name = BattleHelper.GetLocalizationKeyData(changeAttrData.ExDiceData.HeroAttribute.Type, false).GetValue();
                        if (!string.IsNullOrEmpty(detailData.name) &&
                            !string.IsNullOrWhiteSpace(detailData.name))
                        {
                            detailDatas.Add(detailData);
                        }
                    }
                    //角色额外属性
                    if (changeAttrData.ExDiceData.ExtraAttribute != null && changeAttrData.ExDiceData.ExtraAttribute.Type != ERoleExtraAttribute.None &&
                        !changeAttrData.ExDiceData.ExtraAttribute.IsTemp)
                    {
                        //添加
                        var detailData = new UIItemManagementNumDetailElementData();
                        detailData.eElementDataType = EUIItemManagementNumDetailElementDataType.Dice;
                        detailData.eRoleExtraAttribute = changeAttrData.ExDiceData.ExtraAttribute.Type;
                        // Same signed-count rule for extra-attribute dice: -1 gives diceCount -1
                        // and isReduceDice true.
                        detailData.diceCount = changeAttrData.ExDiceData.ExtraAttribute.Value;
                        detailData.isReduceDice = changeAttrData.ExDiceData.ExtraAttribute.Value < 0;
                        detailData.name = BattleHelper.GetLocalizationKeyData(changeAttrData.ExDiceData.ExtraAttribute.Type).GetValue();
                        if (!string.IsNullOrEmpty(detailData.name) &&
                            !string.IsNullOrWhiteSpace(detailData.name))
                        {
                            detailDatas.Add(detailData);
                        }
                    }
                    //角色技能
                    if (changeAttrData.ExDiceData.ExploreSkill != null && changeAttrData.ExDiceData.ExploreSkill.Type != GamePlayEvent.EExploreSkill.None &&
                        !changeAttrData.ExDiceData.ExploreSkill.IsTemp)
                    {
                        //添加
                        var detailData = new UIItemManagementNumDetailElementData();
                        detailData.eElementDataType = EUIItemManagementNumDetailElementDataType.Dice;
                        detailData.eExploreSkill = changeAttrData.ExDiceData.ExploreSkill.Type;
                        // Same signed-count rule for skill dice.
                        detailData.diceCount = changeAttrData.ExDiceData.ExploreSkill.Value;
                        detailData.isReduceDice = changeAttrData.ExDiceData.ExploreSkill.Value < 0;
                        detailData.name = BattleHelper.GetLocalizationKeyData(changeAttrData.ExDiceData.ExploreSkill.Type).GetValue();
                        if (!string.IsNullOrEmpty(detailData.name) &&
                            !string.IsNullOrWhiteSpace(detailData.name))
                        {
                            detailDatas.Add(detailData);
                        }
                    }
                }
            }
            // The list may come back empty when every entry was None, temporary or unnamed, even
            // though the input had items.
            return detailDatas;
        }
        return null;
    }

    /// <summary>
    /// Collects number-detail rows from item configs, using only configs whose trigger type is
    /// Equipe. Each base option supplies its own rows through GetNumChangeData, in config order and
    /// then option order. The result is never null: for null or empty input it is an empty list.
    /// </summary>
    public static List<UIItemManagementNumDetailElementData> GetNumChangeDataByItemConfigInfoDatas(List<ItemConfigInfoData> datas)
    {
        List<UIItemManagementNumDetailElementData> list = new List<UIItemManagementNumDetailElementData>();
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                ItemConfigInfoData itemConfigInfoData = datas[i];
                // Configs with any other trigger type are skipped entirely, so effects that fire
                // on use or on other triggers are not listed.
                if (itemConfigInfoData.TriggerType == EUseTriggerType.Equipe)
                {
                    foreach (var baseOp in itemConfigInfoData.BaseOptions)
                    {
                        var opList = baseOp.GetNumChangeData();
                        // An option may return null, and it simply contributes nothing.
                        if (opList != null)
                        {
                            list.AddRange(opList);
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Projects a screen point through the UI root camera onto the plane of rt. The returned vector
    /// is a world-space position, not an anchored or local position.
    /// </summary>
    public static Vector3 ScreenPointToUIPoint(RectTransform rt, Vector2 screenPoint)
    {
        Vector3 anchoredPosition;
        Camera camera = PrefabSingleton<UIRoot>.Instance.UICamera;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, screenPoint, camera, out anchoredPosition);
        return anchoredPosition;
    }

    /// <summary>
    /// Converts a screen point into parentRT's local rectangle space, relative to its pivot, using
    /// the same UI camera.
    /// </summary>
    public static Vector2 ScreenPointToUILocalPoint(RectTransform parentRT, Vector2 screenPoint)
    {
        Vector2 anchoredPosition;
        Camera camera = PrefabSingleton<UIRoot>.Instance.UICamera;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRT, screenPoint, camera, out anchoredPosition);
        return anchoredPosition;
    }

    /// <summary>
    /// A null or empty path is ignored, so this call cannot clear an already stored folder.
    /// PlayerPrefs.Save writes the value out at once instead of waiting for the application to
    /// quit.
    /// </summary>
    public static void SaveExportFolder(string exportFolderPath)
    {
        if (string.IsNullOrEmpty(exportFolderPath))
        {
            return;
        }
        PlayerPrefs.SetString("ExportFolder", exportFolderPath);
        PlayerPrefs.Save();
    }

    public static string GetExportPath()
    {
        // Returns an empty string when no folder has ever been stored.
        return PlayerPrefs.GetString("ExportFolder", string.Empty);
    }

    /// <summary>
    /// Unlocks a module-ending achievement when every ending listed in the module's record is among
    /// the endings HallWorld currently reports for that module. An empty moduleKey checks every
    /// module in ModuleEndingRecords, and a given key checks only that one. Example: a record with
    /// endings A and B unlocks when the module has A, B and C, but not when it has only A.
    /// </summary>
    public static void CheckModuleEndingAchievement(string moduleKey="")
    {
        // Without a HallWorld instance there is no ending data to compare, so nothing is checked.
        if (!Singleton<HallWorld>.HasInstance)
        {
            return;
        }
        var endingModuleDatas = Singleton<HallWorld>.Instance.GetEndingModuleList();
        List<string> checkModules = new List<string>();
        if (string.IsNullOrEmpty(moduleKey))
        {
            // The key list is taken from the records themselves, so modules with no record are
            // never checked in the check-all case.
            if(BattleConfig.Instance.ModuleEndingRecords!=null)
                BattleConfig.Instance.ModuleEndingRecords.ForEach(o => checkModules.Add( o.ModuleKey));
        }
        else
        {
            checkModules.Add(moduleKey);
        }
        for(int i=0;i< checkModules.Count;i++)
        {
            bool isAchievement = false;
            var _moduleKey = checkModules[i];
            if (BattleConfig.Instance.ModuleEndingRecords != null)
            {
                var moduleEndingRecord = BattleConfig.Instance.ModuleEndingRecords.Find(o => o.ModuleKey == _moduleKey);
                var moduleEndingNow = endingModuleDatas.Find(o => o.Key == _moduleKey);
                // A record with no endings never grants its achievement, and a module that
                // HallWorld does not report is skipped.
                if(moduleEndingRecord!=null&&moduleEndingRecord.Endings!=null&& moduleEndingRecord.Endings.Count > 0 && moduleEndingNow!=null && moduleEndingNow.Endings != null)
                {
                    bool isMissed = false;
                    for(int j=0;j<moduleEndingRecord.Endings.Count;j++)
                    {
                        var endKey = moduleEndingRecord.Endings[j];
                        // Endings are matched by GetEndingKey() against the recorded strings, and
                        // the first missing one stops the scan.
                        var endingDataF = moduleEndingNow.Endings.Find(o => o.GetEndingKey() == endKey);
                        if (endingDataF== null)
                        {
                            isMissed = true;
                            break;
                        }
                    }
                    if (!isMissed)
                    {
                        isAchievement = true;
                    }
                    if (isAchievement)
                    {
                        var achievementId = moduleEndingRecord.AchievementId;
                        // An achievement id that is absent from ResManager's table is skipped
                        // silently.
                        var gameAchievementTableData = Singleton<ResManager>.Instance.GameAchievementList.Find(o => o.Id == achievementId);
                        if (gameAchievementTableData != null)
                        {
                            // Unlocking needs an initialized Steam manager. If it is not ready,
                            // this call does nothing and nothing is queued, so the check has to
                            // run again later.
                            if (MonoSingleton<SteamRuntimeManager>.HasInstance && MonoSingleton<SteamRuntimeManager>.Instance.SteamManagerInitialized)
                            {
                                MonoSingleton<SteamRuntimeManager>.Instance.UnlockAchievement(gameAchievementTableData.SteamId);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same scheme as the ending check, but over mythical items: every item index in the module's
    /// record must be present in HallWorld's mythical item list, matched by Index. An empty
    /// moduleKey checks all recorded modules.
    /// </summary>
    public static void CheckModuleMythicalItemAchievement(string moduleKey="")
    {
        if (!Singleton<HallWorld>.HasInstance)
        {
            return;
        }
        var mythicalDatas = Singleton<HallWorld>.Instance.GetMythicalItemList();
        List<string> checkModules = new List<string>();
        if (string.IsNullOrEmpty(moduleKey))
        {
            if (BattleConfig.Instance.ModuleMythicalItemRecords!=null)
                BattleConfig.Instance.ModuleMythicalItemRecords.ForEach(o => checkModules.Add(o.ModuleKey));
        }
        else
        {
            checkModules.Add(moduleKey);
        }
        for (int i = 0; i < checkModules.Count; i++)
        {
            bool isAchievement = false;
            var _moduleKey = checkModules[i];
            if (BattleConfig.Instance.ModuleMythicalItemRecords != null)
            {
                var moduleMythicalRecord = BattleConfig.Instance.ModuleMythicalItemRecords.Find(o => o.ModuleKey == _moduleKey);
                if (moduleMythicalRecord != null && moduleMythicalRecord.MythicalItems != null && moduleMythicalRecord.MythicalItems.Count > 0)
                {
                    bool isMissed = false;
                    for (int j = 0; j < moduleMythicalRecord.MythicalItems.Count; j++)
                    {
                        int index = moduleMythicalRecord.MythicalItems[j];
                        // A single absent index, for example 3 missing from an owned set {1, 2},
                        // marks the record as missed and blocks the achievement.
                        var mythicalFirst = mythicalDatas.Find(o => o.Index == index);
                        if (mythicalFirst == null)
                        {
                            isMissed = true;
                            break;
                        }
                    }
                    if (!isMissed)
                    {
                        isAchievement = true;
                    }
                    if (isAchievement)
                    {
                        var achievementId = moduleMythicalRecord.AchievementId;
                        var gameAchievementTableData = Singleton<ResManager>.Instance.GameAchievementList.Find(o => o.Id == achievementId);
                        if (gameAchievementTableData != null)
                        {
                            if (MonoSingleton<SteamRuntimeManager>.HasInstance && MonoSingleton<SteamRuntimeManager>.Instance.SteamManagerInitialized)
                            {
                                MonoSingleton<SteamRuntimeManager>.Instance.UnlockAchievement(gameAchievementTableData.SteamId);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the crazy-trait wake achievement check from TraitHelper for each library role that has
    /// base data. It does nothing if the hall world, its hall data or its library is missing, and
    /// roles without BaseData are skipped.
    /// </summary>
    public static void CheckLibraryRolesWakeCrazyTraitsAchievement()
    {
        if (!Singleton<HallWorld>.HasInstance)
        {
            return;
        }
        if (Singleton<HallWorld>.Instance.HallData == null || Singleton<HallWorld>.Instance.HallData.HallLibrary == null)
        {
            return;
        }
        var list = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles;
        if (list != null)
        {
            for (int i=0;i< list.Count;i++)
            {
                var libraryRole = list[i];
                var baseData = libraryRole.BaseData;
                if (baseData != null)
                {
                    TraitHelper.CheckCrazyTraitWakeAchievements(baseData);
                }
            }
        }
    }

    /// <summary>
    /// Counts unlocked library partners and unlocks every count achievement whose threshold is
    /// reached. The thresholds are cumulative: 7 unlocked partners request the ids for 3 and 6, 15
    /// or more request all five, and fewer than 3 request none.
    /// </summary>
    public static void CheckLibraryParterUnlockCountAchievements()
    {
        if (!Singleton<HallWorld>.HasInstance)
        {
            return;
        }
        if (Singleton<HallWorld>.Instance.HallData == null || Singleton<HallWorld>.Instance.HallData.PartnerData == null)
        {
            return;
        }
        var list = Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners;
        if (list != null)
        {
            int unlockCount = 0;
            for (int i=0;i< list.Count;i++)
            {
                var partner = list[i];
                if (partner.Unlock)
                {
                    unlockCount++;
                }
            }
            List<int> achievementIds = new List<int>();
            // Each threshold is tested on its own rather than in an else chain, so every lower
            // milestone is requested again together with the highest one reached.
            if (unlockCount >= 3)//3个达成解锁成就任务
            {
                achievementIds.Add(GameConstants.UNLOCK_PARTNER_COUNT_3);
            }
            if (unlockCount >= 6)//6个达成解锁成就任务
            {
                achievementIds.Add(GameConstants.UNLOCK_PARTNER_COUNT_6);
            }
            if (unlockCount >= 9)//9个达成解锁成就任务
            {
                achievementIds.Add(GameConstants.UNLOCK_PARTNER_COUNT_9);
            }
            if (unlockCount >= 12)//12个达成解锁成就任务
            {
                achievementIds.Add(GameConstants.UNLOCK_PARTNER_COUNT_12);
            }
            if (unlockCount >= 15)//15个达成解锁成就任务
            {
                achievementIds.Add(GameConstants.UNLOCK_PARTNER_COUNT_15);
            }
            var gameAchievementTableDatas = Singleton<ResManager>.Instance.GameAchievementList;
            for(int i=0;i< achievementIds.Count;i++)
            {
                // Each id is looked up in ResManager's achievement table, and ids missing from the
                // table are skipped.
                var gameAchievementTableData = gameAchievementTableDatas.Find(o=> o.Id == achievementIds[i]);
                if (gameAchievementTableData != null)
                {
                    if (MonoSingleton<SteamRuntimeManager>.HasInstance && MonoSingleton<SteamRuntimeManager>.Instance.SteamManagerInitialized)
                    {
                        MonoSingleton<SteamRuntimeManager>.Instance.UnlockAchievement(gameAchievementTableData.SteamId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 临时记录steamId是否存在
    /// </summary>
    public static bool HaveTempSteamId()
    {
        // Looks for key TempSteamRecord in the ES3 file TempRecord. If the check throws, for
        // example on an unreadable file, that file under persistentDataPath is deleted and false
        // is returned, so later calls see no record instead of failing again.
        try
        {
            if (ES3.KeyExists("TempSteamRecord", "TempRecord"))
            {
                return true;
            }
            return false;
        }
        catch
        {
            // The path is built from persistentDataPath passed through GameHelper.ToUTF_8, plus
            // the file name used as the ES3 file argument.
            if (System.IO.File.Exists(GameHelper.ToUTF_8(Application.persistentDataPath) + "/TempRecord"))
                System.IO.File.Delete(GameHelper.ToUTF_8(Application.persistentDataPath) + "/TempRecord");
            return false;
        }
    }
    /// <summary>
    /// 获取临时记录的steamId
    /// </summary>
    public static string GetTempSteamId()
    {
        // Returns the stored temporary steam id, or "" when there is none. A read failure deletes
        // TempRecord the same way HaveTempSteamId does.
        try
        {
            if (ES3.KeyExists("TempSteamRecord", "TempRecord"))
            {
                return ES3.Load<string>("TempSteamRecord", "TempRecord");
            }
            return "";
        }
        catch
        {
            if (System.IO.File.Exists(GameHelper.ToUTF_8(Application.persistentDataPath) + "/TempRecord"))
                System.IO.File.Delete(GameHelper.ToUTF_8(Application.persistentDataPath) + "/TempRecord");
            return "";
        }
    }
    /// <summary>
    /// 记录临时steamId
    /// </summary>
    public static void SaveTempSteamRecord(string steamId)
    {
        // Null or empty ids are not written, so an existing temporary record cannot be replaced by
        // a blank one. Write errors are swallowed and, unlike the read paths, the file is not
        // deleted.
        if (!string.IsNullOrEmpty(steamId))
        {
            try
            {
                ES3.Save<string>("TempSteamRecord", steamId, "TempRecord");
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// steamId记录是否存在
    /// </summary>
    public static bool HaveSteamSaveRecords()
    {
        // Reports whether the SteamSaveRecord key exists in its file. Unlike the temporary-record
        // check, a failure here only returns false and leaves the file in place.
        try
        {
            if (ES3.KeyExists("SteamSaveRecord", "SteamSaveRecord"))
            {
                return true;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// 获取steamId记录
    /// </summary>
    public static List<string> GetSteamSaveRecords()
    {
        // Returns an empty list when no record exists or loading fails, so callers can iterate the
        // result without a null check.
        List<string> list = new List<string>();
        if (HaveSteamSaveRecords())
        {
            try
            {
                list = ES3.Load<List<string>>("SteamSaveRecord", "SteamSaveRecord");
            }
            catch
            {
            }
        }
        return list;
    }
    /// <summary>
    /// 添加steamId记录
    /// </summary>
    public static void AddToSteamSaveRecords(string steamId)
    {
        // Adds a steam id to the persisted list once. Null or empty ids are ignored.
        if (string.IsNullOrEmpty(steamId))
        {
            return;
        }
        try
        {
            if (ES3.KeyExists("SteamSaveRecord", "SteamSaveRecord"))
            {
                List<string> list = ES3.Load<List<string>>("SteamSaveRecord", "SteamSaveRecord");
                // An id already in the list causes no write, so repeated calls keep the file
                // unchanged.
                if (!list.Contains(steamId))
                {
                    list.Add(steamId);
                    ES3.Save<List<string>>("SteamSaveRecord", list, "SteamSaveRecord");
                }
            }
            else
            {
                // The first id creates the file with a one-element list.
                List<string> list = new List<string>();
                list.Add(steamId);
                ES3.Save<List<string>>("SteamSaveRecord", list, "SteamSaveRecord");
            }
        }
        catch
        {
            // On any failure the file is deleted and rewritten with only this id, so ids stored
            // earlier are lost. An exception from this second save is not caught and reaches the
            // caller.
            if (System.IO.File.Exists(GameHelper.ToUTF_8(Application.persistentDataPath) + "/SteamSaveRecord"))
                System.IO.File.Delete(GameHelper.ToUTF_8(Application.persistentDataPath) + "/SteamSaveRecord");
            List<string> list = new List<string>();
            list.Add(steamId);
            ES3.Save<List<string>>("SteamSaveRecord", list, "SteamSaveRecord");
        }
    }
}
