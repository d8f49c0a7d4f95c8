/*
 * DiceValueData stores a dice expression as dice, a flat bonus and per-key variable bonuses. It
 * parses these from '+'-separated strings and sums them as a rolled, minimum or maximum value.
 * DiceResultData records one check for a role: what is checked, the rolled outcome, and temporary
 * reward and punish dice. GetExDice starts _GetExDice, which rebuilds the net extra-dice count
 * from BattleHelper, the role's prevention checks and the back-row buff, then clears the temporary
 * dice. Clear and ClearDiceCount reset the record and the role's matching temporary dice so the
 * record can serve the next check.
 */
using MOD;
using UnityEngine;
using System.Collections.Generic;
using System;
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.Events;

/// <summary>
/// Dices holds the dice; those added by a source carry its key. AddValue is an unkeyed flat bonus,
/// and AddVariableValue holds bonuses stored under source keys.
/// </summary>
public class DiceValueData
{
    public List<DiceData> Dices = new List<DiceData>();
    public string StrValue; //显示作用的文本
    public int AddValue;

    /// <summary>
    /// 额外的变量骰子数值
    /// </summary>
    public VariableData<int> AddVariableValue = new VariableData<int>();

    public bool IsEmptyDice
    {
        get
        {
            // Variable bonuses in AddVariableValue are not checked, so a value holding only keyed
            // bonuses still reports itself as empty.
            return string.IsNullOrEmpty(StrValue) && Dices.Count == 0 && AddValue <= 0;
        }
    }
    

    /// <summary>
    /// Rebuilds the base part of the expression from str. Dice with no source key and the flat
    /// bonus are replaced, while keyed dice and keyed bonuses from AddDiceValue are kept.
    /// </summary>
    public void FreshDiceValue(string str)
    {
        // Matches are collected first and removed afterwards, so the list is not changed while it
        // is being indexed.
        var emptyDices = new List<DiceData>();
        for (int i = 0; i < Dices.Count; i++)
        {
            var dice = Dices[i];
            if (string.IsNullOrEmpty(dice.SourceKey))
            {
                emptyDices.Add(dice);
            }
        }
        
        emptyDices.ForEach(o =>
        {
            Dices.Remove(o);
        });
        
        AddValue = 0;
        // AddValue is reset before this check, so a null or empty str drops the base dice and the
        // bonus but leaves StrValue at its old text.
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        StrValue = str;
        string[] arr = StrValue.Split('+');
        for (int i = 0; i < arr.Length; i++)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                continue;
            }
            // A part that CreateDice rejects is tried as an integer, and each such part overwrites
            // AddValue instead of adding to it. For "2+3" with both parts rejected, AddValue ends
            // as 3. Parts that are neither a dice nor an integer are dropped.
            DiceData dice = BattleHelper.CreateDice(arr[i], "");
            if (dice != null)
            {
                Dices.Add(dice);
            }
            else
            {
                if (int.TryParse(arr[i], out int intValue))
                {
                    AddValue = intValue;
                }
            }
        }
    }

    /// <summary>
    /// 增加骰子值
    /// </summary>
    /// <param name="str"></param>
    /// <param name="sourceKey"></param>
    public void AddDiceValue(string str, string sourceKey = "")
    {
        // Unlike FreshDiceValue, this appends to what is already there, and integer parts add up.
        // A part that is neither a dice nor an integer makes int.Parse throw a FormatException.
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        var arr = str.Split('+');
        for (int i = 0; i < arr.Length; i++)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                continue;
            }
            // Dice made here carry sourceKey, so RemoveVariableDiceValue can take them out again
            // under the same key.
            var dice = BattleHelper.CreateDice(arr[i], sourceKey);
            if (dice != null)
            {
                Dices.Add(dice);
            }
            else
            {
                // With no key an integer part goes to AddValue; otherwise it is stored under that
                // key. For example, AddDiceValue("2", "k") adds 2 under "k" and leaves AddValue
                // unchanged.
                if (string.IsNullOrEmpty(sourceKey))
                {
                    AddValue += int.Parse(arr[i]);
                }
                else
                {
                    AddVariableDiceValue(int.Parse(arr[i]), sourceKey);
                }
            }
        }
    }

    /// <summary>
    /// 添加变量骰子值
    /// </summary>
    /// <param name="addValue"></param>
    /// <param name="sourceKey"></param>
    public void AddVariableDiceValue(int addValue, string sourceKey)
    {
        AddVariableValue.Add(sourceKey, addValue);
    }

    /// <summary>
    /// 吧某个key的额外加骰
    /// </summary>
    /// <param name="sourceKey"></param>
    public void RemoveVariableDiceValue(string sourceKey)
    {
        // An empty key returns at once, so unkeyed base dice cannot be removed here;
        // FreshDiceValue replaces those.
        if (string.IsNullOrEmpty(sourceKey))
        {
            return;
        }
        // Removes the key's variable bonus and also every dice tagged with the same key.
        AddVariableValue.Remove(sourceKey);
        var removeList = new List<DiceData>();
        for (int i = 0; i < Dices.Count; i++)
        {
            var data = Dices[i];
            if (data.SourceKey == sourceKey)
            {
                removeList.Add(data);
            }
        }
        removeList.ForEach(o =>
        {
            Dices.Remove(o);
        });
    }
    
    /// <summary>
    /// 获取数值
    /// </summary>
    /// <param name="isMax">要获取最大的数值吗</param>
    /// <returns></returns>
    public int GetValue(bool isMax = false)
    {
        // Sums each dice's rolled value, or its maximum when isMax is true, then adds AddValue and
        // the total of the variable bonuses. For example, dice rolling 3 and 5 with AddValue 2 and
        // a variable total of 1 give 11.
        int value = 0;
        if (isMax)
        {
            for (int i = 0; i < Dices.Count; i++)
            {
                value += Dices[i].GetMaxValue();
            }
        }
        else
        {
            for (int i = 0; i < Dices.Count; i++)
            {
                value += Dices[i].GetValue();
            }
        }
        value += AddValue;
        // 计算额外的变量骰子值
        value += AddVariableValue.Value;
        return value;
    }

    public int GetMinValue()
    {
        // Uses each dice's minimum and counts the bonuses the same way as GetValue, so the minimum
        // and maximum differ only through the dice.
        int value = 0;
        for (int i = 0; i < Dices.Count; i++)
        {
            value += Dices[i].GetMinValue();
        }
        value += AddValue;
        // 计算额外的变量骰子值
        value += AddVariableValue.Value;
        return value;
    }

    public string GetShowValueString()
    {
        int min = GetMinValue();
        int max = GetValue(true);
        // A collapsed range shows a single number: with no dice and AddValue 4 this gives "4".
        // Otherwise it gives "min-max", such as "3-14".
        if (min == max)
        {
            return min.ToString();
        }
        return min.ToString() + "-" + max.ToString();
    }
}

