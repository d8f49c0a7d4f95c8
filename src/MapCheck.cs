/*
 * Defines branch conditions that map events evaluate against a unit through IsReach. Each derives
 * from BaseBranchCheck, which supplies a lazily created key and a default IsReach that passes.
 * Subclasses read one source (a record, a role's dynamic data, the scene hero, an NPC, a
 * performance key, a profession) and compare it with values set in the inspector. UnionCheck nests
 * groups of these checks and hands each group to MapEventHelper.IsReach. Inspector attributes only
 * control which fields are shown; IsReach reads the fields directly.
 */
using System.Collections.Generic;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// 分关条件基类
/// </summary>
public class BaseBranchCheck : MOD_ES3Data, IBranchCheck
{
    /// <summary>
    /// Backing field for Key, empty until GetKey first fills it.
    /// </summary>
    [HideInInspector]
    public string _key;
    public string Key => GetKey();
    /// <summary>
    /// Fills _key with the object's hash code as text the first time it is empty, then keeps
    /// returning that cached string, so repeated calls give the same key.
    /// </summary>
    public string GetKey()
    {
        if (string.IsNullOrEmpty(_key))
            _key = GetHashCode().ToString();
        return _key;
    }

    /// <summary>
    /// The base condition always passes, so a subclass that does not override IsReach never blocks
    /// a branch.
    /// </summary>
    public virtual bool IsReach(MOD_Entity_BaseUnit element)
    {
        return true;
    }
}


/// <summary>
/// 并集检测
/// </summary>
[LabelText("并集检测")]
[HelpLink("https://docs.example/branch-checks#A8nrr")]
public class UnionCheck : BaseBranchCheck
{
    /// <summary>
    /// The outer list holds groups; each inner list is passed whole to MapEventHelper.IsReach.
    /// </summary>
    [LabelText("检测列表")]
    public List<List<BaseBranchCheck>> Checks = new List<List<BaseBranchCheck>>();
    /// <summary>
    /// Passes on the first group that MapEventHelper reports as reached and skips the rest; an
    /// empty Checks list yields false.
    /// </summary>
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        for (int i = 0; i < Checks.Count; i++)
        {
            if(MapEventHelper.IsReach(Checks[i],element))
            return true;
        }
        return false;
    }
}



/// <summary>
/// 动态数据标识检测
/// </summary>

[LabelText("目标动态数据检测")]
[HelpLink("https://docs.example/branch-checks#fx1Jm")]
public class RoleDynamicDataCheck : BaseBranchCheck
{
    /// <summary>
    /// Key looked up in the target role's CurrentRecordData.DynamicDataMap.
    /// </summary>
    [LabelText("数据标识")]
    public string DynamicDataKey;

    [LabelText("数据值")]
    public string DynamicDataValue;

    [LabelText("检测类型")]
    public ECompareType Type;

    /// <summary>
    /// Resolves, relative to the unit being checked, which role's dynamic data is read.
    /// </summary>
    public TargetData Target = new TargetData();

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        var role = Target.GetTarget(element);
        // A missing role or missing key fails every compare type.
        if (role == null)
            return false;
        if (!role.CurrentRecordData.DynamicDataMap.ContainsKey(DynamicDataKey))
            return false;
        switch (Type)
        {
            // Ordering cases parse both the stored text and DynamicDataValue as floats, so both
            // must be numeric text or float.Parse throws. Example: stored "3" against "5" passes
            // Less.
            case ECompareType.Less:
                if (float.Parse(role.CurrentRecordData.DynamicDataMap[DynamicDataKey]) < float.Parse(DynamicDataValue))
                    return true;
                break;
            case ECompareType.LessEqual:
                if (float.Parse(role.CurrentRecordData.DynamicDataMap[DynamicDataKey]) <=float.Parse(DynamicDataValue))
                    return true;
                break;
            // Equal compares the raw strings, not numbers, so "1" and "1.0" do not match. Compare
            // types with no case here fall through to false.
            case ECompareType.Equal:
                if (role.CurrentRecordData.DynamicDataMap[DynamicDataKey] == DynamicDataValue)
                    return true;
                break;
            case ECompareType.Greater:
                if (float.Parse(role.CurrentRecordData.DynamicDataMap[DynamicDataKey]) > float.Parse(DynamicDataValue))
                    return true;
                break;
            case ECompareType.GreaterEqual:
                if (float.Parse(role.CurrentRecordData.DynamicDataMap[DynamicDataKey]) >= float.Parse(DynamicDataValue))
                    return true;
                break;
            
        }
        return false;
    }
}

