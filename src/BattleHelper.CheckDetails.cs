/*
 * Turns a role's check values into itemised lists of modifier entries that say where each change
 * to a check comes from. It also holds a few small battle helpers: mapping damage attributes to
 * attack effects, testing whether a value carries modifier sources, bumping world records for two
 * explore skills, and activating a single room. Source entries stored on a VariableData or
 * DiceVariableData are (key, amount) pairs. GetSourceKeyDetailData resolves each key against the
 * role's buffs, equipment, traits and skills, and the Get…Datas methods then merge entries that
 * share a SourceType and Id. Trait entries are folded into the base value by
 * CalculateCheckDetailBaseValue. GetValueChangeDetailList drops them and adds the situational
 * bonuses instead, so each trait counts once, in the base and not as a listed change.
 * GetDiceChangeDetailList builds the matching list of reward and punishment dice.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Game;
using GamePlayEvent;
using MOD;


public static partial class BattleHelper
{
    #region AttackEffect
    /// <summary>
    /// Converts the damage attributes into attack effect types in a fixed order. Bleed gets one
    /// entry per occurrence, so stacks are kept. Every other attribute gets at most one entry. For
    /// example, AddAttrs [Bleed, Poison, Bleed] gives [Bleed, Bleed, Poison]. A null data object or
    /// a null AddAttrs list gives an empty list, never null.
    /// </summary>
    public static List<EBattleAttackAddEffectType> GetBattleAttackEffectByDamageAttr(MOD.DamageData data)
    {
        if (data == null || data.AddAttrs == null)
        {
            return new List<EBattleAttackAddEffectType>();
        }

        List<EBattleAttackAddEffectType> result = new List<EBattleAttackAddEffectType>();
        if (data.AddAttrs.Contains(EDamageAttr.Bleed))
        {
            // Counts every Bleed occurrence, so two Bleed attributes produce two Bleed effects.
            var list = data.AddAttrs.FindAll(o => o == EDamageAttr.Bleed);
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(EBattleAttackAddEffectType.Bleed);
            }
        }

        // From here on, Contains makes each attribute add a single effect no matter how often it
        // repeats.
        if (data.AddAttrs.Contains(EDamageAttr.Blunt))
        {
            result.Add(EBattleAttackAddEffectType.Blunt);
        }

        if (data.AddAttrs.Contains(EDamageAttr.Fracture))
        {
            result.Add(EBattleAttackAddEffectType.Fracture);
        }

        if (data.AddAttrs.Contains(EDamageAttr.Perceive))
        {
            result.Add(EBattleAttackAddEffectType.Perceive);
        }

        if (data.AddAttrs.Contains(EDamageAttr.Poison))
        {
            result.Add(EBattleAttackAddEffectType.Poison);
        }

        if (data.AddAttrs.Contains(EDamageAttr.ArmorPiercing))
        {
            result.Add(EBattleAttackAddEffectType.ArmorPiercing);
        }

        if (data.AddAttrs.Contains(EDamageAttr.ArmorDestory))
        {
            result.Add(EBattleAttackAddEffectType.ArmorDestroy);
        }

        if (data.AddAttrs.Contains(EDamageAttr.Paralysis))
        {
            result.Add(EBattleAttackAddEffectType.Paralysis);
        }

        if (data.AddAttrs.Contains(EDamageAttr.BreakAction))
        {
            result.Add(EBattleAttackAddEffectType.BreakAction);
        }

        return result;
    }
    #endregion

    #region Helper
    /// <summary>
    /// Picks one tracked value from the role and reports whether it has any modifier sources. When
    /// sourceKey is given, it reports whether that particular key is among them. The checks run in
    /// the order attribute, explore skill, extra attribute, and each later match overwrites
    /// resultValue. So if several selectors are not None, the extra attribute wins over the skill,
    /// and the skill wins over the attribute. A null role or null role data returns false.
    /// </summary>
    public static bool HaveTrackSources(
        BattleRole role,
        EHeroAttribute attr,
        EExploreSkill skill,
        ERoleExtraAttribute extraAttr,
        string sourceKey = "")
    {
        if (role == null || role.Data == null)
        {
            return false;
        }
        // Starts from a fresh instance so that, when nothing matches, the source check below still
        // has an object to read.
        VariableData<int> resultValue = new VariableData<int>();
        if (attr != EHeroAttribute.None)
        {
            if (role.Data.Attribute != null && role.Data.Attribute.AttrDict != null
                && role.Data.Attribute.AttrDict.ContainsKey(attr))
            {
                resultValue = role.Data.Attribute.AttrDict[attr];
            }
        }

        if (skill != EExploreSkill.None)
        {
            if (role.Data.RoleSkills != null)
            {
                // Takes the first skill entry of the requested type; any later duplicates are
                // ignored.
                var skillData = role.Data.RoleSkills.Find(o => o.SkillType == skill);
                if (skillData != null)
                {
                    resultValue = skillData.SkillValue;
                }
            }
        }

        if (extraAttr != ERoleExtraAttribute.None)
        {
            if (extraAttr == ERoleExtraAttribute.CurrentHp)
            {
                resultValue = role.Data.Hp;
            }
            else if (extraAttr == ERoleExtraAttribute.CurrentMp)
            {
                resultValue = role.Data.Mp;
            }
            else if (extraAttr == ERoleExtraAttribute.CurrentSan)
            {
                resultValue = role.Data.San;
            }
            else if (extraAttr == ERoleExtraAttribute.Dodge)
            {
                resultValue = role.Data.ExtraDodgeValue;
            }
            else if (extraAttr == ERoleExtraAttribute.Armor)
            {
                resultValue = role.Data.Armor;
            }
            else if (extraAttr == ERoleExtraAttribute.Luck)
            {
                resultValue = role.Data.Luck;
            }
            else 
            {
                // Other extra attributes are only available as a plain value, so that value is
                // wrapped in a new VariableData through Assign.
                resultValue = new VariableData<int>();
                resultValue.Assign(role.Data.GetRoleExtraAttrValue(extraAttr));
            }
        }

        // A missing or empty source list returns false even when a key was asked for.
        if (resultValue._sources != null && resultValue._sources.Count > 0)
        {
            // An empty key means "any source at all".
            if (string.IsNullOrEmpty(sourceKey))
            {
                return true;
            }

            return resultValue.HaveKey(sourceKey);
        }
        return false;
    }

    /// <summary>
    /// Looks through the hero team for the first role whose unlocked career battle skill is one of
    /// two specific explore skills. It then adds one to the matching world record. The loop stops
    /// at the first such role, so at most one of the two records is incremented per call.
    /// </summary>
    public static async Task AddExploreSkillGetClueCharge()
    {
        List<BattleRole> team = GetHeroTeamRoleList();
        bool haveCareerSkill_1 = false;
        bool haveCareerSkill_2 = false;
        for (int i = 0; i < team.Count; i++)
        {
            // Per-role flag that ends the team scan as soon as one qualifying role is found.
            bool exist = false;
            BattleRole role = team[i];
            if (role.Data != null && role.Data.Career != null && role.Data.CareerUnlockRecord != null
                && role.Data.CareerUnlockRecord.BattleSkillUnlockRecord != null
                && role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.IsUnlock
                && role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex > 0)
            {
                MOD.SpecialSkillUnlockData battleSkillData = null;
                // UnlockIndex picks one of three career skill slots. Any index other than 1, 2 or
                // 3 leaves the data null, and the role is skipped.
                switch (role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex)
                {
                    case 1:
                        battleSkillData = role.Data.Career.UnlockSpecialSkillData1;
                        break;
                    case 2:
                        battleSkillData = role.Data.Career.UnlockSpecialSkillData2;
                        break;
                    case 3:
                        battleSkillData = role.Data.Career.UnlockSpecialSkillData3;
                        break;
                }

                if (battleSkillData != null)
                {
                    if (battleSkillData.IsExploreSkill)
                    {
                        if (battleSkillData.ExploreSkillId == GameConstants.ANALYSIS_EXPLORE_SKILL_ID)
                        {
                            haveCareerSkill_1 = true;
                            exist = true;
                        }
                        else if (battleSkillData.ExploreSkillId == GameConstants.TRADE_IN_EXPLORE_SKILL_ID)
                        {
                            haveCareerSkill_2 = true;
                            exist = true;
                        }
                    }
                }
            }

            // Stopping here means that if an earlier role has the analysis skill and a later one
            // has the trade-in skill, only the analysis record is incremented.
            if (exist)
            {
                break;
            }
        }

        if (haveCareerSkill_1)
        {
            // SaveRecord returns the world record entry, and its Value is raised by exactly one
            // per qualifying call.
            var recodeData = RecordHelper.SaveRecord(GameConstants.ANALYSIS_RECORD_KEY, GamePlayEvent.Record.ERecordType.World, null);
            recodeData.Value += 1;
        }

        if (haveCareerSkill_2)
        {
            var recodeData = RecordHelper.SaveRecord(GameConstants.TRADEIN_RECORD_KEY, GamePlayEvent.Record.ERecordType.World, null);
            recodeData.Value += 1;
        }
    }

    /// <summary>
    /// Makes the entity's room the only active room. It turns off every other room that is
    /// currently active and then turns on the entity's room if it is not already on.
    /// </summary>
    public static void ActiveTargetRoom(this MOD_Entity_BaseUnit baseEntity)
    {
        List<MOD.BattleRoom> list = WorldContent.Rooms.Where(o => o.IsActive).ToList();
        // Removing the entity's own room first keeps it from being switched off and then straight
        // back on.
        list.Remove(baseEntity.Room);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(false);
        }

        // SetActive(true) is only called on a change, so a room that is already active is left as
        // it is.
        if (!baseEntity.Room.IsActive)
        {
            baseEntity.Room.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true only for the two buff ids listed here; every other id returns false.
    /// </summary>
    public static bool IsActionClearBuff(int buffId)
    {
        if (buffId == GameConstants.COMA_BUFF_ID || buffId == GameConstants.DREAM_CONVERT_BUFF_ID)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works out the base value of a check. A fixed value is returned as it is. Otherwise the
    /// result is _baseValue plus the sum of all Trait entries in detailDatas, clamped to the min
    /// and max when bounds exist. For example, a base of 40 with traits of +5 and -10 gives 35, and
    /// with bounds 0..30 it becomes 30. Non-trait entries never affect this result. data is
    /// dereferenced without a null check, so it must not be null.
    /// </summary>
    public static int CalculateCheckDetailBaseValue(List<MOD.CheckDetailData> detailDatas, VariableData<int> data)
    {
        int finalResult = 0;
        if (data.IsFixedValue)
        {
            finalResult = data.Value;
        }
        else 
        {
            List<MOD.CheckDetailData> traits = new List<MOD.CheckDetailData>();
            if (detailDatas != null && detailDatas.Count > 0)
            {
                // Only trait-sourced entries are kept; buffs, equipment and the rest are reported
                // separately as change lines.
                traits = detailDatas.Where(o => o.SourceType == MOD.ESourceType.Trait).ToList();
            }
                
            int traitsValue = 0;
            if (traits != null && traits.Count > 0)
            {
                for (int i = 0; i < traits.Count; i++)
                {
                    traitsValue += traits[i].ChangeValue;
                }
            }

            // Traits are added before clamping, so a large trait bonus cannot push the base past
            // the maximum.
            int result = data._baseValue + traitsValue;
            if (data._isExitMinMax)
            {
                int min = data._minValue;
                int max = data.MaxValue;
                result = Mathf.Clamp(result, min, max);
            }

            finalResult = result;
        }
        return finalResult;
    }

    /// <summary>
    /// Resolves each (key, amount) pair in the value's sources into a detail entry and merges
    /// entries that have the same SourceType and Id by adding their amounts. For example, two
    /// sources from the same buff of +10 and +5 become one Buff entry of +15. A fixed value returns
    /// an empty list. Other and CareerFocusSkill entries get no Id from the resolver, so entries of
    /// one such type collapse into a single summed line.
    /// </summary>
    public static List<MOD.CheckDetailData> GetSourceDetailValueDatas(BattleRole role, VariableData<int> data)
    {
        List<MOD.CheckDetailData> valueChangeList = new List<MOD.CheckDetailData>();
        if (!data.IsFixedValue && data._sources != null && data._sources.Count > 0)
        {
            for (int i = 0; i < data._sources.Count; i++)
            {
                var datail = GetSourceKeyDetailData(role, data._sources[i].Key, data._sources[i].Value);
                // A null result (null role or empty key) is dropped, so that source does not
                // appear in the list.
                if (datail != null && datail.SourceType != MOD.ESourceType.None)
                {
                    var findData = valueChangeList.Find(o => o.SourceType == datail.SourceType && o.Id == datail.Id);
                    if (findData != null)
                    {
                        // Merging changes the entry already in the list; every entry comes freshly
                        // built from GetSourceKeyDetailData, so the stored source pairs themselves
                        // stay untouched.
                        findData.ChangeValue += datail.ChangeValue;
                    }
                    else
                    {
                        valueChangeList.Add(datail);
                    }
                }
            }
        }

        return valueChangeList;
    }

    /// <summary>
    /// Works like GetSourceDetailValueDatas but on the sources of the maximum value. It does not
    /// look at IsFixedValue, so a fixed value can still report maximum-value sources.
    /// </summary>
    public static List<MOD.CheckDetailData> GetMaxSourceDetailValueDatas(BattleRole role, VariableData<int> data)
    {
        List<MOD.CheckDetailData> maxValueChangeList = new List<MOD.CheckDetailData>();
        if (data._maxSources != null && data._maxSources.Count > 0)
        {
            for (int i = 0; i < data._maxSources.Count; i++)
            {
                var datail = GetSourceKeyDetailData(role, data._maxSources[i].Key, data._maxSources[i].Value);
                if (datail != null && datail.SourceType != MOD.ESourceType.None)
                {
                    var findData = maxValueChangeList.Find(o => o.SourceType == datail.SourceType && o.Id == datail.Id);
                    if (findData != null)
                    {
                        findData.ChangeValue += datail.ChangeValue;
                    }
                    else
                    {
                        maxValueChangeList.Add(datail);
                    }
                }
            }
        }

        return maxValueChangeList;
    }

    /// <summary>
    /// Builds the dice-count modifier list from both the lasting and the temporary extra-dice
    /// sources. Both loops merge into the same list. For example, a buff giving +1 die among the
    /// lasting sources and +1 among the temporary ones shows up as a single +2 entry.
    /// </summary>
    public static List<MOD.CheckDetailData> GetSourceDetailDiceDatas(BattleRole role, DiceVariableData data)
    {
        List<MOD.CheckDetailData> valueChangeList = new List<MOD.CheckDetailData>();
        if (data._exDiceSources != null && data._exDiceSources.Count > 0)
        {
            for (int i = 0; i < data._exDiceSources.Count; i++)
            {
                var datail = GetSourceKeyDetailData(role, data._exDiceSources[i].Key, data._exDiceSources[i].Value);
                if (datail != null && datail.SourceType != MOD.ESourceType.None)
                {
                    var findData = valueChangeList.Find(o => o.SourceType == datail.SourceType && o.Id == datail.Id);
                    if (findData != null)
                    {
                        findData.ChangeValue += datail.ChangeValue;
                    }
                    else
                    {
                        valueChangeList.Add(datail);
                    }
                }
            }
        }

        if (data._tmpExDiceSources != null && data._tmpExDiceSources.Count > 0)
        {
            for (int i = 0; i < data._tmpExDiceSources.Count; i++)
            {
                var datail = GetSourceKeyDetailData(role, data._tmpExDiceSources[i].Key, data._tmpExDiceSources[i].Value);
                if (datail != null && datail.SourceType != MOD.ESourceType.None)
                {
                    var findData = valueChangeList.Find(o => o.SourceType == datail.SourceType && o.Id == datail.Id);
                    if (findData != null)
                    {
                        findData.ChangeValue += datail.ChangeValue;
                    }
                    else
                    {
                        valueChangeList.Add(datail);
                    }
                }
            }
        }

        return valueChangeList;
    }

    /// <summary>
    /// Finds what a source key belongs to and wraps it, together with the change amount, in a new
    /// detail entry. Lookups run in a fixed priority order: buffs, the two career focus-skill keys,
    /// weapons, equipment, traits, battle skills, then magic skills. The first match wins, and a
    /// key matching nothing becomes Other, so a non-null result never has SourceType None. A null
    /// role or empty key returns null. role.Data is used without a null check.
    /// </summary>
    public static MOD.CheckDetailData GetSourceKeyDetailData(BattleRole role, string sourceKey, int changeValue)
    {
        if (role == null || string.IsNullOrEmpty(sourceKey))
        {
            return null;
        }

        MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
        checkDetailData.ChangeValue = changeValue;
        // Buffs are checked first, so a key shared by a buff and an item counts as the buff.
        if (role.Data.BuffList != null)
        {
            var buff = role.Data.BuffList.Find(o => o.SourceKey == sourceKey);
            if (buff != null)
            {
                checkDetailData.SourceType = MOD.ESourceType.Buff;
                checkDetailData.Id = buff.Id;
                checkDetailData.BuffData = buff;
            }
        }

        if (checkDetailData.SourceType == MOD.ESourceType.None)
        {
            if (role.Data.Career != null)
            {
                // Focus-skill keys are recognised only when the role has a career, and no Id or
                // data object is attached to them.
                if (sourceKey == GameConstants.FOCUS_SKILL_1_VALUE_CHANGE_SOURCE_KEY || sourceKey == GameConstants.FOCUS_SKILL_2_VALUE_CHANGE_SOURCE_KEY)
                {
                    checkDetailData.SourceType = MOD.ESourceType.CareerFocusSkill;
                }
            }
        }

        if (checkDetailData.SourceType == MOD.ESourceType.None && role.Data.Weapons != null)
        {
            // Weapons are searched before the general equipment list; both are reported as Equip
            // with the item attached.
            var weapon = role.Data.Weapons.Find(o => o != null && o.SourceKey == sourceKey);
            if (weapon != null)
            {
                checkDetailData.SourceType = MOD.ESourceType.Equip;
                checkDetailData.Id = weapon.Id;
                checkDetailData.EquipData = weapon;
            }
        }

        if (checkDetailData.SourceType == MOD.ESourceType.None && role.Data.Equips != null)
        {
            var equip = role.Data.Equips.Find(o => o != null && o.SourceKey == sourceKey);
            if (equip != null)
            {
                checkDetailData.SourceType = MOD.ESourceType.Equip;
                checkDetailData.Id = equip.Id;
                checkDetailData.EquipData = equip;
            }
        }

        if (checkDetailData.SourceType == MOD.ESourceType.None && role.Data.Traits != null)
        {
            var trait = role.Data.Traits.Find(o => o != null && o.SourceKey == sourceKey);
            if (trait != null)
            {
                checkDetailData.SourceType = MOD.ESourceType.Trait;
                checkDetailData.Id = trait.Id;
                checkDetailData.TraitData = trait;
            }
        }

        if (checkDetailData.SourceType == MOD.ESourceType.None && role.Data.BattleSkills != null)
        {
            var battleSkill = role.Data.BattleSkills.Find(o => o != null && o.SourceKey == sourceKey);
            if (battleSkill != null)
            {
                checkDetailData.SourceType = MOD.ESourceType.BattleSkill;
                checkDetailData.Id = battleSkill.Id;
                checkDetailData.BattleSkillData = battleSkill;
            }
        }

        if (checkDetailData.SourceType == MOD.ESourceType.None && role.Data.MagicSkills != null)
        {
            var magicSkill = role.Data.MagicSkills.Find(o => o != null && o.SourceKey == sourceKey);
            if (magicSkill != null)
            {
                // Magic skills are also labelled BattleSkill; they are told apart from battle
                // skills by MagicSkillData being set instead of BattleSkillData.
                checkDetailData.SourceType = MOD.ESourceType.BattleSkill;
                checkDetailData.Id = magicSkill.Id;
                checkDetailData.MagicSkillData = magicSkill;
            }
        }

        // Unmatched keys still produce an entry, so every listed source amount stays visible as an
        // "Other" line.
        if (checkDetailData.SourceType == MOD.ESourceType.None)
        {
            checkDetailData.SourceType = MOD.ESourceType.Other;
        }

        return checkDetailData;
    }

    /// <summary>
    /// Gives the final base value of a check. A positive overrideValue replaces the computed base.
    /// Otherwise the base comes from CalculateCheckDetailBaseValue, and for extra-attribute check
    /// 118 the role's base dodge is added and then bounded. The result is multiplied by checkRatio
    /// and truncated. For example, a computed 20 plus a base dodge of 30 with a maximum of 45 gives
    /// 45, and a ratio of 0.5 gives 22. A null role or a value type of None returns 0.
    /// </summary>
    public static int GetFinalCheckDetailBaseValue(BattleRole role, EDiceValueType valueType, int checkId, VariableData<int> valueData, int overrideValue = 0, float checkRatio = 1)
    {
        if (role == null || valueType == EDiceValueType.None)
        {
            return 0;
        }

        // Built even when an override is used, but only its trait entries matter to the base
        // calculation.
        List<MOD.CheckDetailData> valueChangeList = GetSourceDetailValueDatas(role, valueData);
        int result = 0;
        // Zero or negative overrides are ignored, so an override cannot force a base of 0.
        if (overrideValue > 0)
        {
            result = overrideValue;
        }
        else 
        {
            result = CalculateCheckDetailBaseValue(valueChangeList, valueData);
            if (valueType == EDiceValueType.ExtraAttr)
            {
                if (checkId == 118)
                {
                    // These three role types are capped at MaxDodgeValue; all other roles are only
                    // floored at 0, with no upper bound.
                    if (role.Data.RoleType == ERoleType.Human || role.Data.RoleType == ERoleType.Investigator
                        || role.Data.RoleType == ERoleType.Partner)
                    {
                        int maxValue = role.Data.MaxDodgeValue.Value;
                        result = Mathf.Max(0, Mathf.Min((role.Data.BaseDodgeValue + result), maxValue));
                    }
                    else
                    {
                        result = Mathf.Max(0, (role.Data.BaseDodgeValue + result));
                    }
                }
            }
        }

        // The cast truncates toward zero, so a ratio result of 22.5 becomes 22.
        return (int)(result * checkRatio);
    }

    /// <summary>
    /// Builds the visible percentage modifiers for a check. These are the non-trait source entries
    /// followed by situational entries: a fixed skill result, trait effects, a unite-skill or
    /// sanity line, a selection bonus and a luck-attack bonus. A fixed value gets only the source
    /// entries. The order of steps matters, because the luck-attack Result1 bonus is computed from
    /// the entries already in the list at that point. A null role returns an empty list.
    /// </summary>
    public static List<MOD.CheckDetailData> GetValueChangeDetailList(
        BattleRole role, VariableData<int> data, MOD.CheckDetailAdditionalData addData, int baseValue, bool isDodgeCheck = false)
    {
        if (role == null)
        {
            return new List<MOD.CheckDetailData>();
        }

        // Trait entries are removed because CalculateCheckDetailBaseValue has already added them
        // to the base value.
        List<MOD.CheckDetailData> valueChangeList = GetSourceDetailValueDatas(role, data).Where(o => o.SourceType != MOD.ESourceType.Trait).ToList();
        if (!data.IsFixedValue)
        {
            if (addData != null)
            {
                if (addData.BattleSkillData != null || addData.MagicSkillData != null)
                {
                    // Fixed skill results are only looked up during battle.
                    if (IsInBattle)
                    {
                        EDiceResult skillResult = EDiceResult.None;
                        string resultSourceKey = "";
                        if (addData.BattleSkillData != null)
                        {
                            skillResult = role.GetBattleSkillFixedResult(addData.BattleSkillData.Id, false, addData.BattleSkillData.IsMonsterSkill);
                            resultSourceKey = role.GetBattleSkillFixedResultDataSourceKey(addData.BattleSkillData.Id, false, addData.BattleSkillData.IsMonsterSkill);
                        }
                        else if (addData.MagicSkillData != null)
                        {
                            skillResult = role.GetBattleSkillFixedResult(addData.MagicSkillData.Id, true, false);
                            resultSourceKey = role.GetBattleSkillFixedResultDataSourceKey(addData.MagicSkillData.Id, true, false);
                        }

                        // If there is no forced result, a skip-dice effect on the skill counts as
                        // a Success, and its own source key is used.
                        if (skillResult == EDiceResult.None)
                        {
                            bool haveSkipDiceRoll = false;
                            if (addData.BattleSkillData != null)
                            {
                                haveSkipDiceRoll = role.HaveBattleSkillSkipDiceData(addData.BattleSkillData.Id, false, addData.BattleSkillData.IsMonsterSkill);
                                resultSourceKey = role.GetBattleSkillSkipDiceDataSourceKey(addData.BattleSkillData.Id, false, addData.BattleSkillData.IsMonsterSkill);
                            }
                            else if (addData.MagicSkillData != null)
                            {
                                haveSkipDiceRoll = role.HaveBattleSkillSkipDiceData(addData.MagicSkillData.Id, true, false);
                                resultSourceKey = role.GetBattleSkillSkipDiceDataSourceKey(addData.MagicSkillData.Id, true, false);
                            }

                            if (haveSkipDiceRoll)
                            {
                                skillResult = EDiceResult.Success;
                            }    
                        }

                        if (skillResult != EDiceResult.None)
                        {
                            int changeValue = 0;
                            // Results at or above Success add +100 and anything lower adds -100.
                            // This shows the outcome as a large modifier, and the forced result is
                            // also stored on the entry.
                            if (GetLevel(skillResult) >= GetLevel(EDiceResult.Success))
                            {
                                changeValue = 100;
                            }
                            else
                            {
                                changeValue = -100;
                            }

                            // The entry is tied to the key that produced the forced result; an
                            // empty key resolves to null and nothing is added.
                            var detail = GetSourceKeyDetailData(role, resultSourceKey, changeValue);
                            if (detail != null)
                            {
                                detail.FixedSkillResult = skillResult;
                                valueChangeList.Add(detail);
                            }
                        }
                    }

                }
            }

            if (addData != null && addData.IsSkillCompareCheck)
            {
                // The MUPPET trait affects only skill-comparison checks: -10 when Wake and +10
                // when Sleepy. In any other state the entry is still added, with ChangeValue left
                // at its default.
                if (TraitHelper.HaveTrait(role, GameConstants.MUPPET_ID))
                {
                    MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                    checkDetailData.SourceType = MOD.ESourceType.Trait;
                    checkDetailData.Id = GameConstants.MUPPET_ID;
                    var muppet = TraitHelper.GetTraitData(role, GameConstants.MUPPET_ID);
                    switch (muppet.CurrentState)
                    {
                        case ETraitState.Wake:
                            checkDetailData.ChangeValue = -10;
                            break;
                        case ETraitState.Sleepy:
                            checkDetailData.ChangeValue = 10;
                            break;
                    }
                    checkDetailData.TraitData = muppet;
                    valueChangeList.Add(checkDetailData);
                }
            }

            if (addData != null)
            {
                if (TraitHelper.HaveTrait(role, GameConstants.SAVE_SOUL_TRAIT_ID))
                {
                    if (IsInBattle)
                    {
                        // Applies only while the battle panel is in action or target selection
                        // with an action chosen, and never for Throw.
                        if ((PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionSelect
                            || PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.TargetSelect) &&
                            PrefabSingleton<UIBattlePanel>.Instance.CurActionType != EBattleActionType.None &&
                             PrefabSingleton<UIBattlePanel>.Instance.CurActionType != EBattleActionType.Throw)
                        {
                            var saveSoul = TraitHelper.GetTraitData(role, GameConstants.SAVE_SOUL_TRAIT_ID);
                            if (saveSoul.CurrentState == ETraitState.Sleepy)
                            {
                                int pCount = 0;
                                // Called right before PriorToSelfEnemyCount is read; the bonus is
                                // 10 per counted enemy, so 3 enemies give +30.
                                FightContent.CheckActionSequence();
                                pCount = role.PriorToSelfEnemyCount;
                                if (pCount > 0)
                                {
                                    MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                                    checkDetailData.SourceType = MOD.ESourceType.Trait;
                                    checkDetailData.Id = GameConstants.SAVE_SOUL_TRAIT_ID;
                                    checkDetailData.ChangeValue = 10 * pCount;
                                    checkDetailData.TraitData = saveSoul;
                                    valueChangeList.Add(checkDetailData);
                                }
                            }
                        }
                    }
                }
            }

            // A unite-skill check adds the partner skill's value as its own line. Because of the
            // else-if, such a check never also gets the sanity line below.
            if (addData != null && addData.UniteSkill != EExploreSkill.None)
            {
                MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                checkDetailData.SourceType = MOD.ESourceType.UniteSkillCheck;
                checkDetailData.Id = (int)addData.UniteSkill;
                checkDetailData.ChangeValue = role.Data.GetSkillValue(addData.UniteSkill);
                checkDetailData.UniteSkill = addData.UniteSkill;
                valueChangeList.Add(checkDetailData);
            }
            else if (addData != null && addData.IsSkillCheck)
            {
                int changeValue = role.Data.GetSanChange();
                // A sanity line is added only when the role has a sanity state and GetSanChange is
                // non-zero; the state picks the label and the amount comes from GetSanChange.
                if (role.Data.SanState != ESanState.None && changeValue != 0)
                {
                    MOD.CheckDetailData sanState = new MOD.CheckDetailData();
                    switch (role.Data.SanState)
                    {
                        case ESanState.Full:
                            sanState.SourceType = MOD.ESourceType.SanFull;
                            break;
                        case ESanState.Weak:
                            sanState.SourceType = MOD.ESourceType.SanWeak;
                            break;
                        case ESanState.Collapse:
                            sanState.SourceType = MOD.ESourceType.SanCollapse;
                            break;
                    }

                    sanState.ChangeValue = changeValue;
                    valueChangeList.Add(sanState);
                }
            }

            if (addData != null && addData.SelectData != null)
            {
                // The selection bonus depends on SelectState; a positive amount is labelled as a
                // bonus and a negative one as a punishment.
                int extraDiceValue = addData.SelectData.UseCheck.ExtraDiceValue.GetValue(addData.SelectState);
                if (extraDiceValue != 0)
                {
                    MOD.CheckDetailData select = new MOD.CheckDetailData();
                    select.SourceType = extraDiceValue > 0 ? MOD.ESourceType.SelectExtraDiceValue : MOD.ESourceType.SelectExtraPunishValue;
                    select.ChangeValue = extraDiceValue;
                    valueChangeList.Add(select);
                }
            }

            if (addData != null && addData.LuckAtkType != MOD.ELuckAtkResultType.None)
            {
                MOD.CheckDetailData luckAtk = new MOD.CheckDetailData();
                luckAtk.SourceType = MOD.ESourceType.LuckAtk;
                switch (addData.LuckAtkType)
                {
                    case MOD.ELuckAtkResultType.Result1:
                        // Result1 gives max(0, ceil(LuckAtkBaseValue - LuckAtkBaseRatio × current
                        // final value)). With a base of 50 and a ratio of 0.5, a final value of 60
                        // gives +20, and 120 gives 0. Result2 is a flat +20, and other types add
                        // nothing here.
                        int finalCheckValue = GetFinalCheckValue(role, data, baseValue, valueChangeList, isDodgeCheck);
                        luckAtk.ChangeValue = Mathf.Max(0, Mathf.CeilToInt(BattleConfig.Instance.LuckAtkBaseValue - BattleConfig.Instance.LuckAtkBaseRatio * finalCheckValue));
                        valueChangeList.Add(luckAtk);
                        break;
                    case MOD.ELuckAtkResultType.Result2:
                        luckAtk.ChangeValue = 20;
                        valueChangeList.Add(luckAtk);
                        break;
                }
            }

           
        }
        return valueChangeList;

    }

    /// <summary>
    /// Builds the reward and punishment dice modifiers for a check. The list starts from the
    /// extra-dice source entries and then adds sanity, buff, skill-prediction, escape, trait,
    /// equipment, selection and luck-attack lines. Last comes one Other line holding the raw
    /// extra-dice counts. A null role returns an empty list.
    /// </summary>
    public static List<MOD.CheckDetailData> GetDiceChangeDetailList(
        BattleRole role, EDiceValueType valueType, int checkId, DiceVariableData data, MOD.CheckDetailAdditionalData addData)
    {
        if (role == null)
        {
            return new List<MOD.CheckDetailData>();
        }

        List<MOD.CheckDetailData> valueChangeList = GetSourceDetailDiceDatas(role, data);
        // Sanity collapse takes one die away, but only on skill checks.
        if (role.Data != null && role.Data.SanState == ESanState.Collapse && addData != null && addData.IsSkillCheck)
        {
            MOD.CheckDetailData sanCollapse = new MOD.CheckDetailData();
            sanCollapse.SourceType = MOD.ESourceType.SanCollapse;
            sanCollapse.ChangeValue = -1;
            valueChangeList.Add(sanCollapse);
        }

        // The HYSTERIC buff adds a die only on skill checks while sanity is Full.
        if (role.Data != null && role.Data.SanState == ESanState.Full && addData != null
            && addData.IsSkillCheck && BuffHelper.HaveBuff(role, GameConstants.HYSTERIC_BUFF_ID))
        {
            MOD.CheckDetailData hysteric = new MOD.CheckDetailData();
            hysteric.SourceType = MOD.ESourceType.Buff;
            hysteric.Id = GameConstants.HYSTERIC_BUFF_ID;
            hysteric.ChangeValue = 1;
            hysteric.BuffData = BuffHelper.GetBuff(role, GameConstants.HYSTERIC_BUFF_ID);
            valueChangeList.Add(hysteric);
        }

        if (IsInBattle)
        {
            // Skill prediction dice, ATTACK_PREPARE and BACK_POS are shown only while the battle
            // panel is in action or target selection.
            if (PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionSelect || PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.TargetSelect)
            {
                if (addData != null)
                {
                    int skillDiceValue = 0;
                    int skillId = 0;
                    bool isDamage = false;
                    if (addData.BattleSkillData != null)
                    {
                        skillDiceValue = addData.BattleSkillData.GetSkillPredictionRewardOrPunishDiceCount(valueType, checkId);
                        skillId = addData.BattleSkillData.Id;
                        // A battle skill counts as damaging when its type is Attack or All; a
                        // magic skill counts when its config type is Attack.
                        isDamage = addData.BattleSkillData.SkillType == Game.SkillData.ESkillType.Attack || addData.BattleSkillData.SkillType == Game.SkillData.ESkillType.All;
                    }
                    else if (addData.MagicSkillData != null)
                    {
                        skillDiceValue = addData.MagicSkillData.GetSkillPredictionRewardOrPunishDiceCount(valueType, checkId);
                        skillId = addData.MagicSkillData.Id;
                        isDamage = addData.MagicSkillData.Config != null && addData.MagicSkillData.Config.Type == MOD.EMagicType.Attack;
                    }
                    if (skillDiceValue != 0)
                    {
                        MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                        checkDetailData.SourceType = MOD.ESourceType.BattleSkill;
                        checkDetailData.Id = skillId;
                        checkDetailData.ChangeValue = skillDiceValue;
                        if (addData.BattleSkillData != null)
                        {
                            checkDetailData.BattleSkillData = addData.BattleSkillData;
                        }
                        else if (addData.MagicSkillData != null)
                        {
                            checkDetailData.MagicSkillData = addData.MagicSkillData;
                        }

                        valueChangeList.Add(checkDetailData);
                    }
                    // ATTACK_PREPARE adds +1 die only for damaging skills.
                    if (BuffHelper.HaveBuff(role, GameConstants.ATTACK_PREPARE_BUFF_ID) && isDamage)
                    {
                        MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                        checkDetailData.SourceType = MOD.ESourceType.Buff;
                        checkDetailData.Id = GameConstants.ATTACK_PREPARE_BUFF_ID;
                        checkDetailData.ChangeValue = 1;
                        checkDetailData.BuffData = BuffHelper.GetBuff(role, GameConstants.ATTACK_PREPARE_BUFF_ID);
                        valueChangeList.Add(checkDetailData);
                    }
                }
                // BACK_POS takes away a die even when there is no additional data, and the entry
                // is marked as a reduction.
                if (BuffHelper.HaveBuff(role, GameConstants.BACK_POS_BUFF_ID))
                {
                    MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                    checkDetailData.SourceType = MOD.ESourceType.Buff;
                    checkDetailData.Id = GameConstants.BACK_POS_BUFF_ID;
                    checkDetailData.ChangeValue = -1;
                    checkDetailData.IsReduceDice = true;
                    checkDetailData.BuffData = BuffHelper.GetBuff(role, GameConstants.BACK_POS_BUFF_ID);
                    valueChangeList.Add(checkDetailData);
                }
            }
        }

        if (IsInBattle)
        {
            if (addData != null && addData.BattleSkillData != null)
            {
                // Only the player's escape skill benefits: each layer of the escape-preparation
                // buff adds one die, so 3 layers give +3.
                if (!addData.BattleSkillData.IsMonsterSkill && addData.BattleSkillData.Id == GameConstants.ESCAPE_SKILL_ID)
                {
                    var buff = BuffHelper.GetBuff(role, GameConstants.PREPARE_ESCAPE_BUFF_ID);
                    if (buff != null && buff.CurLayer > 0)
                    {
                        MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                        checkDetailData.SourceType = MOD.ESourceType.Buff;
                        checkDetailData.Id = GameConstants.PREPARE_ESCAPE_BUFF_ID;
                        checkDetailData.ChangeValue = buff.CurLayer;
                        checkDetailData.BuffData = BuffHelper.GetBuff(role, GameConstants.PREPARE_ESCAPE_BUFF_ID);
                        valueChangeList.Add(checkDetailData);
                    }
                }
            }
        }

        // The NEGATIVE trait costs two dice on Skill and Unite checks, but only while the trait is
        // Wake and sanity is Full.
        if (valueType == EDiceValueType.Skill || valueType == EDiceValueType.Unite)
        {
            if (TraitHelper.HaveTrait(role, GameConstants.NEGATIVE_TRAIT_ID))
            {
                var negative = TraitHelper.GetTraitData(role, GameConstants.NEGATIVE_TRAIT_ID);
                if (negative.CurrentState == ETraitState.Wake && role.Data.SanState == ESanState.Full)
                {
                    MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
                    checkDetailData.SourceType = MOD.ESourceType.Trait;
                    checkDetailData.Id = GameConstants.NEGATIVE_TRAIT_ID;
                    checkDetailData.ChangeValue = -2;
                    checkDetailData.TraitData = negative;
                    valueChangeList.Add(checkDetailData);
                }
            }
        }

        // Protective clothing takes away one die only when the role has both the buff and the
        // matching item equipped.
        MOD_Dynamic_Item dynamicProtectiveItem = role.Data.Equips.Find(o => o != null && o.Id == GameConstants.PROTECTIVE_CLOTHING_ITEM_ID);
        if (BuffHelper.HaveBuff(role, GameConstants.PROTECTIVE_CLOTHING_BUFF_ID) && dynamicProtectiveItem != null)
        {
            MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
            checkDetailData.SourceType = MOD.ESourceType.Equip;
            checkDetailData.Id = GameConstants.PROTECTIVE_CLOTHING_ITEM_ID;
            checkDetailData.ChangeValue = -1;
            checkDetailData.IsReduceDice = true;
            checkDetailData.EquipData = dynamicProtectiveItem;
            valueChangeList.Add(checkDetailData);
        }

        if (addData != null && addData.SelectData != null)
        {
            // Unlike the percentage list, the dice entry uses the plain DiceCount and ignores the
            // selection state.
            int extraDiceValue = addData.SelectData.UseCheck.ExtraDiceValue.DiceCount;
            if (extraDiceValue != 0)
            {
                MOD.CheckDetailData select = new MOD.CheckDetailData();
                select.SourceType = extraDiceValue > 0 ? MOD.ESourceType.SelectExtraDiceValue : MOD.ESourceType.SelectExtraPunishValue;
                select.ChangeValue = extraDiceValue;
                valueChangeList.Add(select);
            }
        }

        if (addData != null && addData.LuckAtkType != MOD.ELuckAtkResultType.None)
        {
            // Result3 gives +1 die, or +2 with the BLESSED buff.
            if (addData.LuckAtkType == MOD.ELuckAtkResultType.Result3)
            {
                MOD.CheckDetailData luckAtk = new MOD.CheckDetailData();
                luckAtk.SourceType = MOD.ESourceType.LuckAtk;
                if (BuffHelper.HaveBuff(role, GameConstants.BLESSED_BUFF_ID))
                {
                    luckAtk.ChangeValue = 2;
                }
                else
                {
                    luckAtk.ChangeValue = 1;
                }

                valueChangeList.Add(luckAtk);
            }

            // The BLESSDE trait adds +1 die for any luck-attack type, on top of any Result3 entry;
            // with the buff and the trait together, Result3 gives +2 and +1.
            if (TraitHelper.HaveTrait(role, GameConstants.BLESSDE_TRAIT_ID))
            {
                MOD.CheckDetailData luckAtk = new MOD.CheckDetailData();
                luckAtk.SourceType = MOD.ESourceType.Trait;
                luckAtk.Id = GameConstants.BLESSDE_TRAIT_ID;
                var blessed = TraitHelper.GetTraitData(role, GameConstants.BLESSDE_TRAIT_ID);
                luckAtk.TraitData = blessed;
                luckAtk.ChangeValue = 1;
                valueChangeList.Add(luckAtk);
            }
        }

        // The raw lasting and temporary extra-dice counts are summed into one Other line. Counts
        // that cancel out, such as +1 and -1, add nothing.
        if (data._tmpExDiceCount + data._exDiceCount != 0)
        {
            MOD.CheckDetailData checkDetailData = new MOD.CheckDetailData();
            checkDetailData.SourceType = MOD.ESourceType.Other;
            checkDetailData.ChangeValue = data._tmpExDiceCount + data._exDiceCount;
            valueChangeList.Add(checkDetailData);
        }

        return valueChangeList;
    }
    #endregion
}