/// <summary>
/// State of a single check for Role: the check definition (CheckType, CheckId, CheckValue), the
/// outcome (Result, ResultValue, DiceResultList) and the per-roll temporary reward and punish dice.
/// </summary>
public class DiceResultData
{
    /// <summary>
    /// Role is not written by ES3, so a loaded record needs Role set again, as
    /// BattleActionData.Install does, before the bounds or dice lookups can use it.
    /// </summary>
    [ES3NonSerializable]
    public BattleRole Role;
    public bool IsNoRoll;
    public EDiceResult TmpDiceResult;
    public EDiceResult FixedResult;
    public EDiceValueType CheckType;
    public int CheckId;
    
    public bool IsSkillCompareDice;
    
    public EExDiceType DiceType;
        
    public string OverrideCheckString; //如果不为空，替换显示文本
    public LocalizationKeyData CheckNameKey;
    public int CheckValue;
    public GamePlayEvent.EExploreSkill UniteSkill;
    public Sprite Icon;
    public int ResultValue;
    public bool IsSuccess => GetLevel() > 1;
    public EDiceResult Result;
    public string OrginDes;
        
    public List<int> DiceResultList = new List<int>();
    // 用于UI显示
    public int RollCount = -1;
    [ES3NonSerializable]
    public int ExtraCount;
        
    public EHeroAttribute OriginAttr;
        
    public GamePlayEvent.EExploreSkill OriginSkill;
    public ERoleExtraAttribute OriginExtraAttr;

    // 进站时会 + 当前 临时加多的骰子数，auto清除
    public int TmpPunishDice = 0;

    /// <summary>
    /// Added to ExtraCount in _GetExDice unless the role disables reward dice for this check, and
    /// zeroed by ClearTmpDice together with TmpPunishDice.
    /// </summary>
    public int TmpRewardDice = 0;