/// <summary>
/// 记录检测
/// </summary>
[LabelText("记录检测")]
[HelpLink("https://docs.example/branch-checks#x1sRj")]
public class RecordCheck : BaseBranchCheck
{
    
    /// <summary>
    /// Exit and NoExit test only whether a record is found; the Result states compare the record's
    /// Value with the Value field.
    /// </summary>
    public enum EState
    {
        [LabelText("存在")]
        Exit,
        [LabelText("不存在")]
        NoExit,
        [LabelText("值相同")]
        ResultSame,
        [LabelText("值不相同")]
        ResultNoSame,
        [LabelText("值更大")]
        ResultBiggerThan,
        [LabelText("值大于等于")]
        ResultBiggerThanOrEqual,
        [LabelText("值更小")]
        ResultSmallerThan,
        [LabelText("值小于等于")]
        ResultSmallerThanOrEqual,
    }


    /// <summary>
    /// The record type decides which key field is read: Element reads ElementKey, any other type
    /// reads the world keys.
    /// </summary>
    [LabelText("记录类型")]
    public GamePlayEvent.Record.ERecordType Type = GamePlayEvent.Record.ERecordType.World;


    [LabelText("记录标识")]
    [ShowIfAttribute("@Type==ERecordType.Element", true)]
    public string ElementKey;


    /// <summary>
    /// World key chosen from a dropdown; replaced by CustomWorldKey when that option is on.
    /// </summary>
    [LabelText("记录标识")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords")]
    [ShowIfAttribute("@Type==ERecordType.World&& UseCustomWorldKey == false", true)]
    public string WorldKey;


    [LabelText("使用自定义key")]
    [ShowIfAttribute("@Type == ERecordType.World", true)]
    public bool UseCustomWorldKey = false;

    [LabelText("自定义key")]
    [ShowIfAttribute("@Type==ERecordType.World && UseCustomWorldKey == true", true)]
    public string CustomWorldKey;


    [LabelText("检测状态")]
    public EState State = EState.Exit;

    [LabelText("检测值")]
    [ShowIfAttribute("@State != EState.Exit && State != EState.NoExit", true)]
    public float Value;
    /// <summary>
    /// When set, a missing record counts as value 0 for the Result states instead of failing.
    /// </summary>
    [LabelText("未存储标识使用默认值检测")]
    [ShowIfAttribute("@State != EState.Exit && State != EState.NoExit", true)]
    public bool UseNoExitCheck = false;


    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MapRecordValue curRecordValue = null;

        curRecordValue = RecordHelper.LoadRecord(ElementKey, Type, element);

        // Element records are looked up by ElementKey. Other types use WorldKey, replaced by
        // CustomWorldKey only when UseCustomWorldKey is on and the custom key is not empty.
        if(Type==GamePlayEvent.Record.ERecordType.Element)
        {
            curRecordValue = RecordHelper.LoadRecord(ElementKey, Type, element);
        }
        else
        {
            curRecordValue = RecordHelper.LoadRecord(WorldKey, Type, element);
            if(UseCustomWorldKey&&!string.IsNullOrEmpty(CustomWorldKey))
            {
                curRecordValue = RecordHelper.LoadRecord(CustomWorldKey, Type, element);
            }
        }

        // States without a case fall to the default and fail.
        switch (State)
        {
            case EState.Exit:
                if (curRecordValue != null)
                    return true;
                break;
            case EState.NoExit:
                if (curRecordValue == null)
                    return true;
                break;
            // With a missing record and UseNoExitCheck on, this passes only when Value is 0, as if
            // the record held 0.
            case EState.ResultSame:
                if (curRecordValue != null)
                {
                    if (curRecordValue.Value == Value)
                        return true;
                }
                else if (Value == 0 && UseNoExitCheck)
                    return true;
                break;
            // The inverse of ResultSame. A missing record passes unless UseNoExitCheck is on and
            // Value is 0, so with the option off a missing record always counts as different.
            case EState.ResultNoSame:
                if (curRecordValue != null)
                {
                    if (curRecordValue.Value != Value)
                        return true;
                }
                else if (!UseNoExitCheck || Value != 0)
                    return true;
                break;
            // With UseNoExitCheck, a missing record counts as 0. Example: Value -2 passes since 0
            // > -2, while Value 3 fails.
            case EState.ResultBiggerThan:
                if (curRecordValue != null)
                {
                    if (curRecordValue.Value > Value)
                        return true;
                }
                else if (0 > Value && UseNoExitCheck)
                    return true;
                break;
            // A missing record with UseNoExitCheck passes when Value is 0 or less.
            case EState.ResultBiggerThanOrEqual:
                if (curRecordValue != null)
                {
                    if (curRecordValue.Value >= Value)
                        return true;
                }
                else if (0 >= Value && UseNoExitCheck)
                    return true;
                break;
            // Missing record with UseNoExitCheck: Value 5 passes since 0 < 5; without the option
            // it fails.
            case EState.ResultSmallerThan:
                if (curRecordValue != null)
                {
                    if (curRecordValue.Value < Value)
                        return true;
                }
                else if (0 < Value && UseNoExitCheck)
                    return true;
                break;
            // A missing record with UseNoExitCheck passes when Value is 0 or more.
            case EState.ResultSmallerThanOrEqual:
                if (curRecordValue != null)
                {
                    if (curRecordValue.Value <= Value)
                        return true;
                }
                else if (0 <= Value && UseNoExitCheck)
                    return true;
                break;
            default:
                break;
        }
        return false;
    }
}



