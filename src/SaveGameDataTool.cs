/*
 * Turns game records (VariableData, DiceVariableData, locations, role relations, traits, role and
 * battle skills, and base attributes) into flat text for saving, and parses that text back. The
 * Check methods decide whether a record may be saved. Most of them refuse any record that still
 * holds entries in its source or record lists, which the text has no field for. The writers emit
 * two-letter key and value pairs joined by "=" and "<". They skip values equal to a fixed default
 * such as 0, false, None or empty, and most write "default" when nothing remains. The readers
 * split on the same symbols, log malformed pairs with Debug.LogError and carry on; the list and
 * attribute readers wrap the single-record format in outer "!" containers, so the shared public
 * static separators must stay distinct and unchanged between saving and loading.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏存档工具
/// </summary>
public class SaveGameDataTool
{
    /// <summary>
    /// 次级分割符号
    /// </summary>
    public static string ClassDataSymbol = ">";
    /// <summary>
    /// 三级分割符号 
    /// </summary>
    public static string ClassDataSprlitSymbol = "|";
    /// <summary>
    /// 链表类型数据分割符号
    /// </summary>
    public static string ListDataSplitSymbol = "*";
    /// <summary>
    /// 变量值导入符号
    /// </summary>
    public static string FieldDataImportSymbol = "=";
    /// <summary>
    /// 储器数据分割符号
    /// </summary>
    public static string ContainerSplitSymbol = "+";
    /// <summary>
    /// 变量分割
    /// </summary>
    public static string FieldDataSplitSymbol = "<";
    /// <summary>
    /// 数据容器输入符号
    /// </summary>
    public static string ContainerImportSymbol = "!";

    /// <summary>
    /// 检查int类型的变量数据是否可以存储
    /// </summary>
    /// <param name="variableData"></param>
    /// <returns></returns>
    public static bool CheckVariableDataIntCanSave(VariableData<int> variableData)
    {
        // Returns false as soon as any of the four source lists holds an entry. A null list counts
        // as empty, so a VariableData with no lists attached passes. Only when _sources,
        // _fixSources, _maxSources and _maxFixSources are all empty does it reach true, since
        // GetVariableDataSaveStr writes plain values and has no field for any source list.
        if (variableData._sources is not null && variableData._sources.Count > 0)
            return false;

        if (variableData._fixSources is not null && variableData._fixSources.Count > 0)
            return false;

        if (variableData._maxSources is not null && variableData._maxSources.Count > 0)
            return false;

        if (variableData._maxFixSources is not null && variableData._maxFixSources.Count > 0)
            return false;

        return true;
    }

    /// <summary>
    /// 检查float类型的变量数据可以存储
    /// </summary>
    /// <param name="variableData"></param>
    /// <returns></returns>
    public static bool CheckVariableDataIntCanSave(VariableData<float> variableData)
    {
        // The float overload applies the same four checks as the int one under the same method
        // name. Overload resolution on the VariableData type argument picks which one runs, so
        // both must change together if another source list has to block saving.
        if (variableData._sources is not null && variableData._sources.Count > 0)
            return false;

        if (variableData._fixSources is not null && variableData._fixSources.Count > 0)
            return false;

        if (variableData._maxSources is not null && variableData._maxSources.Count > 0)
            return false;

        if (variableData._maxFixSources is not null && variableData._maxFixSources.Count > 0)
            return false;

        return true;
    }

    /// <summary>
    /// 是否可以存储骰子变量
    /// </summary>
    /// <param name="diceVariable"></param>
    /// <returns></returns>
    public static bool CheckDiceVariableDataCanSave(DiceVariableData diceVariable)
    {
        // Adds the two extra-dice source lists, checked first, to the four variable source lists;
        // any non-empty one of the six refuses the save. The counts _exDiceCount and
        // _tmpExDiceCount do not block it, since GetDiceVariableDataSaveStr writes them as "ec"
        // and "tc".
        if (diceVariable._exDiceSources is not null && diceVariable._exDiceSources.Count > 0)
            return false;

        if (diceVariable._tmpExDiceSources is not null && diceVariable._tmpExDiceSources.Count > 0)
            return false;

        if (diceVariable._sources is not null && diceVariable._sources.Count > 0)
            return false;

        if (diceVariable._fixSources is not null && diceVariable._fixSources.Count > 0)
            return false;

        if (diceVariable._maxSources is not null && diceVariable._maxSources.Count > 0)
            return false;

        if (diceVariable._maxFixSources is not null && diceVariable._maxFixSources.Count > 0)
            return false;

        return true;
    }

    /// <summary>
    /// 是否可以存储基础属性数据
    /// </summary>
    /// <param name="attributeData"></param>
    /// <returns></returns>
    public static bool CheckBaseAttributeCanSave(BaseAttribute attributeData)
    {
        // A null attribute, and an attribute whose AttrDict is null or empty, both return false,
        // so an empty attribute set is never reported as savable.
        if (attributeData is null)
            return false;

        if (attributeData.AttrDict is null || attributeData.AttrDict.Count <= 0 )
            return false;

        // Every dice entry must pass CheckDiceVariableDataCanSave. The first failing entry ends
        // the loop with false, so one attribute carrying extra-dice or variable sources blocks the
        // whole set.
        foreach (var item in attributeData.AttrDict)
        {
            if (!CheckDiceVariableDataCanSave(item.Value))
                return false;
        }

        return true;
    }

    /// <summary>
    /// 是否可以存储旺盛状态值数据
    /// </summary>
    /// <param name="sanState"></param>
    /// <returns></returns>
    public static bool CheckSanStateRangeDataCanSave(SanStateRangeData sanState)
    {
        // Null state returns false. Otherwise the three upper limits are each passed to the int
        // overload of CheckVariableDataIntCanSave, checked in order, and the first limit with a
        // source list attached refuses the save.
        if (sanState is null) return false;

        if (!CheckVariableDataIntCanSave(sanState.SanCollapseUpperLimit)) return false;

        if (!CheckVariableDataIntCanSave(sanState.SanWeakUpperLimit)) return false;

        if (!CheckVariableDataIntCanSave(sanState.SanNormalUpperLimit)) return false;

        return true;
    }

    /// <summary>
    /// 是否可以存储角色技能
    /// </summary>
    /// <param name="skills"></param>
    /// <returns></returns>
    public static bool CheckRoleSkillsCanSave(List<RoleSkill> skills)
    {
        // A null or empty list returns false, so an absent skill set reads as "nothing to save"
        // rather than as savable.
        if (skills is null || skills.Count <= 0)
            return false;

        for (int i = 0; i < skills.Count; i++)
        {
            // Only each skill's SkillValue is checked. SkillType and IsProSkill are plain values
            // that StrToListRoleSkillData restores from its "ST" and "PS" fields.
            if (!CheckDiceVariableDataCanSave(skills[i].SkillValue))
                return false;
        }

        return true;
    }
    /// <summary>
    /// 是否可以存储战斗技能
    /// </summary>
    /// <param name="skillList"></param>
    /// <returns></returns>
    public static bool CheckBattleSkillsCanSave(List<Game.SkillData.BattleSkillData> skillList)
    {
        // Only presence is checked here: any non-null list with at least one entry passes,
        // whatever the entries hold.
        if (skillList is null || skillList.Count <= 0) return false;

        return true;
    }

    /// <summary>
    /// 是否可以存储位置数据
    /// </summary>
    /// <param name="lastLocation"></param>
    /// <returns></returns>		
    public static bool CheckLocationRecordDataCanSave(LocationRecordData lastLocation)
    {
        // Null returns false, and so does a record whose ParentPath holds any text; only records
        // whose ParentPath is null or empty pass.
        if (lastLocation is null)
            return false;

        if (!string.IsNullOrEmpty(lastLocation.ParentPath))
            return false;

        return true;
    }

    /// <summary>
    /// 是否可以存储与RolePlayer的关系
    /// </summary>
    /// <param name="relationState"></param>
    /// <returns></returns>
    public static bool CheckRoleRelationRecordDataCanSave(RoleRelationRecordData relationState)
    {
        // Null state or null RecordData returns false. The record is also refused while Invalids,
        // Relations or TrustSkills holds any entry, or while TarSkill is anything other than None.
        // GetRelationStateSaveStr has no field for the contents of those lists.
        if (relationState is null || relationState.RecordData is null)
            return false;

        if (relationState.Invalids is not null && relationState.Invalids.Count > 0)
            return false;

        if (relationState.RecordData.Relations is not null && relationState.RecordData.Relations.Count > 0)
            return false;

        if (relationState.RecordData.TrustSkills is not null && relationState.RecordData.TrustSkills.Count > 0)
            return false;

        if (relationState.RecordData.TarSkill != GamePlayEvent.EExploreSkill.None)
            return false;

        return true;
    }

    /// <summary>
    /// 是否可以存储动态数据物品
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public static bool CheckModDyanmItemCanSave(MOD_Dynamic_Item item)
    {
        // Returns true only for an item whose Id equals 100; every other Id returns false.
        if (item.Id == 100)
            return true;

        return false;
    }

    /// <summary>
    /// 是否可以存储天赋
    /// </summary>
    /// <param name="traits"></param>
    /// <returns></returns>
    public static bool CheckTraitsCanSave(List<MOD_Dynamic_Trait> traits)
    {
        // A null or empty list returns false. Each trait is refused if any of its Records,
        // ConceptTriggerRecords or CrazyTriggerRecords lists has entries, with null lists counted
        // as empty, and the first such trait ends the scan with false.
        if (traits is null || traits.Count <= 0)
            return false;

        for (int i = 0; i < traits.Count; i++)
        {
            var item = traits[i];

            if (item.Records is not null && item.Records.Count > 0)
                return false;

            if (item.ConceptTriggerRecords is not null && item.ConceptTriggerRecords.Count > 0)
                return false;

            if (item.CrazyTriggerRecords is not null && item.CrazyTriggerRecords.Count > 0)
                return false;
        }

        return true;
    }


    /// <summary>
    /// 获得VariableData的保存字符串
    /// </summary>
    /// <param name="variableData"></param>
    /// <returns></returns>
    public static string GetVariableDataSaveStr(VariableData<int> variableData)
    {
        // Builds key and value pairs joined by "<" in a fixed order: fv, bv, rf, fx, mx, mn, mf,
        // ml, then the flags em, rm and mi. Every zero value and every false flag is skipped. The
        // first variable tracks whether a separator is needed: the first written pair clears it,
        // and each later pair prepends "<". Example: _finalValue 5, _maxValue 10 and _isRecordMax
        // true give "fv=5<mx=10<rm=1".
        var str = string.Empty;
        var first = true;

        // The opening field only clears first, while every later block both checks and clears it.
        // A field added anywhere must follow the same pattern, or the output gains a leading "<"
        // or two pairs run together.
        if (variableData._finalValue != 0)
        {
            str += $"fv{FieldDataImportSymbol}{variableData._finalValue}";
            first = false;
        }
        if (variableData._baseValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"bv{FieldDataImportSymbol}{variableData._baseValue}";
        }
        if (variableData._recordFinalValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rf{FieldDataImportSymbol}{variableData._recordFinalValue}";
        }
        if (variableData._fixedValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"fx{FieldDataImportSymbol}{variableData._fixedValue}";
        }
        if (variableData._maxValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mx{FieldDataImportSymbol}{variableData._maxValue}";
        }
        if (variableData._minValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mn{FieldDataImportSymbol}{variableData._minValue}";
        }
        if (variableData._maxFixedValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mf{FieldDataImportSymbol}{variableData._maxFixedValue}";
        }
        if (variableData._maxValueLimit != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ml{FieldDataImportSymbol}{variableData._maxValueLimit}";
        }

        // Flags are written as "=1" only when true. StrToVariableDataIntData sets the flag from
        // the key alone, so the written 1 is never parsed.
        if (variableData._isExitMinMax)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;
            //isExit=1
            str += $"em{FieldDataImportSymbol}1";
        }

        if (variableData._isRecordMax)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rm{FieldDataImportSymbol}1";
        }

        if (variableData._isMaxLimit)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mi{FieldDataImportSymbol}1";
        }

        // When every value is zero and every flag false, nothing was written, and the marker
        // "default" is returned instead of an empty string. The readers compare against exactly
        // this text and return a fresh instance.
        if (string.IsNullOrEmpty(str))
        {
            str = "default";
        }

        return str;
    }
    /// <summary>
    /// 将VariableData的保存字符串
    /// </summary>
    /// <param name="variableData"></param>
    /// <returns></returns>
    public static string GetVariableDataSaveStr(VariableData<float> variableData)
    {
        // Same layout and key order as the int overload. Values are written through string
        // interpolation and read back with float.TryParse, and both use the current culture, so a
        // value such as 1.5 carries the decimal mark of the culture active at save time. A float
        // that is exactly zero, positive or negative, compares equal to 0 and is omitted.
        var str = string.Empty;
        var first = true;

        if (variableData._finalValue != 0)
        {
            str += $"fv{FieldDataImportSymbol}{variableData._finalValue}";
            first = false;
        }
        if (variableData._baseValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"bv{FieldDataImportSymbol}{variableData._baseValue}";
        }
        if (variableData._recordFinalValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rf{FieldDataImportSymbol}{variableData._recordFinalValue}";
        }
        if (variableData._fixedValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"fx{FieldDataImportSymbol}{variableData._fixedValue}";
        }
        if (variableData._maxValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mx{FieldDataImportSymbol}{variableData._maxValue}";
        }
        if (variableData._minValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mn{FieldDataImportSymbol}{variableData._minValue}";
        }
        if (variableData._maxFixedValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mf{FieldDataImportSymbol}{variableData._maxFixedValue}";
        }
        if (variableData._maxValueLimit != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ml{FieldDataImportSymbol}{variableData._maxValueLimit}";
        }


        if (variableData._isExitMinMax)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;
            //isExit=1
            str += $"em{FieldDataImportSymbol}1";
        }

        if (variableData._isRecordMax)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rm{FieldDataImportSymbol}1";
        }

        if (variableData._isMaxLimit)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mi{FieldDataImportSymbol}1";
        }

        if (string.IsNullOrEmpty(str))
        {
            str = "default";
        }

        return str;
    }

    /// <summary>
    /// Writes the two extra-dice counts first as "ec" and "tc", then the same eleven keys in the
    /// same order as the VariableData writers. StrToDiceVariableData reads all thirteen keys back.
    /// Example: _exDiceCount 2 and _baseValue 40 give "ec=2&lt;bv=40".
    /// </summary>
    public static string GetDiceVariableDataSaveStr(DiceVariableData diceVariable)
    {
        var str = string.Empty;
        var first = true;

        if (diceVariable._exDiceCount != 0)
        {
            str += $"ec{FieldDataImportSymbol}{diceVariable._exDiceCount}";
            first = false;
        }
        if (diceVariable._tmpExDiceCount != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"tc{FieldDataImportSymbol}{diceVariable._tmpExDiceCount}";
        }
        if (diceVariable._finalValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"fv{FieldDataImportSymbol}{diceVariable._finalValue}";
        }
        if (diceVariable._baseValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"bv{FieldDataImportSymbol}{diceVariable._baseValue}";
        }
        if (diceVariable._recordFinalValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rf{FieldDataImportSymbol}{diceVariable._recordFinalValue}";
        }
        if (diceVariable._fixedValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"fx{FieldDataImportSymbol}{diceVariable._fixedValue}";
        }
        if (diceVariable._maxValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mx{FieldDataImportSymbol}{diceVariable._maxValue}";
        }
        if (diceVariable._minValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mn{FieldDataImportSymbol}{diceVariable._minValue}";
        }
        if (diceVariable._maxFixedValue != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mf{FieldDataImportSymbol}{diceVariable._maxFixedValue}";
        }
        if (diceVariable._maxValueLimit != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ml{FieldDataImportSymbol}{diceVariable._maxValueLimit}";
        }

        if (diceVariable._isExitMinMax)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;
            //isExit=1
            str += $"em{FieldDataImportSymbol}1";
        }

        if (diceVariable._isRecordMax)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rm{FieldDataImportSymbol}1";
        }

        if (diceVariable._isMaxLimit)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"mi{FieldDataImportSymbol}1";
        }

        // This text is embedded unchanged inside the attribute and role skill formats, after a
        // ">", which is why those outer layers use "!", "+" and ">" rather than "<" or "=". There,
        // "default" restores a fresh DiceVariableData.
        if (string.IsNullOrEmpty(str))
        {
            str = "default";
        }

        return str;
    }


    /// <summary>
    /// Writes Id, the monster flag, SourceKey, and one "sr" pair per SourceKeyRecord entry in list
    /// order. Unlike the other writers it never substitutes "default", so a skill with Id 0, no
    /// flag and no keys yields an empty string. Example: Id 7, SourceKey "a" and records "b" and
    /// "c" give "Id=7&lt;sk=a&lt;sr=b&lt;sr=c".
    /// </summary>
    public static string GetBattleSkillDataSaveStr(Game.SkillData.BattleSkillData battleSkillData)
    {
        var str = string.Empty;
        var first = true;

        // Id 0 is omitted, and the reader then leaves Id at whatever a new BattleSkillData starts
        // with.
        if (battleSkillData.Id != 0)
        {
            str += $"Id{FieldDataImportSymbol}{battleSkillData.Id}";
            first = false;
        }

        if (battleSkillData.IsMonsterSkill)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ms{FieldDataImportSymbol}1";
        }

        // SourceKey text is written raw. A key containing "<" would be cut into separate fields by
        // the reader, and one containing "=" splits into more than two parts and is logged and
        // dropped.
        if (!string.IsNullOrEmpty(battleSkillData.SourceKey))
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"sk{FieldDataImportSymbol}{battleSkillData.SourceKey}";
        }

        // The list is flattened into repeated "sr" keys rather than one delimited value.
        // StrToListBattleSkillData appends each "sr" in the order met, so the order of
        // SourceKeyRecord survives a round trip.
        if (battleSkillData.SourceKeyRecord is not null && battleSkillData.SourceKeyRecord.Count > 0)
        {
            for (int i = 0; i < battleSkillData.SourceKeyRecord.Count; i++)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"sr{FieldDataImportSymbol}{battleSkillData.SourceKeyRecord[i]}";
            }
        }

        return str;
    }

    /// <summary>
    /// 将LocationRecordData的保存成字符串
    /// </summary>
    /// <param name="lastLocation"></param>
    /// <returns></returns>		
    public static string GetLastLoactionSaveStr(LocationRecordData lastLocation)
    {
        // Writes the location fields in a fixed order: parent path, the three position components,
        // the active and hide flags, performance key, room key, direction and sprite animation.
        // lastLocation is dereferenced with no null check, so it must be non-null here.
        var str = string.Empty;
        var first = true;

        if (!string.IsNullOrEmpty(lastLocation.ParentPath))
        {
            str += $"pt{FieldDataImportSymbol}{lastLocation.ParentPath}";
            first = false;
        }

        // Each coordinate is written only when its absolute value exceeds 0.01f. A component of
        // 0.005 is dropped and reloads as 0, because StrToLocationRecordData starts from
        // Vector3.zero.
        if (Mathf.Abs(lastLocation.Pos.x) > 0.01f)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"px{FieldDataImportSymbol}{lastLocation.Pos.x}";
        }

        if (Mathf.Abs(lastLocation.Pos.y) > 0.01f)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"py{FieldDataImportSymbol}{lastLocation.Pos.y}";
        }

        if (Mathf.Abs(lastLocation.Pos.z) > 0.01f)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"pz{FieldDataImportSymbol}{lastLocation.Pos.z}";
        }

        if (lastLocation.IsActive)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ia{FieldDataImportSymbol}1";
        }

        if (lastLocation.IsHide)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ih{FieldDataImportSymbol}1";
        }

        // PerformanceKey, RoomKey and SpriteAnim are written raw, like ParentPath, so text in them
        // containing "<" or "=" would not pass the reader's splits intact.
        if (!string.IsNullOrEmpty(lastLocation.PerformanceKey))
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"pk{FieldDataImportSymbol}{lastLocation.PerformanceKey}";
        }

        if (!string.IsNullOrEmpty(lastLocation.RoomKey))
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rk{FieldDataImportSymbol}{lastLocation.RoomKey}";
        }

        // Direction is stored as its enum's integer value and omitted when it equals
        // ERoleDir.Fixed. The reader assigns Fixed only on the "default" path, so any other
        // omission relies on what a new LocationRecordData holds.
        if (lastLocation.Dir != ERoleDir.Fixed)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"dr{FieldDataImportSymbol}{(int)lastLocation.Dir}";
        }

        if (!string.IsNullOrEmpty(lastLocation.SpriteAnim))
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"sa{FieldDataImportSymbol}{lastLocation.SpriteAnim}";
        }

        // The "default" marker stands for a record with nothing written. StrToLocationRecordData
        // answers it with a zero position and direction Fixed.
        if (string.IsNullOrEmpty(str))
        {
            str = "default";
        }

        return str;
    }

    /// <summary>
    /// 将RoleRelationRecordData保存为字符串
    /// </summary>
    /// <param name="roleRelation"></param>
    /// <returns></returns>
    public static string GetRelationStateSaveStr(RoleRelationRecordData roleRelation)
    {
        // Writes the relation's own flags, coin count and state first. Then, when RecordData
        // exists, it writes each interaction record that is not None as its enum's integer value,
        // followed by BribedPrice, TarSkill and SkillGrowUp when non-zero or not None. Example:
        // IsPleased true, HoldingCoin 30 and a Trade value whose integer is 2 give
        // "ip=1<hc=30<ta=2".
        var str = string.Empty;
        var first = true;

        if (roleRelation.IsRepaired)
        {
            str += $"ir{FieldDataImportSymbol}1";
            first = false;
        }

        if (roleRelation.IsPleased)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ip{FieldDataImportSymbol}1";
        }

        if (roleRelation.IsBribed)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ib{FieldDataImportSymbol}1";
        }

        if (roleRelation.HoldingCoin != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"hc{FieldDataImportSymbol}{roleRelation.HoldingCoin}";
        }

        // State is omitted when it is ERelationState.Normal, and the reader then leaves State as a
        // new record holds it.
        if (roleRelation.State != ERelationState.Normal)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"st{FieldDataImportSymbol}{(int)roleRelation.State}";
        }

        // A null RecordData only skips this block instead of throwing. The relation-level fields
        // above are still written, and "default" is used only if those were empty too.
        if (roleRelation.RecordData is not null)
        {
            if (roleRelation.RecordData.Steal != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"sl{FieldDataImportSymbol}{(int)roleRelation.RecordData.Steal}";
            }

            if (roleRelation.RecordData.Trade != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"ta{FieldDataImportSymbol}{(int)roleRelation.RecordData.Trade}";
            }

            if (roleRelation.RecordData.Team != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"tm{FieldDataImportSymbol}{(int)roleRelation.RecordData.Team}";
            }

            if (roleRelation.RecordData.Rescue != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"rc{FieldDataImportSymbol}{(int)roleRelation.RecordData.Rescue}";
            }

            if (roleRelation.RecordData.Attack != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"ak{FieldDataImportSymbol}{(int)roleRelation.RecordData.Attack}";
            }

            if (roleRelation.RecordData.Appease != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"ap{FieldDataImportSymbol}{(int)roleRelation.RecordData.Appease}";
            }

            if (roleRelation.RecordData.Bribe != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"bd{FieldDataImportSymbol}{(int)roleRelation.RecordData.Bribe}";
            }

            if (roleRelation.RecordData.Please != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"pl{FieldDataImportSymbol}{(int)roleRelation.RecordData.Please}";
            }

            if (roleRelation.RecordData.SeekHelp != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"sp{FieldDataImportSymbol}{(int)roleRelation.RecordData.SeekHelp}";
            }

            if (roleRelation.RecordData.Magic != MOD.ERecord.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"mc{FieldDataImportSymbol}{(int)roleRelation.RecordData.Magic}";
            }

            if (roleRelation.RecordData.BribedPrice != 0)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"bp{FieldDataImportSymbol}{roleRelation.RecordData.BribedPrice}";
            }

            if (roleRelation.RecordData.TarSkill != GamePlayEvent.EExploreSkill.None)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"ts{FieldDataImportSymbol}{(int)roleRelation.RecordData.TarSkill}";
            }

            if (roleRelation.RecordData.SkillGrowUp != 0)
            {
                if (!first)
                    str += FieldDataSplitSymbol;
                else
                    first = false;

                str += $"sg{FieldDataImportSymbol}{roleRelation.RecordData.SkillGrowUp}";
            }
        }

        if (string.IsNullOrEmpty(str))
        {
            str = "default";
        }

        return str;
    }

    /// <summary>
    /// 将MOD_Dynamic_Trait保存成字符串
    /// </summary>
    /// <param name="traitData"></param>
    /// <returns></returns>
    public static string GetMODDynamicTraitSaveStr(MOD_Dynamic_Trait traitData)
    {
        // Writes Id, SourceKey, both states, the repeat count and the initial-get flag. Each field
        // is omitted at the value treated as its default: Id 0, empty SourceKey, FutureState 0,
        // CurrentState Sleepy, RepeatCount 1 and IsInitGet false. Example: Id 12, a CurrentState
        // whose integer is 2 and RepeatCount 3 give "Id=12<cs=2<rt=3".
        var str = string.Empty;
        var first = true;

        if (traitData.Id != 0)
        {
            str += $"Id{FieldDataImportSymbol}{traitData.Id}";
            first = false;
        }

        if (!string.IsNullOrEmpty(traitData.SourceKey))
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"sk{FieldDataImportSymbol}{traitData.SourceKey}";
        }

        // FutureState is compared with the literal 0, which C# allows for any enum, so the member
        // whose underlying value is 0 is the one left out.
        if (traitData.FutureState != 0)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"fs{FieldDataImportSymbol}{(int)traitData.FutureState}";
        }

        // Sleepy is the omitted state because StrToListMODDynamicTrait sets CurrentState to Sleepy
        // before reading fields, so an absent "cs" restores it.
        if (traitData.CurrentState != ETraitState.Sleepy)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"cs{FieldDataImportSymbol}{(int)traitData.CurrentState}";
        }

        // RepeatCount 1 is omitted, and the reader does not assign RepeatCount on its own. An
        // absent "rt" therefore reloads as whatever a new MOD_Dynamic_Trait holds.
        if (traitData.RepeatCount != 1)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"rt{FieldDataImportSymbol}{traitData.RepeatCount}";
        }

        if (traitData.IsInitGet)
        {
            if (!first)
                str += FieldDataSplitSymbol;
            else
                first = false;

            str += $"ig{FieldDataImportSymbol}1";
        }

        if (string.IsNullOrEmpty(str))
        {
            str = "default";
        }

        return str;
    }


    /// <summary>
    /// 将字符串转化为LocationRecordData数据
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static LocationRecordData StrToLocationRecordData(string saveStr)
    {
        // Starts from a new record with Pos set to Vector3.zero, so every coordinate omitted by
        // GetLastLoactionSaveStr comes back as 0.
        var record = new LocationRecordData();

        record.Pos = Vector3.zero;

        // "default" is matched exactly, with no trimming. This path sets only Dir and leaves the
        // other fields as the new record holds them.
        if (saveStr == "default")
        {
            record.Dir = ERoleDir.Fixed;
            return record;
        }

        // Splitting on "<" yields one token per field; for example, "px=1.5<ia=1" gives "px=1.5"
        // and "ia=1".
        var fieldDatas = saveStr.Split(FieldDataSplitSymbol);

        // A single token means no "<" was found, so element 0 is reset to the whole input, and the
        // loop then treats a one-field string like any other.
        if (fieldDatas.Length == 1)
        {
            fieldDatas[0] = saveStr.Replace(FieldDataSplitSymbol, "");
        }

        for (int i = 0; i < fieldDatas.Length; i++)
        {
            var item = fieldDatas[i];

            // Each token must split into exactly a key and a value. A token with no "=", or with a
            // value that itself contains "=", is logged and skipped without stopping the loop.
            var fieldData = item.Split(FieldDataImportSymbol);

            if (fieldData.Length != 2)
            {
                Debug.LogError($"解析LocationRecordData失败: {item}");
                continue;
            }

            var fieldKey = fieldData[0];
            var fieldValue = fieldData[1];

            switch (fieldKey)
            {
                case "pt":
                    {
                        record.ParentPath = fieldValue;
                    }
                    break;
                case "px":
                    {
                        // A failed float parse logs the whole input string and leaves that
                        // component at 0; the other fields still load.
                        float valueF = 0;
                        if (float.TryParse(fieldValue, out valueF))
                            record.Pos.x = valueF;
                        else
                            Debug.LogError($"转换失败： {saveStr}");
                    }
                    break;
                case "py":
                    {
                        float valueF = 0;
                        if (float.TryParse(fieldValue, out valueF))
                            record.Pos.y = valueF;
                        else
                            Debug.LogError($"转换失败： {saveStr}");
                    }
                    break;
                case "pz":
                    {
                        float valueF = 0;
                        if (float.TryParse(fieldValue, out valueF))
                            record.Pos.z = valueF;
                        else
                            Debug.LogError($"转换失败： {saveStr}");
                    }
                    break;
                // The presence of "ia" alone sets IsActive; the value after "=" is not read, so
                // "ia=0" still gives true.
                case "ia":
                    {
                        record.IsActive = true;
                    }
                    break;
                case "ih":
                    {
                        record.IsHide = true;
                    }
                    break;
                case "pk":
                    {
                        record.PerformanceKey = fieldValue;
                    }
                    break;
                case "rk":
                    {
                        record.RoomKey = fieldValue;
                    }
                    break;
                // The parsed integer is cast to ERoleDir without a range check, so any integer is
                // accepted, including one with no named member.
                case "dr":
                    {
                        int valueI = 0;
                        if (int.TryParse(fieldValue, out valueI))
                            record.Dir = (ERoleDir)valueI;
                        else
                            Debug.LogError($"转换失败： {saveStr}");
                    }
                    break;
                case "sa":
                    {
                        record.SpriteAnim = fieldValue;
                    }
                    break;
                // Unknown keys fall through silently, so a string carrying keys this switch does
                // not list still loads, minus those fields.
                default:
                    break;
            }

        }

        return record;
    }

    /// <summary>
    /// 将字符串转化为RoleRelationRecordData数据
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static RoleRelationRecordData StrToRoleRelationRecordData(string saveStr)
    {
        // A new record is the starting state. "default" returns it untouched, and every field
        // absent from the string keeps the value the new record holds.
        var record = new RoleRelationRecordData();

        if (saveStr == "default")
        {
            return record;
        }

        var fieldDatas = saveStr.Split(FieldDataSplitSymbol);

        if (fieldDatas.Length == 1)
        {
            fieldDatas[0] = saveStr.Replace(FieldDataSplitSymbol, "");
        }

        for (int i = 0; i < fieldDatas.Length; i++)
        {
            var item = fieldDatas[i];

            var fieldData = item.Split(FieldDataImportSymbol);

            if (fieldData.Length != 2)
            {
                Debug.LogError($"解析RoleRelationRecordData失败： {item}");
                continue;
            }

            var fieldKey = fieldData[0];
            var fieldValue = fieldData[1];

            // valueI is shared by all cases, but each TryParse overwrites it before use, so no
            // value carries over from one field to the next.
            var valueI = 0;
            switch (fieldKey)
            {
                // The flags ir, ip and ib are set by key presence alone. The writer emits them
                // only when true, so absent keys leave the new record's values in place.
                case "ir":
                    {
                        record.IsRepaired = true;
                    }
                    break;
                case "ip":
                    {
                        record.IsPleased = true;
                    }
                    break;
                case "ib":
                    {
                        record.IsBribed = true;
                    }
                    break;
                case "hc":
                    {
                        // A non-integer coin count logs the whole input and leaves HoldingCoin
                        // unchanged; the other pairs in the same string still load.
                        if (int.TryParse(fieldValue, out valueI))
                            record.HoldingCoin = valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "st":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.State = (ERelationState)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                // RecordData is written through with no null check, so a new
                // RoleRelationRecordData must already hold a RecordData for these keys to load.
                // Each enum cast here takes any integer without a range check.
                case "sl":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Steal = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "ta":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Trade = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "tm":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Team = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "rc":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Rescue = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "ak":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Attack = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "ap":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Appease = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "bd":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Bribe = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "pl":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Please = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "sp":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.SeekHelp = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "mc":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.Magic = (MOD.ERecord)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "bp":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.BribedPrice = valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "ts":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.TarSkill = (GamePlayEvent.EExploreSkill)valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                case "sg":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            record.RecordData.SkillGrowUp = valueI;
                        else
                            Debug.LogError($"转换RoleRelationRecordData数据失败： {saveStr}");
                    }
                    break;
                default:
                    break;
            }
        }

        return record;
    }

    /// <summary>
    /// 将字符串转换为变量信息 int类型
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static VariableData<int> StrToVariableDataIntData(string saveStr)
    {
        // Reverses GetVariableDataSaveStr for int. "default" returns a fresh instance; otherwise
        // each "<" token is split on "=" and dispatched on its key. Keys may arrive in any order,
        // and when a key repeats, the last value wins. Example: "fv=5<mx=10<rm=1" sets _finalValue
        // 5, _maxValue 10 and _isRecordMax true.
        var data = new VariableData<int>();

        if (saveStr == "default")
        {
            return data;
        }

        var fieldDatas = saveStr.Split(FieldDataSplitSymbol);

        if (fieldDatas.Length == 1)
        {
            fieldDatas[0] = saveStr.Replace(FieldDataSplitSymbol, "");
        }

        for (int i = 0; i < fieldDatas.Length; i++)
        {
            var item = fieldDatas[i];

            var fieldData = item.Split(FieldDataImportSymbol);

            if (fieldData.Length != 2)
            {
                Debug.LogError($"解析VariableData<int>失败 :{item}");
                continue;
            }

            var fieldKey = fieldData[0];
            var fieldValue = fieldData[1];

            var valueI = 0;
            switch (fieldKey)
            {
                case "fv":
                    {
                        // int.TryParse rejects decimals and numbers outside int range, so "fv=1.5"
                        // logs the whole string and leaves _finalValue at its starting value.
                        if (int.TryParse(fieldValue, out valueI))
                            data._finalValue = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;
                case "bv":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._baseValue = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;

                case "rf":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._recordFinalValue = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;
                case "fx":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._fixedValue = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;
                case "mx":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._maxValue = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;
                case "mn":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._minValue = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;
                case "mf":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._maxFixedValue = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;
                case "ml":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._maxValueLimit = valueI;
                        else
                            Debug.LogError($"转换VariableData<int>失败: {saveStr}");
                    }
                    break;
                // Flags are set from the key alone and nothing here resets them, so a flag is
                // false after loading only when its key is absent and the new instance starts it
                // false.
                case "em":
                    {
                        data._isExitMinMax = true;
                    }
                    break;
                case "rm":
                    {
                        data._isRecordMax = true;
                    }
                    break;
                case "mi":
                    {
                        data._isMaxLimit = true;
                    }
                    break;
                default:
                    break;
            }
        }

        return data;
    }

    /// <summary>
    /// 将字符串转换为变量信息 float类型
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static VariableData<float> StrToVariableDataFloatData(string saveStr)
    {
        // Uses the same keys and rules as the int reader, but values go through float.TryParse
        // under the current culture. Text written with "." as the decimal mark, read under a
        // culture that uses ",", may fail or parse to a different number.
        var data = new VariableData<float>();

        if (saveStr == "default")
        {
            return data;
        }

        var fieldDatas = saveStr.Split(FieldDataSplitSymbol);

        if (fieldDatas.Length == 1)
        {
            fieldDatas[0] = saveStr.Replace(FieldDataSplitSymbol, "");
        }

        for (int i = 0; i < fieldDatas.Length; i++)
        {
            var item = fieldDatas[i];

            var fieldData = item.Split(FieldDataImportSymbol);

            if (fieldData.Length != 2)
            {
                Debug.LogError($"解析 VariableData<float>失败：{item}");
                continue;
            }

            var fieldKey = fieldData[0];
            var fieldValue = fieldData[1];

            var valueF = 0f;

            switch (fieldKey)
            {
                case "fv":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._finalValue = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "bv":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._baseValue = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "rf":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._recordFinalValue = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "fx":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._fixedValue = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "mx":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._maxValue = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "mn":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._minValue = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "mf":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._maxFixedValue = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "ml":
                    {
                        if (float.TryParse(fieldValue, out valueF))
                            data._maxValueLimit = valueF;
                        else
                            Debug.LogError($"转换VariableData<float>失败: {saveStr}");
                    }
                    break;
                case "em":
                    {
                        data._isExitMinMax = true;
                    }
                    break;
                case "rm":
                    {
                        data._isRecordMax = true;
                    }
                    break;
                case "mi":
                    {
                        data._isMaxLimit = true;
                    }
                    break;
                default:
                    break;
            }
        }

        return data;
    }



    /// <summary>
    /// 将字符串转换为骰子变量
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static DiceVariableData StrToDiceVariableData(string saveStr)
    {
        // Reads the thirteen dice keys: "ec" and "tc" restore the extra-dice counts, and the rest
        // follow the int VariableData reader. Source lists have no key here, and
        // CheckDiceVariableDataCanSave refuses records that hold them.
        var data = new DiceVariableData();

        if (saveStr == "default")
        {
            return data;
        }

        var fieldDatas = saveStr.Split(FieldDataSplitSymbol);

        if (fieldDatas.Length == 1)
        {
            fieldDatas[0] = saveStr.Replace(FieldDataSplitSymbol, "");
        }

        for (int i = 0; i < fieldDatas.Length; i++)
        {
            var item = fieldDatas[i];

            var fieldData = item.Split(FieldDataImportSymbol);

            if (fieldData.Length != 2)
            {
                Debug.LogError($"解析DiceVariableData失败 :{item}");
                continue;
            }

            var fieldKey = fieldData[0];
            var fieldValue = fieldData[1];

            var valueI = 0;
            switch (fieldKey)
            {
                case "ec":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._exDiceCount = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "tc":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._tmpExDiceCount = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "fv":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._finalValue = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "bv":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._baseValue = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "rf":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._recordFinalValue = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "fx":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._fixedValue = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "mx":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._maxValue = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "mn":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._minValue = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "mf":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._maxFixedValue = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "ml":
                    {
                        if (int.TryParse(fieldValue, out valueI))
                            data._maxValueLimit = valueI;
                        else
                            Debug.LogError($"转换DiceVariableData失败: {saveStr}");
                    }
                    break;
                case "em":
                    {
                        data._isExitMinMax = true;
                    }
                    break;
                case "rm":
                    {
                        data._isRecordMax = true;
                    }
                    break;
                case "mi":
                    {
                        data._isMaxLimit = true;
                    }
                    break;
                default:
                    break;
            }
        }

        return data;
    }



    /// <summary>
    /// 将字符串转为基础属性
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static BaseAttribute StrToBaseAttributeData(string saveStr)
    {
        // Splits the input on "!" into containers and each container on "+" into a key part and a
        // value part. Each part is split on ">", and only its second piece is used. Example:
        // "k>3+v>fv=5<bv=2" adds attribute 3 cast to EHeroAttribute with a dice value of
        // _finalValue 5 and _baseValue 2; the text before each ">" is ignored.
        var data = new BaseAttribute();

        // There is no "default" shortcut here. An empty input becomes one empty container, which
        // fails the "+" split, is logged, and leaves a BaseAttribute with no entries.
        var containers = saveStr.Split(ContainerImportSymbol);
        if (containers.Length == 1)
        {
            containers[0] = saveStr.Replace(ContainerImportSymbol, "");
        }

        for (int i = 0; i < containers.Length; i++)
        {
            var container = containers[i];

            var containerData = container.Split(ContainerSplitSymbol);

            // A container with no "+", or with more than one, is logged and skipped; the remaining
            // containers are still read.
            if (containerData.Length != 2)
            {
                Debug.LogError($"解析BaseAttribute失败： {container}");
                continue;
            }

            var key = containerData[0];
            var value = containerData[1];

            var attrKey = EHeroAttribute.None;
            DiceVariableData diceVariableData = null;

            var valueInt = 0;

            // The key part must hold exactly one ">"; otherwise the container is logged and
            // skipped before its value part is examined.
            var keySplit = key.Split(ClassDataSymbol);
            if (keySplit.Length != 2)
            {
                Debug.LogError($"解析BaseAttribute Key失败： {container}");
                continue;
            }

            // If the number after ">" does not parse, attrKey stays None, and the container is
            // later dropped without a log entry.
            if (int.TryParse(keySplit[1], out valueInt))
            {
                attrKey = (EHeroAttribute)valueInt;
            }

            var valueSplit = value.Split(ClassDataSymbol);
            if (valueSplit.Length != 2)
            {
                Debug.LogError($"解析BaseAttribute Value失败： {container}");
                continue;
            }

            // The dice text is parsed by StrToDiceVariableData, which returns a new instance for
            // every input, including "default".
            diceVariableData = StrToDiceVariableData(valueSplit[1]);

            // Entries are added only for a key other than None. AttrDict is used without a null
            // check, so a new BaseAttribute must already hold one.
            if (attrKey != EHeroAttribute.None && diceVariableData is not null)
            {
                data.AttrDict.Add(attrKey, diceVariableData);
            }
        }

        return data;
    }



    /// <summary>
    /// 将字符串转换为角色技能链表
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static List<RoleSkill> StrToListRoleSkillData(string saveStr)
    {
        // Reads role skills: "!" separates skills, "+" separates a skill's fields, and ">"
        // separates each field's key from its value. Example: "ST>3+SV>fv=60+PS>1" yields one
        // RoleSkill with SkillType cast from 3, a SkillValue with _finalValue 60, and IsProSkill
        // true.
        var datas = new List<RoleSkill>();

        // There is no "default" shortcut. An empty input still yields one container, and therefore
        // one RoleSkill holding only the values a new RoleSkill starts with.
        var containers = saveStr.Split(ContainerImportSymbol);
        if (containers.Length == 1)
        {
            containers[0] = saveStr.Replace(ContainerImportSymbol, "");
        }

        for (int i = 0; i < containers.Length; i++)
        {
            var container = containers[i];

            // Fields are split on "+" here, not "<", because the dice value under "SV" uses "<"
            // between its own fields; the two levels stay apart only while these symbols differ.
            var containerDatas = container.Split(ContainerSplitSymbol);

            var data = new RoleSkill();

            //解析技能字段
            for (int j = 0; j < containerDatas.Length; j++)
            {
                var item = containerDatas[j];

                // A field must split into exactly a key and a value on ">". A malformed field is
                // logged and skipped, but the skill is still added with whatever fields did parse.
                var classDatas = item.Split(ClassDataSymbol);
                if (classDatas.Length != 2)
                {
                    Debug.LogError($"解析List<RoleSkill>失败 ：{item}");
                    continue;
                }

                var fieldKey = classDatas[0];
                var fieldValue = classDatas[1];

                var valueInt = 0;
                switch (fieldKey)
                {
                    case "ST":
                        {
                            if (int.TryParse(fieldValue, out valueInt))
                                data.SkillType = (GamePlayEvent.EExploreSkill)valueInt;
                            else
                                Debug.LogError($"转换RoleSkill失败： {item}");
                        }
                        break;
                    case "SV":
                        {
                            // "SV" hands its whole value to StrToDiceVariableData, so "SV>default"
                            // gives a fresh DiceVariableData.
                            data.SkillValue = StrToDiceVariableData(fieldValue);
                        }
                        break;
                    case "PS":
                        {
                            // The presence of "PS" sets IsProSkill; its value is not read.
                            data.IsProSkill = true;
                        }
                        break;
                    default:
                        break;
                }

            }

            //增加角色技能到列表
            datas.Add(data);
        }

        return datas;
    }

    /// <summary>
    /// 将字符串转换为战斗技能链表
    /// </summary>
    /// <param name="saveStr"></param>
    /// <returns></returns>
    public static List<Game.SkillData.BattleSkillData> StrToListBattleSkillData(string saveStr)
    {
        // Reads battle skills: "!" separates skills, and each skill uses the "<" and "=" layout
        // that GetBattleSkillDataSaveStr writes. Example: "Id=7<sk=a!Id=9<ms=1" yields two skills,
        // the second flagged as a monster skill.
        var datas = new List<Game.SkillData.BattleSkillData>();

        // An empty input, as written for a skill with nothing set, still gives one container. Its
        // empty token fails the "=" split and is logged, and a BattleSkillData with starting
        // values is added.
        var containers = saveStr.Split(ContainerImportSymbol);
        if (containers.Length == 1)
        {
            containers[0] = saveStr.Replace(ContainerImportSymbol, "");
        }

        for (int i = 0; i < containers.Length; i++)
        {
            var container = containers[i];

            var containerDatas = container.Split(FieldDataSplitSymbol);

            var data = new Game.SkillData.BattleSkillData();

            //解析战斗技能字段
            for (int j = 0; j < containerDatas.Length; j++)
            {
                var item = containerDatas[j];

                var fieldDatas = item.Split(FieldDataImportSymbol);
                if (fieldDatas.Length != 2)
                {
                    Debug.LogError($"解析List<BattleSkillData>失败 ：{item}");
                    continue;
                }

                var fieldKey = fieldDatas[0];
                var fieldValue = fieldDatas[1];

                var valueInt = 0;
                switch (fieldKey)
                {
                    case "Id":
                        {
                            // A non-integer Id is logged with its token and leaves Id as the new
                            // skill holds it.
                            if (int.TryParse(fieldValue, out valueInt))
                                data.Id = valueInt;
                            else
                                Debug.LogError($"转换BattleSkillData失败 ： {item}");
                        }
                        break;
                    case "ms":
                        {
                            // The presence of "ms" sets IsMonsterSkill; its value is not read.
                            data.IsMonsterSkill = true;
                        }
                        break;
                    case "sk":
                        {
                            data.SourceKey = fieldValue;
                        }
                        break;
                    case "sr":
                        {
                            // The record list is created on the first "sr" only, so a skill with
                            // no "sr" keys keeps whatever SourceKeyRecord a new BattleSkillData
                            // has. Each "sr" appends, so repeated keys rebuild the list in written
                            // order.
                            if (data.SourceKeyRecord is null)
                            {
                                data.SourceKeyRecord = new List<string>();
                            }
                            data.SourceKeyRecord.Add(fieldValue);
                        }
                        break;
                    default:
                        break;
                }

            }

            //增加战斗技能到列表
            datas.Add(data);
        }

        return datas;
    }

    /// <summary>
    /// Reads traits: "!" separates traits, and each follows the GetMODDynamicTraitSaveStr layout.
    /// Example: "Id=12&lt;cs=2&lt;rt=3" yields a trait with Id 12, CurrentState cast from 2 and
    /// RepeatCount 3.
    /// </summary>
    public static List<MOD_Dynamic_Trait> StrToListMODDynamicTrait(string saveStr)
    {
        var datas = new List<MOD_Dynamic_Trait>();

        // There is no "default" shortcut. A trait written as "default" becomes one token without
        // "=", which is logged and skipped, and a trait with starting values and CurrentState
        // Sleepy is still added.
        var containers = saveStr.Split(ContainerImportSymbol);
        if (containers.Length == 1)
        {
            containers[0] = saveStr.Replace(ContainerImportSymbol, "");
        }

        for (int i = 0; i < containers.Length; i++)
        {
            var container = containers[i];

            var containerDatas = container.Split(FieldDataSplitSymbol);

            var data = new MOD_Dynamic_Trait();
            // Setting Sleepy before any field is read matches the writer, which omits CurrentState
            // when it is Sleepy; a later "cs" pair overrides it.
            data.CurrentState = ETraitState.Sleepy;
            //解析天赋字段
            for (int j = 0; j < containerDatas.Length; j++)
            {
                var item = containerDatas[j];

                var dataField = item.Split(FieldDataImportSymbol);

                if (dataField.Length != 2)
                {
                    Debug.LogError($"解析List<MOD_Dynamic_Trait>失败:{item}");
                    continue;
                }

                var fieldKey = dataField[0];
                var fieldValue = dataField[1];

                var valueInt = 0;
                switch (fieldKey)
                {
                    case "Id":
                        {
                            if (int.TryParse(fieldValue, out valueInt))
                                data.Id = valueInt;
                            else
                                Debug.LogError($"转换MOD_Dynamic_Trait失败 ： {item}");
                        }
                        break;
                    case "sk":
                        {
                            data.SourceKey = fieldValue;
                        }
                        break;
                    // The FutureState and CurrentState casts take any parsed integer without a
                    // range check.
                    case "fs":
                        {
                            if (int.TryParse(fieldValue, out valueInt))
                                data.FutureState = (ETraitState)valueInt;
                            else
                                Debug.LogError($"转换MOD_Dynamic_Trait失败 ： {item}");
                        }
                        break;
                    case "cs":
                        {
                            if (int.TryParse(fieldValue, out valueInt))
                                data.CurrentState = (ETraitState)valueInt;
                            else
                                Debug.LogError($"转换MOD_Dynamic_Trait失败 ： {item}");
                        }
                        break;
                    // RepeatCount is assigned only when "rt" is present and parses. Otherwise it
                    // keeps the new trait's value, which is what the writer's omission of 1 relies
                    // on.
                    case "rt":
                        {
                            if (int.TryParse(fieldValue, out valueInt))
                                data.RepeatCount = valueInt;
                            else
                                Debug.LogError($"转换MOD_Dynamic_Trait失败 ： {item}");
                        }
                        break;
                    // The presence of "ig" sets IsInitGet; its value is not read.
                    case "ig":
                        {
                            data.IsInitGet = true;
                        }
                        break;
                    default:
                        break;
                }

            }

            //增加天赋到列表
            datas.Add(data);
        }

        // The result holds one trait per "!" container in input order, including containers whose
        // fields all failed to parse.
        return datas;
    }
}