    /// <summary>
    /// Casts CheckId to the enum that matches CheckType and asks the role's data for that bound. It
    /// stays int.MaxValue when Role or Role.Data is null, when the id is None, or for any other
    /// CheckType.
    /// </summary>
    public int MaxCheckValue
    {
        get
        {
            int result = int.MaxValue;
            switch (CheckType)
            {
                case EDiceValueType.Attr:
                    var attr = (EHeroAttribute)CheckId;
                    if (Role != null && Role.Data != null && attr != EHeroAttribute.None)
                    {
                        result = Role.Data.Attribute.GetMaxValue(attr);
                    }
                    break;
                case EDiceValueType.Skill:
                // Unite checks read their bound from the skill named by CheckId, in the same way
                // as Skill checks.
                case EDiceValueType.Unite:
                    var skill = (GamePlayEvent.EExploreSkill)CheckId;
                    if (Role != null && Role.Data != null && skill != GamePlayEvent.EExploreSkill.None)
                    {
                        result = Role.Data.GetSkillMaxValue(skill);
                    }
                    break;
                case EDiceValueType.ExtraAttr:
                    var extraAttr = (ERoleExtraAttribute)CheckId;
                    if (Role != null && Role.Data != null && extraAttr != ERoleExtraAttribute.None)
                    {
                        result = Role.Data.GetRoleExtraAttrMaxValue(extraAttr);
                    }
                    break;
                default:
                    break;
            }
            return result;
        }
    }

    public int MinCheckValue
    {
        // Mirrors MaxCheckValue using the role's lower bounds, and falls back to int.MinValue in
        // the same cases.
        get
        {
            int result = int.MinValue;
            switch (CheckType)
            {
                case EDiceValueType.Attr:
                    var attr = (EHeroAttribute)CheckId;
                    if (Role != null && Role.Data != null && attr != EHeroAttribute.None)
                    {
                        result = Role.Data.Attribute.GetMinValue(attr);
                    }
                    break;
                case EDiceValueType.Skill:
                case EDiceValueType.Unite:
                    var skill = (GamePlayEvent.EExploreSkill)CheckId;
                    if (Role != null && Role.Data != null && skill != GamePlayEvent.EExploreSkill.None)
                    {
                        result = Role.Data.GetSkillMinValue(skill);
                    }
                    break;
                case EDiceValueType.ExtraAttr:
                    var extraAttr = (ERoleExtraAttribute)CheckId;
                    if (Role != null && Role.Data != null && extraAttr != ERoleExtraAttribute.None)
                    {
                        result = Role.Data.GetRoleExtraAttrMinValue(extraAttr);
                    }
                    break;
                default:
                    break;
            }
            return result;
        }
    }


    public int GetCompareValue()
    {
        // Level counts first and a lower ResultValue second. Level 3 with roll 40 gives 29960,
        // which is above level 2 with roll 5 at 19995. A higher level outranks a lower one as long
        // as ResultValue stays between 0 and 10000.
        return GetLevel() * 10000 - ResultValue;
    }