/// <summary>
/// 增量时间检测
/// </summary>
[LabelText("增量时间检测")]
[HelpLink("https://docs.example/branch-checks#iYiOw")]
public class DeltaTimeRecordCheck : BaseBranchCheck
{
    /// <summary>
    /// Open and Close look at the record's Count; ResultBiggerThan and ResultSmallerThan compare
    /// its Value.
    /// </summary>
    public enum EState
    {
        [LabelText("存在")]
        Exit,
        [LabelText("不存在")]
        NoExit,
        [LabelText("开启")]
        Open,
        [LabelText("关闭")]
        Close,
        [LabelText("大于")]
        ResultBiggerThan,
        [LabelText("小于")]
        ResultSmallerThan,
    }
    [LabelText("标识")]
    public string RecordKey;

    [LabelText("检测状态")]
    public EState State = EState.Exit;

    [LabelText("检测值")]
    [ShowIfAttribute("CheckShowValue", true)]
    public float Value;
    /// <summary>
    /// Inspector callback that shows the Value field only for the two comparison states.
    /// </summary>
    public bool CheckShowValue()
    {
        if (State == EState.ResultBiggerThan || State == EState.ResultSmallerThan)
            return true;
        return false;
    }
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // An empty RecordKey fails every state, including NoExit and Close.
        if (string.IsNullOrEmpty(RecordKey))
            return false;
        // The record read is RecordKey with DeltaTimeOption.DeltaTimeOptionFlag appended, always
        // looked up as a World record.
        string currentRecordDeltaKey = RecordKey + GamePlayEvent.Record.DeltaTimeOption.DeltaTimeOptionFlag;
        MapRecordValue curRecordValue = RecordHelper.LoadRecord(currentRecordDeltaKey, GamePlayEvent.Record.ERecordType.World, element);
        bool isReach = false;
        switch (State)
        {
            // Exit and NoExit only test whether the suffixed record was found.
            case EState.Exit:
                if (curRecordValue != null) isReach = true;
                break;
            case EState.NoExit:
                if (curRecordValue == null) isReach = true;
                break;
            // Open needs an existing record whose Count is 0. Close is its complement and also
            // passes when the record is missing.
            case EState.Open:
                if (curRecordValue == null)
                    return false;
                if (curRecordValue.Count == 0)
                    isReach = true;
                break;
            case EState.Close:
                if (curRecordValue == null || curRecordValue.Count != 0)
                    isReach = true;
                break;
            // The comparison states fail outright on a missing record; there is no default-to-zero
            // option here.
            case EState.ResultBiggerThan:
                if (curRecordValue == null)
                    return false;
                if (curRecordValue.Value > Value)
                    isReach = true;
                break;
            case EState.ResultSmallerThan:
                if (curRecordValue == null)
                    return false;
                if (curRecordValue.Value < Value)
                    isReach = true;
                break;
            default:
                break;
        }
        return isReach;
    }
}


