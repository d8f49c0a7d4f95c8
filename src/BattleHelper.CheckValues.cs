/*
 * Works out the final value of a battle role's dice check and its chance of success. The value is
 * a base value plus value modifiers, and the chance also depends on the net count of reward and
 * punish dice. The overloads that take a role, a value type and a check id first find the role's
 * value and dice data with GetVariableData and GetDiceVariableData. They then get the base value
 * and modifier lists and pass them to the overloads that take lists. UpdateLuckAtkEffect uses the
 * success rate without dice to pick a luck-attack tier, then changes the pending DiceResultData to
 * match. The remaining helpers copy role, skill and behavior data into new objects and map item
 * affix types to display-name keys.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using Random = System.Random;
using System.Data.Common;
using System;
using System.Linq;
using Game;
using static Game.FixedSkill;


public static partial class BattleHelper
{
    /// <summary>
    /// 计算最终值
    /// </summary>
    public static int GetFinalCheckValue(BattleRole role,VariableData<int> valueData, int baseValue, List<CheckDetailData> valueDetailList,bool isDodgeCheck)
    {
        // Modifiers only take effect when they sum to a non-zero amount. With no modifiers, or
        // with modifiers that cancel out, the base value is returned unchanged, with no clamping.
        // A dodge base value already holds the role's base dodge.
        var finalValue = baseValue;
        int totalAddValue = 0;

        if(valueDetailList!=null&&valueDetailList.Count>0)
        {
            // Every entry's ChangeValue counts, whatever its other fields hold. For example,
            // entries of +10 and -5 give totalAddValue 5, so a base of 40 becomes 45 before any
            // bounds apply.
            valueDetailList.ForEach(o => {totalAddValue += o.ChangeValue;} );
        }
        finalValue += totalAddValue;

        if(totalAddValue != 0)
        {
            // The clamp applies only to values that declare bounds. The dodge cap below is a
            // separate limit.
            if(valueData._isExitMinMax)
            {
                // The lower bound comes from the _minValue field and the upper one from the
                // MaxValue property. For example, a base of 80 with +30 gives 110, which a max of
                // 99 clamps to 99.
                int min = valueData._minValue;
                int max = valueData.MaxValue;
                finalValue = Mathf.Clamp(finalValue,min,max);
            }

            if(isDodgeCheck)
            {
                // Player-side roles (own hero, investigators, partners) are capped at
                // MaxDodgeValue. Every other role is only floored at 0. For example, a dodge value
                // of 70 with a max of 60 gives 60 for a hero, but 70 for an enemy.
                if(role.Data.RoleType==ERoleType.Human||role.Data.RoleType==ERoleType.Investigator||role.Data.RoleType==ERoleType.Partner)
                {
                    int max = role.Data.MaxDodgeValue.Value;
                    // This runs after the declared-bounds clamp, so a hero's dodge ends at the
                    // smaller of the two limits and never below 0.
                    finalValue = Mathf.Max(0,Mathf.Min(finalValue,max));
                }
                else
                {
                    finalValue = Mathf.Max(0,finalValue);
                }
            }
        }

        return finalValue;
    }
    /// <summary>
    /// Resolves the data, base value and modifier list for one check and returns the clamped final
    /// value. A null role gives 0. addData must not be null, because its OverrideCheckValue and
    /// CheckRatio are read directly here.
    /// </summary>
    public static int GetFinalCheckValue(BattleRole role, EDiceValueType valueType, int checkId, CheckDetailAdditionalData addData)
    {
        if (role == null) return 0;

        VariableData<int> valueData = GetVariableData(role, valueType, checkId, addData);
        // A check counts as a dodge only when the type is ExtraAttr and the id is Dodge. The same
        // flag goes to both the modifier list and the final clamp, so the two stay consistent.
        bool isDodgeCheck = valueType == EDiceValueType.ExtraAttr && checkId == (int)ERoleExtraAttribute.Dodge;

        int baseValue =  GetFinalCheckDetailBaseValue(role, valueType, checkId,valueData,addData.OverrideCheckValue,addData.CheckRatio);
        List<CheckDetailData> valueDetailList = GetValueChangeDetailList(role, valueData, addData,baseValue,isDodgeCheck);

        int finalValue = GetFinalCheckValue(role,valueData, baseValue, valueDetailList,isDodgeCheck);
        return finalValue;
    }
    /// <summary>
    /// 计算成功率
    /// </summary>
    public static float GetCheckDetailSuccessRate(BattleRole role, EDiceValueType valueType,int checkId,VariableData<int> valueData, int baseValue, List<CheckDetailData> valueDetailList,List<CheckDetailData> diceDetailList = null,bool onlyNeedFinalValue=false)
    {
        //随机值是否固定命运
        if (role == null) return 0.01f;
        // A null role yields 0.01 rather than 0. A fixed result found in the modifiers then
        // decides the rate outright, skipping both the value and the dice.
        EDiceResult fixedResult = EDiceResult.None;
        if(valueDetailList!=null)
        {
            // List.Find returns the first match, so when several modifiers fix a result, only the
            // earliest in the list counts.
            CheckDetailData fixedCheckResult = valueDetailList.Find(o => o.FixedSkillResult != EDiceResult.None);
            if(fixedCheckResult != null)
            {
                fixedResult = fixedCheckResult.FixedSkillResult;
            }
        }
        if(fixedResult != EDiceResult.None)
        {
            float rate = 0;
            // Any fixed result whose level is at least that of Success gives a rate of exactly 1.
            // Any lower level gives exactly 0.
            if(GetLevel(fixedResult)>=GetLevel(EDiceResult.Success))
            {
                rate = 1f;
            }
            else
            {
                 rate = 0f;
            }
            GameHelper.MyDebug("最终检定值:" + rate.ToString(), 5);
            return rate;
        }

        //判断检定是不是闪避
        bool isDodgeCheck = valueType == EDiceValueType.ExtraAttr && checkId == (int)ERoleExtraAttribute.Dodge;

        // The same summing, clamping and dodge capping as the public overload apply here, so the
        // value shown and the value used for the rate agree.
        int finalValue = GetFinalCheckValue(role,valueData, baseValue, valueDetailList,isDodgeCheck);

        int extraDiceCount = 0;    
        int totalRewardDice = 0;
        int totalPunishDice = 0;
        
        int reducePunishDiceCount = 0;
        // Entries flagged IsReduceDice add to reducePunishDiceCount only when their ChangeValue is
        // negative, and positive reduce entries are dropped. Other entries split by sign: positive
        // into rewards, zero or negative into punishes, so totalPunishDice is never above 0. For
        // example, +2, -3 and a reduce entry of -1 give reward 2, punish -3 and reduce 1.
        if(diceDetailList!=null&&diceDetailList.Count>0)
        {
            diceDetailList.ForEach(o => {
                if(o.IsReduceDice)
                {
                    if(o.ChangeValue < 0)
                    {
                        reducePunishDiceCount += Mathf.Abs(o.ChangeValue);
                    }
                }
                else
                {
                   if(o.ChangeValue > 0) totalRewardDice += o.ChangeValue;
                    else totalPunishDice += o.ChangeValue;
                }
            });
        }
        //检查检定禁止奖惩骰
        if(role.Data != null)
        {
            // The disable checks run after tallying and before the reduction step. A disabled
            // punish total stays 0 however many reduce entries exist.
            if(role.Data.CheckDisableRewardDice(valueType,checkId))
            {
                totalRewardDice = 0;
            }

            if(role.Data.CheckDisablePunishDice(valueType,checkId))
            {
                totalPunishDice = 0;
            }
        }
        

        // 归0及减少惩罚骰的逻辑
        if (totalPunishDice < 0 && reducePunishDiceCount>0)
        {
            // The reduction offsets punish dice but can never turn them into rewards. For example,
            // punish -3 with reduce 1 gives -2, and punish -1 with reduce 4 gives 0, with the
            // surplus discarded.
            totalPunishDice = Mathf.Min(0, totalPunishDice + reducePunishDiceCount);
        }

        // The net is reward plus the negative punish total. For example, reward 2 and punish -2
        // give 0 extra dice.
        extraDiceCount = totalRewardDice + totalPunishDice;

        GameHelper.MyDebug("最终检定值:" + finalValue.ToString(), 5);
        GameHelper.MyDebug("减少的惩罚骰数:" + reducePunishDiceCount.ToString(), 5);
        GameHelper.MyDebug("总额外骰子数:" + extraDiceCount.ToString(), 5);

        // onlyNeedFinalValue is passed on as given, and the net dice count may be negative.
        return CalculateSuccessRate(finalValue, extraDiceCount,onlyNeedFinalValue);
    }

    /// <summary>
    /// Builds the whole check from the role alone. When ignoreDice is true, the dice list stays
    /// empty and GetDiceChangeDetailList is not called, so only the value and any fixed result
    /// shape the rate. onlyNeedFinalValue keeps its default of false on this path.
    /// </summary>
    public static float CalculateSuccessRate(BattleRole role, EDiceValueType valueType, int checkId,CheckDetailAdditionalData addData,bool ignoreDice = false)
    {
        if (role == null) return 0;
        VariableData<int> valueData = GetVariableData(role, valueType, checkId,addData);
        DiceVariableData diceData = GetDiceVariableData(role, valueType, checkId);

        int baseValue = GetFinalCheckDetailBaseValue(role, valueType, checkId,valueData,addData.OverrideCheckValue,addData.CheckRatio);
        List<CheckDetailData> valueDetailList = GetValueChangeDetailList(role, valueData, addData,baseValue,valueType == EDiceValueType.ExtraAttr && checkId == (int)ERoleExtraAttribute.Dodge);
        // An empty list and a null list both mean no dice to GetCheckDetailSuccessRate. Starting
        // with an empty list keeps the call below the same for both branches.
        List<CheckDetailData> diceDetailList = new List<CheckDetailData>();
        if (!ignoreDice)
            diceDetailList = GetDiceChangeDetailList(role,valueType,checkId,diceData,addData);

        return GetCheckDetailSuccessRate(role, valueType,checkId, valueData, baseValue,valueDetailList,diceDetailList);
    }

    /// <summary>
    /// Returns the net extra dice for a check without touching its value, or 0 for a null role. The
    /// tally, disable and reduction steps repeat those in GetCheckDetailSuccessRate. A change to
    /// one should be matched in the other, so the count shown agrees with the count behind the
    /// rate.
    /// </summary>
    public static int GetExDiceCount(BattleRole role, EDiceValueType valueType, int checkId,CheckDetailAdditionalData addData)
    {
        if (role == null) return 0;
        DiceVariableData diceData = GetDiceVariableData(role, valueType, checkId);
        List<CheckDetailData> diceDetailList = GetDiceChangeDetailList(role,valueType,checkId,diceData,addData);
      

        int extraDiceCount = 0;
        int totalRewardDice = 0;
        int totalPunishDice = 0;
        
        int reducePunishDiceCount = 0;
        if(diceDetailList!=null&&diceDetailList.Count>0)
        {
            diceDetailList.ForEach(o => {
                if(o.IsReduceDice)
                {
                    if(o.ChangeValue < 0)
                    {
                        reducePunishDiceCount += Mathf.Abs(o.ChangeValue);
                    }
                }
                else
                {
                   if(o.ChangeValue > 0) totalRewardDice += o.ChangeValue;
                    else totalPunishDice += o.ChangeValue;
                }
            });
        }
        //检查检定禁止奖惩骰
        if(role.Data != null)
        {
            if(role.Data.CheckDisableRewardDice(valueType,checkId))
            {
                totalRewardDice = 0;
            }

            if(role.Data.CheckDisablePunishDice(valueType,checkId))
            {
                totalPunishDice = 0;
            }
        }
        

        // 归0及减少惩罚骰的逻辑
        if (totalPunishDice < 0 && reducePunishDiceCount>0)
        {
            totalPunishDice = Mathf.Min(0, totalPunishDice + reducePunishDiceCount);
        }

        extraDiceCount = totalRewardDice + totalPunishDice;

        GameHelper.MyDebug("减少的惩罚骰数:" + reducePunishDiceCount.ToString(), 5);
        GameHelper.MyDebug("总额外骰子数:" + extraDiceCount.ToString(), 5);

        return extraDiceCount;
    }

    /// <summary>
    /// Maps a rate to a luck-attack tier: up to 0.3 gives Result1, above 0.3 up to 0.7 gives
    /// Result2, and above 0.7 up to 1 gives Result3. For example, 0.5 gives Result2. Negative rates
    /// fall into Result1. Rates above 1, and NaN, for which every comparison is false, give None.
    /// </summary>
    public static ELuckAtkResultType GetLuckAtkResultType(float successRate)
    {
        if(successRate <= 0.3f)
        {
            return global::MOD.ELuckAtkResultType.Result1;
        }
        else if(successRate > 0.3f && successRate <= 0.7f)
        {
            return global::MOD.ELuckAtkResultType.Result2;
        }
        else if(successRate > 0.7f&&successRate<=1)
        {
            return global::MOD.ELuckAtkResultType.Result3;
        }
        else
        {
            return global::MOD.ELuckAtkResultType.None;
        }
    }

    /// <summary>
    /// Applies a role's luck attack to a pending check. It returns early for a null role or data,
    /// or when luck attack is off. It switches luck attack off when the role cannot pay and nothing
    /// waives the cost. Otherwise it fires LuckAtk buffs and pays the luck cost once. It then
    /// adjusts the check value or adds temporary reward dice, and finally fires the equipment
    /// trigger.
    /// </summary>
    public static async Task UpdateLuckAtkEffect(BattleRole role, DiceResultData resultData)
    {
        if (role == null || role.Data == null) return;
        if (!role.UseLuckAtk)
            return;
        // The cost is waived when the trait is present and awake while the role's sanity state is
        // Collapse. The later role.Data null test inside the condition can never fail, because the
        // first line already returns on null data.
        bool haveNoSanCostTrait = false;
        if (TraitHelper.HaveTrait(role, GameConstants.HATE_THEOLOGY_TRAIT_ID))
        {
            var hateTheologyTrait = TraitHelper.GetTraitData(role, GameConstants.HATE_THEOLOGY_TRAIT_ID);
            if (hateTheologyTrait != null && hateTheologyTrait.CurrentState == ETraitState.Wake && role.Data!=null&&role.Data.SanState == ESanState.Collapse)
            {
                haveNoSanCostTrait = true;
            }
        }
        // When the role lacks luck and neither waiver applies, luck attack is switched off. The
        // method then returns before any buff or item trigger fires.
        if (role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck) < BattleConfig.Instance.LuckAtkCost && !role.LuckAtkNoCost && !haveNoSanCostTrait)
        {
            role.UseLuckAtk = false;
            return;
        }
        // LuckAtk buffs fire before resultData is checked, so they also run when there is no check
        // or its type is None.
        await role.TriggerBuffs(EBuffTriggerType.LuckAtk);

        if (resultData != null && resultData.CheckType != EDiceValueType.None)
        {
            // IsLuckAtkEffected lets the cost be paid only once. The flag is set even when the
            // cost was waived, and it is not reset here.
            if (!role.IsLuckAtkEffected)
            {
                // 扣除幸运
                if (!role.LuckAtkNoCost && !haveNoSanCostTrait)
                {
                    // The cost is passed as a negative number in text form. LuckCost buffs receive
                    // this same changeData object before ChangeAttr applies it.
                    ChangeAttrData changeData = new ChangeAttrData();
                    changeData.RoleExAttr.Type = ERoleExtraAttribute.Luck;
                    changeData.RoleExAttr.Value = (-BattleConfig.Instance.LuckAtkCost).ToString();
                    await role.TriggerBuffs(EBuffTriggerType.LuckCost, changeData);
                    await role.Data.ChangeAttr(true, changeData);
                }
                role.IsLuckAtkEffected = true;
            }

            // A fresh addData is used, and the tier is taken before LuckAtkType is set on it. The
            // tier therefore reflects the plain check with dice ignored, though a fixed result
            // still forces a rate of 0 or 1.
            var addData = new CheckDetailAdditionalData();

            // 获取强运状态
            var luckResultType = GetLuckAtkResultType(
                CalculateSuccessRate(role, resultData.CheckType, resultData.CheckId, addData, ignoreDice: true));

            // 检定结果修改
            addData.LuckAtkType = luckResultType;

            // 骰子数修改
            addData.IsSkillCompareCheck = resultData.IsSkillCompareDice;
            // Unite checks count as skill checks here, in line with GetVariableData, which
            // resolves both types the same way.
            addData.IsSkillCheck = resultData.CheckType == EDiceValueType.Skill || resultData.CheckType==EDiceValueType.Unite;
            addData.UniteSkill = resultData.UniteSkill;

            // Result1 and Result2 recompute CheckValue with LuckAtkType now set. Result3 leaves
            // the value alone and adds one temporary reward die. None changes neither.
            if (luckResultType == ELuckAtkResultType.Result1 || luckResultType == ELuckAtkResultType.Result2)
            {
                resultData.CheckValue = GetFinalCheckValue(role, resultData.CheckType, resultData.CheckId, addData);
            }
            else if (luckResultType == ELuckAtkResultType.Result3)
            {
                resultData.TmpRewardDice += 1;
            }
            // 启烈->强运
            if (luckResultType != ELuckAtkResultType.None)
            {
                // The blessing buff and trait each add one more die for any tier except None. For
                // example, Result3 with both gives 3 temporary reward dice.
                if (BuffHelper.HaveBuff(role, GameConstants.BLESSED_BUFF_ID))
                {
                    resultData.TmpRewardDice += 1;
                }
                if (TraitHelper.HaveTrait(role, GameConstants.BLESSDE_TRAIT_ID))
                {
                    resultData.TmpRewardDice += 1;
                }
            }
        }
        
        // 使用强运时的道具效果触发
        await role.TriggerEquipItemsEffect(ESkillTriggerType.UseLuckAtk);
    }
    
    /// <summary>
    /// 获取变化数据
    /// </summary>
    /// <param name="role"></param>
    /// <param name="valueType"></param>
    /// <param name="checkId"></param>
    /// <returns></returns>
    public static VariableData<int> GetVariableData(BattleRole role, EDiceValueType valueType, int checkId, CheckDetailAdditionalData addData)
    {
        // The result starts empty and is replaced only when a matching source exists. A missing
        // attribute, an unknown skill, a None id or an unhandled value type therefore gives an
        // empty VariableData instead of null. role.Data is read without a null check in the Attr,
        // Skill, Unite and ExtraAttr cases.
        VariableData<int> valueData = new VariableData<int>();

        switch (valueType)
        {
            case EDiceValueType.Attr:
                EHeroAttribute checkAttr = (EHeroAttribute)checkId;
                checkId = (int)checkAttr;
                // The attribute is used only when it is not None and the dictionary exists and
                // holds the key. This avoids a KeyNotFoundException from the indexer.
                if (checkAttr != EHeroAttribute.None&&role.Data.Attribute!=null&& role.Data.Attribute.AttrDict!=null&& role.Data.Attribute.AttrDict.ContainsKey(checkAttr))
                {
                    valueData = role.Data.Attribute.AttrDict[checkAttr];
                }
                break;
            case EDiceValueType.Skill:
            case EDiceValueType.Unite:
                var skillType = (GamePlayEvent.EExploreSkill)checkId;
                if (skillType != GamePlayEvent.EExploreSkill.None&&role.Data.RoleSkills!=null)
                {
                    // List.Find takes the first skill of the type, so a duplicate skill entry
                    // after it is never used.
                    var skill = role.Data.RoleSkills.Find(o => o.SkillType == skillType);
                    if(skill != null)
                    {
                        valueData = skill.SkillValue;
                    }
                }
                break;
            case EDiceValueType.ExtraAttr:
                ERoleExtraAttribute exAttr = (ERoleExtraAttribute)checkId;
                //扩展属性
                if (exAttr == ERoleExtraAttribute.CurrentHp)
                {
                    valueData = role.Data.Hp;
                }
                else if (exAttr == ERoleExtraAttribute.CurrentMp)
                {
                    valueData = role.Data.Mp;
                }
                else if (exAttr == ERoleExtraAttribute.CurrentSan)
                {
                    valueData = role.Data.San;
                }
                else if (exAttr == ERoleExtraAttribute.Dodge)
                {
                    valueData = role.Data.ExtraDodgeValue;
                }
                else if(exAttr == ERoleExtraAttribute.Armor)
                {
                    valueData = role.Data.Armor;
                }
                else if(exAttr == ERoleExtraAttribute.Luck)
                {
                    valueData = role.Data.Luck;
                }
                else
                {
                    // Extra attributes without their own data member get a fresh object holding
                    // only the current value from GetRoleExtraAttrValue.
                    valueData.Assign(role.Data.GetRoleExtraAttrValue(exAttr));
                }
                break;
            case EDiceValueType.Custom:
                if(addData!=null)
                {
                    // Custom checks take their value from addData, so a null addData leaves the
                    // empty default.
                    valueData.Assign(addData.CustomCheckValue);
                }
                break;
        }
        return valueData;
    }
    /// <summary>
    /// Mirrors GetVariableData for dice data, and attribute and skill entries serve as both value
    /// data and dice data. Among extra attributes, only CurrentSan and Dodge have a dice source.
    /// Other ids, and unhandled types, get an empty DiceVariableData. Custom checks use the role's
    /// CommonExDice rather than anything in addData.
    /// </summary>
    public static DiceVariableData GetDiceVariableData(BattleRole role, EDiceValueType valueType, int checkId)
    {
        DiceVariableData diceData = new DiceVariableData();

        switch (valueType)
        {
            case EDiceValueType.Attr:
                EHeroAttribute checkAttr = (EHeroAttribute)checkId;
                checkId = (int)checkAttr;
                if (checkAttr != EHeroAttribute.None&&role.Data.Attribute!=null&&role.Data.Attribute.AttrDict!=null&& role.Data.Attribute.AttrDict.ContainsKey(checkAttr))
                {
                    diceData = role.Data.Attribute.AttrDict[checkAttr];
                }
                break;
            case EDiceValueType.Skill:
            case EDiceValueType.Unite:
                var skillType = (GamePlayEvent.EExploreSkill)checkId;
                if (skillType != GamePlayEvent.EExploreSkill.None&&role.Data.RoleSkills!=null)
                {
                    var skill = role.Data.RoleSkills.Find(o => o.SkillType == skillType);
                    if(skill != null)
                    {
                        diceData = skill.SkillValue;
                    }
                }
                break;
            case EDiceValueType.ExtraAttr:
                ERoleExtraAttribute exAttr = (ERoleExtraAttribute)checkId;
                //扩展属性
                if (exAttr == ERoleExtraAttribute.CurrentSan)
                {
                    diceData = role.Data.CurrentSanExDice;
                }
                else if (exAttr == ERoleExtraAttribute.Dodge)
                {
                    diceData = role.Data.DodgeExDice;
                }
                break;
            case EDiceValueType.Custom:
                diceData = role.Data.CommonExDice;
                break;
        }
        return diceData;
    }

    /// <summary>
    /// Returns null for null input. Otherwise it fills a new NpcRoleData through CopyRoleData.
    /// </summary>
    public static NpcRoleData TransferHeroToNpcData(HeroRoleData data)
    {
        if (data == null)
            return null;
        NpcRoleData npcRoleData = new NpcRoleData();
        CopyRoleData(data, npcRoleData);
        return npcRoleData;
    }

    /// <summary>
    /// Copies role fields one by one. Plain values are assigned directly, single objects go through
    /// GameHelper.Clone, and each list is rebuilt as a new list whose elements are cloned or added
    /// one by one, so the target never holds the source's list instances. Returns silently if
    /// either side is null. Every source list used below must be non-null, because ForEach and
    /// AddRange are called on them without checks and a null one throws.
    /// </summary>
    public static void CopyRoleData(RoleData sourceData, RoleData targetData)
    {
        if (sourceData == null || targetData == null) return;
        targetData.ConfigId = sourceData.ConfigId;
        targetData.IsCustomRole = sourceData.IsCustomRole;
        targetData.HideState = sourceData.HideState;
        targetData.AI = sourceData.AI;
        //目前不能修改
        targetData.Custom_ModelRes = sourceData.Custom_ModelRes;
        targetData.Custom_HeadIcon = sourceData.Custom_HeadIcon;
        // A custom model name takes priority. The model reference is cloned only when there is no
        // name and the reference has a non-empty key, and otherwise the target keeps its own
        // values for both.
        if (!string.IsNullOrEmpty(sourceData.Custom_RoleModelName))
        {
            targetData.Custom_RoleModelName = sourceData.Custom_RoleModelName;
        }
        else if(sourceData.Custom_ModelReference!=null&&!string.IsNullOrEmpty(sourceData.Custom_ModelReference.Key))
        {
            targetData.Custom_ModelReference = GameHelper.Clone(sourceData.Custom_ModelReference);
        }

        // When the source icon or avatar reference is null, the target's existing value is left
        // unchanged rather than cleared.
        if(sourceData.Custom_IconReference!=null)
        {
            targetData.Custom_IconReference = GameHelper.Clone(sourceData.Custom_IconReference);
        }
        if(sourceData.OverrideAvatarReference!=null)
        {
            targetData.OverrideAvatarReference = GameHelper.Clone(sourceData.OverrideAvatarReference);
        }

        targetData.Custom_Name = sourceData.Custom_Name;
        targetData.Custom_Name_KeyData =  sourceData.Custom_Name_KeyData;
        targetData.RandomNameKey = sourceData.RandomNameKey;
        targetData.Custom_CareerNameKeyData = sourceData.Custom_CareerNameKeyData;
        targetData.Custom_ProfessionId = sourceData.Custom_ProfessionId;
        targetData.RoleType = sourceData.RoleType;
        // Tags and profession ids are value types, so adding them to a new list is enough to
        // separate the target from the source.
        targetData.RoleTags = new List<ERoleTag>();
        targetData.RoleTags.AddRange(sourceData.RoleTags);

        targetData.Gold = sourceData.Gold;

        targetData.Luck = GameHelper.Clone(sourceData.Luck);
        targetData.Hp = GameHelper.Clone(sourceData.Hp);
        targetData.Mp = GameHelper.Clone(sourceData.Mp);
        targetData.San = GameHelper.Clone(sourceData.San);

        
        targetData.AutoRecoverHp = GameHelper.Clone(sourceData.AutoRecoverHp);
        targetData.AutoRecoverMp = GameHelper.Clone(sourceData.AutoRecoverMp);

        targetData.Bullet = sourceData.Bullet;
        targetData.MoonLightStone = sourceData.MoonLightStone;
        targetData.Armor = GameHelper.Clone(sourceData.Armor);

        targetData.Parts = sourceData.Parts;
        targetData.AlertDis = sourceData.AlertDis;
        targetData.ActionSpeed = sourceData.ActionSpeed;
        targetData.ExtraDodgeValue = GameHelper.Clone(sourceData.ExtraDodgeValue);
        targetData.MaxDodgeValue = GameHelper.Clone(sourceData.MaxDodgeValue);
        targetData.ExtraSpeed = GameHelper.Clone(sourceData.ExtraSpeed);

        targetData.AbnormalState = sourceData.AbnormalState;
        targetData._lifeState = sourceData._lifeState;
        targetData.LifeState = sourceData.LifeState;

        targetData.AdditionalExperienceTraitLimit = GameHelper.Clone(sourceData.AdditionalExperienceTraitLimit);
        targetData.Attribute = GameHelper.Clone(sourceData.Attribute);

        targetData.SystemAttribute = GameHelper.Clone(sourceData.SystemAttribute);


        targetData.BuffList = new List<BuffData>();
        // Buffs are cloned one at a time, so later changes to a buff on one role do not reach the
        // same buff on the other.
        sourceData.BuffList.ForEach(o=>targetData.BuffList.Add(GameHelper.Clone(o)));

        targetData.ImmuneBuffData = GameHelper.Clone(sourceData.ImmuneBuffData);
        targetData.ImmuneDamageData = GameHelper.Clone(sourceData.ImmuneDamageData);
        targetData.SwitchCostData = GameHelper.Clone(sourceData.SwitchCostData);

       
        targetData.ProfessionIds = new List<int>();
        targetData.ProfessionIds.AddRange(sourceData.ProfessionIds);



        targetData.RoleSkills = new List<RoleSkill>();
        sourceData.RoleSkills.ForEach(o=>targetData.RoleSkills.Add(GameHelper.Clone(o)));
        targetData.BattleSkills = new List<global::Game.SkillData.BattleSkillData>();
        sourceData.BattleSkills.ForEach(o=>targetData.BattleSkills.Add(GameHelper.Clone(o)));
        targetData.MagicSkills = new List<global::Game.SkillData.MagicSkillData>();
        sourceData.MagicSkills.ForEach(o=>targetData.MagicSkills.Add(GameHelper.Clone(o)));
        targetData.StrikeBackSkill = GameHelper.Clone(sourceData.StrikeBackSkill);
        targetData.DamageBonus = GameHelper.Clone(sourceData.DamageBonus);

        targetData.BaseWeapon = GameHelper.Clone(sourceData.BaseWeapon);
        targetData.Weapons = new List<MOD_Dynamic_Item>();
        sourceData.Weapons.ForEach(o=>targetData.Weapons.Add(GameHelper.Clone(o)));
        targetData.Equips = new List<MOD_Dynamic_Item>();
        sourceData.Equips.ForEach(o=>targetData.Equips.Add(GameHelper.Clone(o)));
        targetData.BagItems = new List<MOD_Dynamic_Item>();
        sourceData.BagItems.ForEach(o=>targetData.BagItems.Add(GameHelper.Clone(o)));

        targetData.Traits = new List<MOD_Dynamic_Trait>();
        sourceData.Traits.ForEach(o=>targetData.Traits.Add(GameHelper.Clone(o)));
        targetData.TraitSwitch = GameHelper.Clone(sourceData.TraitSwitch);

        targetData.FixedDiceResults = GameHelper.Clone(sourceData.FixedDiceResults);

        targetData.BeDamageChangePercentData = GameHelper.Clone(sourceData.BeDamageChangePercentData);
        targetData.CauseDamageChangePercentData = GameHelper.Clone(sourceData.CauseDamageChangePercentData);
        targetData.DisableBuffsData = GameHelper.Clone(sourceData.DisableBuffsData);
        targetData.DisableOverlayBuffData = GameHelper.Clone(sourceData.DisableOverlayBuffData);

        targetData.NoConsumeLuckCount = sourceData.NoConsumeLuckCount;
        targetData.MagicUnlockRecord = new List<MagicUnlockData>();
        sourceData.MagicUnlockRecord.ForEach(o=>targetData.MagicUnlockRecord.Add(GameHelper.Clone(o)));
        targetData.MagicSkipCostCount = sourceData.MagicSkipCostCount;
        targetData.MaxSanLimit = sourceData.MaxSanLimit;
        targetData.NeedUnlockAllOption = sourceData.NeedUnlockAllOption;

        // 特技骰子修改
        targetData.AttackExtraDice = GameHelper.Clone(sourceData.AttackExtraDice);
        targetData.CommonExDice = GameHelper.Clone(sourceData.CommonExDice);
        targetData.CurrentSanExDice = GameHelper.Clone(sourceData.CurrentSanExDice);
        targetData.DodgeExDice = GameHelper.Clone(sourceData.DodgeExDice);

        //额外伤害
        targetData.ExtraDamageData = GameHelper.Clone(sourceData.ExtraDamageData);

        //素材技固定结果
        targetData.BattleSkillFixedResultData = GameHelper.Clone(sourceData.BattleSkillFixedResultData);
        targetData.ExploreSkillFixedResultData = GameHelper.Clone(sourceData.ExploreSkillFixedResultData);
        //素材技跳过骰子检定
        targetData.BattleSkillSkipDiceCheckData = GameHelper.Clone(sourceData.BattleSkillSkipDiceCheckData);

        //某个概念牌效果是否覆盖
        targetData.OverrideConceptTraitEffect = GameHelper.Clone(sourceData.OverrideConceptTraitEffect);
        //探索里是否免除减SAN
        targetData.CanReduceSanInExplore = GameHelper.Clone(sourceData.CanReduceSanInExplore);

        //神话图鉴系统
        targetData.RoleMythicalItemDatas = new List<MythicalGradeData>();
        sourceData.RoleMythicalItemDatas.ForEach(o => targetData.RoleMythicalItemDatas.Add(GameHelper.Clone(o)));


        targetData.DiceBorderDataList = new List<DiceBorderChangeData>();
        sourceData.DiceBorderDataList.ForEach(o => targetData.DiceBorderDataList.Add(GameHelper.Clone(o)));

        //调查员档案系统
        targetData.RoleLibraryKey = sourceData.RoleLibraryKey;
        targetData.CareerUnlockRecord = GameHelper.Clone(sourceData.CareerUnlockRecord);

        //血蜡烛
        targetData.HpBottomLimit = GameHelper.Clone(sourceData.HpBottomLimit);
        targetData.SanBottomLimit = GameHelper.Clone(sourceData.SanBottomLimit);

        //强制改变伤害类型
        targetData.FixedDamageTypeData = GameHelper.Clone(sourceData.FixedDamageTypeData);

        //禁用奖励(惩罚骰)
        targetData.DisableRewardAndPunishDiceDatas = new List<DisableRewardAndPunishDiceData>();
        // This list feeds the disable checks that zero reward or punish dice when success rates
        // are computed.
        sourceData.DisableRewardAndPunishDiceDatas.ForEach(o => targetData.DisableRewardAndPunishDiceDatas.Add(GameHelper.Clone(o)));

        targetData.AdditionalBattleSuccessGetItemData = GameHelper.Clone(sourceData.AdditionalBattleSuccessGetItemData);
    }

    /// <summary>
    /// Returns null for null input. After cloning, it points the copy back at the original's role,
    /// weapons, current weapon and effect info, so the copy acts on the same live objects as data.
    /// Config is cloned only when present, and SelectItems is a new list holding the same item
    /// references.
    /// </summary>
    public static global::Game.SkillData.BattleSkillData CopyBattleSkillData(global::Game.SkillData.BattleSkillData data)
    {
        if (data == null)
            return null;
        global::Game.SkillData.BattleSkillData copy = new global::Game.SkillData.BattleSkillData();
        copy = GameHelper.Clone(data);
        if (data.Config != null)
        {
            copy.Config = GameHelper.Clone(data.Config);
        }
        copy.Role = data.Role;
        copy.MasterHandWeapon = data.MasterHandWeapon;
        copy.OffHandWeapon = data.OffHandWeapon;
        copy.CurrentWeapon = data.CurrentWeapon;
        if (data.SelectItems != null)
        {
            copy.SelectItems = new List<MOD_Dynamic_Item>();
            copy.SelectItems.AddRange(data.SelectItems);
        }
        copy.EffectItemInfo = data.EffectItemInfo;
        return copy;
    }

    /// <summary>
    /// Returns null for null input. Config is passed to Clone with no null check, unlike in
    /// CopyBattleSkillData, and UnlockLevel is set again from the source after cloning.
    /// </summary>
    public static global::Game.SkillData.MagicSkillData CopyMagicSkillData(global::Game.SkillData.MagicSkillData data)
    {
        if (data == null)
            return null;
        global::Game.SkillData.MagicSkillData copy = new global::Game.SkillData.MagicSkillData();
        copy = GameHelper.Clone(data);
        copy.Config = GameHelper.Clone(data.Config);
        copy.UnlockLevel = data.UnlockLevel;
        return copy;
    }

    /// <summary>
    /// Returns null for null input. Nested battle and magic skill data are copied with the helpers
    /// above, and the role lists are rebuilt as new lists holding the same BattleRole references.
    /// Targets, CurDiceCheckTargets, SceneAddFilter and FilterRoles must be non-null, because
    /// AddRange throws on null.
    /// </summary>
    public static BattleActiveBehaviorData CopyBattleBehaviorData(BattleActiveBehaviorData data)
    {
        if (data == null)
            return null;

        BattleActiveBehaviorData copy = new BattleActiveBehaviorData();
        copy = GameHelper.Clone(data);
        copy.ActionType = data.ActionType;
        if (data.BattleSkillData != null)
        {
            copy.BattleSkillData = CopyBattleSkillData(data.BattleSkillData);
        }
        if (data.MagicData != null)
        {
            copy.MagicData = CopyMagicSkillData(data.MagicData);
        }
        copy.Self = data.Self;
        copy.Targets = new List<BattleRole>();
        copy.Targets.AddRange(data.Targets);
        copy.CurDiceCheckTargets = new List<BattleRole>();
        copy.CurDiceCheckTargets.AddRange(data.CurDiceCheckTargets);
        copy.SceneAddFilter = new List<BattleRole>();
        copy.SceneAddFilter.AddRange(data.SceneAddFilter);
        copy.InterceptTarget = data.InterceptTarget;
        if (data.CurrentDiceElementData != null)
        {
            // Dice element data is cloned only when present, so the copy can change it without
            // touching the original.
            copy.CurrentDiceElementData = GameHelper.Clone(data.CurrentDiceElementData);
        }
        copy.MagicNoCost = data.MagicNoCost;
        copy.IsCompleted = data.IsCompleted;
        copy.FilterRoles = new List<BattleRole>();
        copy.FilterRoles.AddRange(data.FilterRoles);
        return copy;
    }

    //强化词条的名字(魔法石光源、点火、易燃...)
    public static LocalizationKeyData GetName(this EItemStaticAffixType type)
    {
        // Each call returns a new global key object holding literal text for the affix. Types
        // without a case use the enum member name as their text.
        switch (type)
        {
            case EItemStaticAffixType.LightSource:
                return new LocalizationGlobalKeyData() { InputText = "光源" };
            case EItemStaticAffixType.FireSource:
                return new LocalizationGlobalKeyData() { InputText = "点火" };
            case EItemStaticAffixType.Inflammable:
                return new LocalizationGlobalKeyData() { InputText = "易燃" };
            case EItemStaticAffixType.Explosive:
                return new LocalizationGlobalKeyData() { InputText = "易爆" };
            case EItemStaticAffixType.Electric:
                return new LocalizationGlobalKeyData() { InputText = "电击" };
            case EItemStaticAffixType.Paralysis:
                return new LocalizationGlobalKeyData() { InputText = "麻痹" };
            case EItemStaticAffixType.BreakAction:
                return new LocalizationGlobalKeyData() { InputText = "打断" };
            case EItemStaticAffixType.LightFire:
                return new LocalizationGlobalKeyData() { InputText = "点燃" };
            case EItemStaticAffixType.Perceive:
                return new LocalizationGlobalKeyData() { InputText = "洞察" };
            default:
                return new LocalizationGlobalKeyData() { InputText = type.ToString() };
        }
    }
}