    // 7.25 计算奖励骰惩罚骰逻辑调整
    async void _GetExDice()
    {
        // BeforeExtraDice buffs run before BattleHelper builds the base count, so their effects on
        // the role are in place when it is read.
        await Role.TriggerBuffs(EBuffTriggerType.BeforeExtraDice);
        ExtraCount = 0;
        // 8.9 增加详细信息
        var additionalData = new CheckDetailAdditionalData();
        // Unite checks count as skill checks for the extra-dice lookup.
        additionalData.IsSkillCheck = CheckType == EDiceValueType.Skill || CheckType == EDiceValueType.Unite;
        additionalData.IsSkillCompareCheck = IsSkillCompareDice;
        additionalData.UniteSkill = UniteSkill;
                    
        // ExtraCount is a net figure: reward dice add to it and punish dice subtract from it. For
        // example, base 1 with TmpRewardDice 1 and TmpPunishDice 3 gives -1.
        ExtraCount = BattleHelper.GetExDiceCount(Role, CheckType, CheckId, additionalData);

        var haveRewardDicePreventEffect = false;
        var havePunishDicePreventEffect = false;
        // Without Role.Data both prevention flags stay false, so the temporary dice apply in full.
        if (Role != null && Role.Data != null)
        {
            haveRewardDicePreventEffect = Role.Data.CheckDisableRewardDice(CheckType, CheckId);
            havePunishDicePreventEffect = Role.Data.CheckDisablePunishDice(CheckType, CheckId);
        }

        // 角色可能会禁止对技能投掷奖励骰，奖励骰互相中和
        if (haveRewardDicePreventEffect)
        {
            GameHelper.MyDebug("有奖励骰失效效果", 5);
        }
        else
        {
            ExtraCount += TmpRewardDice;
        }
        // 角色可能会禁止对技能投掷惩罚骰，惩罚骰 - 奖励骰大于0 产生的骰子
        if (havePunishDicePreventEffect)
        {
            GameHelper.MyDebug("有惩罚骰失效效果", 5);
        }
        else
        {
            ExtraCount -= TmpPunishDice;
        }
        
        // 最后要清空单词投骰的临时骰子值
        var diceData = BattleHelper.GetDiceData(Role, CheckType, CheckId);
        
        
        if (BattleHelper.IsInBattle)
        {
            //处理后排buff减少惩罚骰的效果，这里只做减免1个
            var hasBackRowBuff = Role.CurrentBehaviourData != null && Role.CurrentBehaviourData.IsRunning && BuffHelper.HaveBuff(Role, GameConstants.BACK_POS_BUFF_ID);
            if (hasBackRowBuff)
            {
                var isNeedRemove = false;
                // For attacks, the buff needs a ranged attack, flagged directly or given by the
                // checked weapon's Remote attack type. For other actions, only item-throwing
                // skills qualify.
                if (Role.CurrentBehaviourData.IsAttackAction)
                {
                    var weapon = Role.CurrentBehaviourData.CurDiceCheckWeapon;
                    if ((Role.CurrentBehaviourData.IsRangeWeaponAttack || (weapon != null && weapon.Config != null && weapon.Config.Weapon != null &&
                                                                      weapon.Config.Weapon.AttackType == Game.SkillData.EAttackType.Remote)))
                    {
                        isNeedRemove = true;
                    }
                }
                else
                {
                    if (Role.CurrentBehaviourData.IsThrowItemSkill)
                    {
                        isNeedRemove = true;
                    }
                }
                // Only a net punish count is reduced, and only by one: -2 becomes -1, while 0 or a
                // positive count is left alone.
                if (ExtraCount < 0 && isNeedRemove)
                {
                    ExtraCount++;
                    GameHelper.MyDebug("后排buff生效，减少1惩罚骰");
                }
            }
        }
        


        // ExtraDice buffs run once the count is final and before the temporary dice are cleared on
        // the role's dice data and on this record.
        await Role.TriggerBuffs(EBuffTriggerType.ExtraDice);
        diceData.ClearTmpDice();
        ClearTmpDice();
    }

    /// <summary>
    /// 计算额外骰的数值
    /// </summary>
    void _CalculateExDiceCount()
    {
        _GetExDice();
    }

    /// <summary>
    /// Returns ExtraCount as it stands when control comes back from _GetExDice, which happens once
    /// that method reaches an await that does not complete at once.
    /// </summary>
    public int GetExDice()
    {
        _CalculateExDiceCount();
        return ExtraCount;
    }

    public int GetLevel()
    {
        // IsSuccess (level above 1) and GetCompareValue both build on this level.
        return BattleHelper.GetLevel(Result);
    }

    public void Clear()
    {
        // ClearDiceCount runs first because it needs the current CheckType and CheckId to find the
        // role's dice data, and this method then resets CheckType to None.
        ClearDiceCount();
        ClearDiceResultList();
        OverrideCheckString = "";
        CheckType = EDiceValueType.None;
        CheckNameKey = new LocalizationKeyData();
        CheckValue = 0;
        Icon = null;
        Result = EDiceResult.None;
        ResultValue = 0;
        RollCount = -1;
        IsNoRoll = false;
        FixedResult = EDiceResult.None;
        TmpDiceResult = EDiceResult.None;
        IsSkillCompareDice = false;
        DiceType = EExDiceType.Normal;
        ExtraCount = 0;
        OriginAttr = EHeroAttribute.None;
        OriginSkill = GamePlayEvent.EExploreSkill.None;
        OriginExtraAttr = ERoleExtraAttribute.None;
        UniteSkill = GamePlayEvent.EExploreSkill.None;
    }

    /// <summary>
    /// Clears the temporary dice both on the role's dice data for this check and on this record;
    /// without a Role, only the record is cleared.
    /// </summary>
    public void ClearDiceCount()
    {
        if (Role != null)
        {
            var dice = BattleHelper.GetDiceData(Role, CheckType, CheckId);
            dice.ClearTmpDice();
        }

        OrginDes = "";
        ClearTmpDice();
    }

    public void ClearTmpDice()
    {
        TmpPunishDice = 0;
        TmpRewardDice = 0;
    }

    public void ClearDiceResultList()
    {
        // The null-conditional lets a record with a null list be cleared without throwing.
        DiceResultList?.Clear();
    }

    public UnityAction FinishCallback;
}