/// <summary>
/// 当前角色对应通用记录检测
/// </summary>
[LabelText("当前角色通用记录检测")]
public class CurRoleGameRecordCheck : BaseBranchCheck
{
    public enum EState
    {
        [LabelText("存在")]
        Exit,
        [LabelText("不存在")]
        NoExit,
        [LabelText("相等")]
        ResultSame,
        [LabelText("不相等")]
        ResultNoSame,
        [LabelText("大于")]
        ResultBiggerThan,
        [LabelText("大于等于")]
        ResultBiggerThanOrEqual,
        [LabelText("小于")]
        ResultSmallerThan,
        [LabelText("小于等于")]
        ResultSmallerThanOrEqual,
    }

    [LabelText("标识")]
    public string RecordKey;

    [LabelText("检测状态")]
    public EState State = EState.Exit;

    [ShowIfAttribute("@State != EState.Exit && State != EState.NoExit", true)]
    public float Value;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MapRecordValue curRecordValue = null;
        // An empty RecordKey leaves the record null, so Exit fails, NoExit passes and ResultNoSame
        // passes.
        if (!string.IsNullOrEmpty(RecordKey))
        {
            // The record is looked up by key alone; the unit passed to IsReach is not used.
            curRecordValue = RecordHelper.LoadCurRoleGameRecord(RecordKey);
        }

        switch (State)
        {
            case EState.Exit:
                if (curRecordValue != null)
                    return true;
                break;
            case EState.NoExit:
                if (curRecordValue == null)
                    return true;
                break;
            case EState.ResultSame:
                if (curRecordValue != null && curRecordValue.Value == Value)
                    return true;
                break;
            // Only ResultNoSame passes on a missing record; every other Result state needs the
            // record to exist.
            case EState.ResultNoSame:
                if (curRecordValue != null)
                {
                    if (curRecordValue.Value != Value)
                        return true;
                }
                else
                    return true;
                break;
            case EState.ResultBiggerThan:
                if (curRecordValue != null && curRecordValue.Value > Value)
                    return true;
                break;
            case EState.ResultBiggerThanOrEqual:
                if (curRecordValue != null && curRecordValue.Value >= Value)
                    return true;
                break;
            case EState.ResultSmallerThan:
                if (curRecordValue != null && curRecordValue.Value < Value)
                    return true;

                break;
            case EState.ResultSmallerThanOrEqual:
                if (curRecordValue != null && curRecordValue.Value <= Value)
                    return true;
                break;
            default:
                break;
        }
        return false;
    }
}

/// <summary>
/// 是否为主人公
/// </summary>
[LabelText("是否为主人公")]
[HelpLink("https://docs.example/branch-checks#LX3FH")]
public class IsHeroCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // Passes only when the unit is a MOD_Entity_Hero or a subclass of it.
        if (element is MOD_Entity_Hero)
            return true;
        return false;
    }
}

/// <summary>
/// 主角属性检测
/// </summary>
[LabelText("主人公属性检测")]
[HelpLink("https://docs.example/branch-checks#zNLQa")]
public class HeroAttrCheck : BaseBranchCheck
{
    public enum EType
    {
        [LabelText("小于")]
        Less,
        [LabelText("小于等于")]
        LessEqual,
        [LabelText("等于")]
        Equal,
        [LabelText("大于")]
        Greater,
        [LabelText("大于等于")]
        GreaterEqual,
        [LabelText("不等于")]
        UnEqual,
    }
    [ShowIfAttribute("@EheroType== EHeroAttribute.None&&EskillType== EExploreSkill.None", true)]
    [LabelText("人物属性")]
    public ERoleExtraAttribute EattrType;

    [ShowIfAttribute("@EattrType== ERoleExtraAttribute.None&&EskillType== EExploreSkill.None", true)]
    [LabelText("基础属性")]
    public EHeroAttribute EheroType = EHeroAttribute.None;
    [ShowIfAttribute("@EattrType== ERoleExtraAttribute.None&&EheroType== EHeroAttribute.None", true)]
    [LabelText("技能属性")]
    public EExploreSkill EskillType = EExploreSkill.None;

    [LabelText("比较类型")]
    public EType Type;

    [LabelText("目标值")]
    public int TargetValue = 0;

    /// <summary>
    /// Reads the scene hero's data, not element. If several selectors are set, the later one wins:
    /// skill over base attribute over extra attribute. With none set, the value is 0.
    /// </summary>
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        int curValue = 0;
        if (EattrType != ERoleExtraAttribute.None)
        {
            curValue = BattleHelper.SceneHeroData.GetRoleExtraAttrValue(EattrType);
        }
        if (EheroType != EHeroAttribute.None)
        {
            curValue = BattleHelper.SceneHeroData.GetAttributeValue(EheroType);
        }
        if(EskillType!= EExploreSkill.None)
        {
            curValue = BattleHelper.SceneHeroData.GetSkillValue(EskillType);
        }
        // Integer comparison of the current value against TargetValue. Example: current 7 with
        // Greater and TargetValue 5 passes.
        switch (Type)
        {
            case EType.Less:
                if (curValue < TargetValue) return true;
                break;
            case EType.LessEqual:
                if (curValue <= TargetValue) return true;
                break;
            case EType.Equal:
                if (curValue == TargetValue) return true;
                break;
            case EType.Greater:
                if (curValue > TargetValue) return true;
                break;
            case EType.GreaterEqual:
                if (curValue >= TargetValue) return true;
                break;
            case EType.UnEqual:
                if (curValue != TargetValue) return true;
                break;
            default:
                break;
        }
        return false;
    }
}



/// <summary>
/// NPC属性气泡检测
/// </summary>
[LabelText("NPC属性检测")]
[HelpLink("https://docs.example/branch-checks#llriI")]
public class NpcAttrCheck : BaseBranchCheck
{
    public enum EType
    {
        [LabelText("小于")]
        Less,
        [LabelText("小于等于")]
        LessEqual,
        [LabelText("等于")]
        Equal,
        [LabelText("大于")]
        Greater,
        [LabelText("大于等于")]
        GreaterEqual,
    }
    [ShowIfAttribute("@EheroType== EHeroAttribute.None&&EskillType== EExploreSkill.None", true)]
    [LabelText("人物属性")]
    public ERoleExtraAttribute EattrType;

    [ShowIfAttribute("@EattrType== ERoleExtraAttribute.None&&EskillType== EExploreSkill.None", true)]
    [LabelText("基础属性")]
    public EHeroAttribute EheroType = EHeroAttribute.None;
    [ShowIfAttribute("@EattrType== ERoleExtraAttribute.None&&EheroType== EHeroAttribute.None", true)]
    [LabelText("技能属性")]
    public EExploreSkill EskillType = EExploreSkill.None;
    [LabelText("比较类型")]
    public EType Type;

    [LabelText("目标值")]
    public int TargetValue = 0;
    /// <summary>
    /// Fallback NPC key, read only when the unit carries no NPC of its own.
    /// </summary>
    [LabelText("目标角色标识")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]
    public string TarNpcKey = "";

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // The unit's own NPC is used first. Only when it has none is TarNpcKey looked up, and an
        // empty key then fails.
        MOD_Entity_Npc npcmodel = element.Npc;
        if (npcmodel == null)
            if (!string.IsNullOrEmpty(TarNpcKey))
            {
                npcmodel = BattleHelper.GetTarNpcModel(TarNpcKey);
                if (npcmodel == null)
                {
                    // A key that resolves to no NPC logs an error and fails.
                    Debug.LogError("未找到对应ID的NPC数据： " + TarNpcKey);
                    return false;
                }
            }
            else
                return false;



        // Same selector precedence as HeroAttrCheck: skill overrides base attribute, which
        // overrides extra attribute. With none selected, 0 is compared.
        int curValue = 0;
        if (EattrType != ERoleExtraAttribute.None)
        {
            curValue = npcmodel.NpcData.GetRoleExtraAttrValue(EattrType);
        }
        if (EheroType != EHeroAttribute.None)
        {
            curValue = npcmodel.NpcData.GetAttributeValue(EheroType);
        }
        if (EskillType != EExploreSkill.None)
        {
            curValue = npcmodel.NpcData.GetSkillValue(EskillType);
        }
        // There is no not-equal option here; any other value falls through to false.
        switch (Type)
        {
            case EType.Less:
                if (curValue < TargetValue) return true;
                break;
            case EType.LessEqual:
                if (curValue <= TargetValue) return true;
                break;
            case EType.Equal:
                if (curValue == TargetValue) return true;
                break;
            case EType.Greater:
                if (curValue > TargetValue) return true;
                break;
            case EType.GreaterEqual:
                if (curValue >= TargetValue) return true;
                break;
            default:
                break;
        }
        return false;
    }
}


/// <summary>
/// 表演类事件状态检测
/// </summary>
[LabelText("表演状态检测")]
[HelpLink("https://docs.example/branch-checks#pMbt1")]
public class PerformanceStatusCheck : BaseBranchCheck
{
    public enum EState
    {
        [LabelText("存在")]
        Exit,
        [LabelText("不存在")]
        NoExit
    }

    [LabelText("索引标识")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.PerformaceStatusList")]
    public string EventKey;
    [LabelText("角色标识")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.NpcList")]
    public string NpcKey;
    [LabelText("比对类型")]
    public EState State = EState.Exit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // A non-empty NpcKey replaces the unit's own NPC; if that lookup returns null, the check
        // fails rather than falling back.
        MOD_Entity_Npc npcmodel = element.Npc;
        if (!string.IsNullOrEmpty(NpcKey))
        {
            npcmodel = BattleHelper.GetTarNpcModel(NpcKey);
        }
        if (npcmodel!=null)
        {
            // Exit passes when the NPC's current PerformanceKey equals EventKey, and NoExit passes
            // when it differs.
            if (npcmodel.CurrentRecordData.Loaction.PerformanceKey == EventKey)
            {
                if (State == EState.Exit)
                    return true;
                return false;
            }
            else if (State == EState.Exit)
                return false;
            else
                return true;
        }
        return false;
    }
}


/// <summary>
/// 检查角色职业
/// </summary>
[LabelText("角色职业检测")]
[HelpLink("https://docs.example/branch-checks#JHqVp")]
public class RoleProfessionCheck : BaseBranchCheck
{
    /// <summary>
    /// Defaults the target picker to show NPCs.
    /// </summary>
    public TargetData Target = new TargetData()
    {
        ShowType=TargetData.EShowType.Npc
    };
    [LabelText("职业列表")]
    public NameToIdList Occupations = new NameToIdList() { Type = MOD.ESheetType.Career };
    /// <summary>
    /// When true, the role's profession must be in the list; when false, it must be absent.
    /// </summary>
    [LabelText("是否为该职业")]
    public bool IsExit = false;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // A role that cannot be resolved fails whatever IsExit is.
        var role = Target.GetTargetRole(element);

        if (role == null)
            return false;

        // The resolved role's ProfessionId is matched against the career list's Ids. Example: list
        // {3,4}, role 4 and IsExit false fails.
        if (Occupations.Ids.Contains(role.GetRoleData().ProfessionId))
        {
            if (IsExit)
                return true;
        }
        else
        {
            if (!IsExit)
                return true;
        }

        return false;
    }
}
