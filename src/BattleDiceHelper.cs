/*
 * Turns skill values into d100 rolls and graded results, from great success to great failure.
 * Borders come from the rolling role's system attributes plus per-check bonuses, and the same
 * formulas in GetGreatSuccessValue, GetDifficultySuccessValue and GetGreatFailureValue set every
 * band. Rerolls after a first result take one of three paths: a fixed result, a pseudorandom
 * result list, or a weighted range record. Solo checks keep one record per source role in
 * againDiceRanges. Opposed checks keep one shared table of attacker/defender result pairs in
 * CombatAgainDatas, built by InitAgainCombat before GetAgainCombatRoll draws from it. Both lists
 * are static and persist until ClearAgainData or ClearCombatData empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Battlehub.Utils;
using Game;
using GamePlayEvent;
using UnityEngine;


public static class BattleDiceHelper
{
    /// <summary>
    /// One entry per source role, found by comparing Soure with the check's Source. It holds that
    /// role's reroll weighting between calls to CalcAgainResultRoll.
    /// </summary>
    public static List<AgainDiceRangeData> againDiceRanges = new List<AgainDiceRangeData>();

    /// <summary>
    /// 传入自己，敌人技能数值，返回比较结果
    /// </summary>
    /// <param name="self"></param>
    /// <param name="target"></param>
    /// <param name="selfSkillvaule"></param>
    /// <param name="enemySkillvalue"></param>
    /// <returns></returns>
    public static int CompareSkillResult(BattleRole self, BattleRole target, int selfSkillvaule, int enemySkillvalue)
    {
        //计算自己的判定值
        var selfSucessType = CalcNormalRoll(self, selfSkillvaule);
        // Each side gets its own fresh roll, with default borders and show type None. Difficult
        // success is therefore never produced here.
        var enemySucessType = CalcNormalRoll(target, enemySkillvalue);

        // Results are compared by BattleHelper.GetLevel, not by raw roll. A higher level returns
        // 1, an equal level returns 0 and a lower level returns -1.
        if (BattleHelper.GetLevel(selfSucessType) > BattleHelper.GetLevel(enemySucessType))
        {
            return 1;
        }
        else if (BattleHelper.GetLevel(selfSucessType) == BattleHelper.GetLevel(enemySucessType))
        {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// 获得一次掷骰
    /// </summary>
    /// <param name="role"></param>
    /// <param name="skillVaule"></param>
    /// <returns></returns>
    public static EDiceResult CalcNormalRoll(BattleRole role, int skillVaule)
    {
        // The roll is 1 to 100 from GetRollVaule and is judged with the role's borders but no
        // attribute or skill bonuses.
        int rollVaule = GetRollVaule();
        return CalcNormalRoll(role, rollVaule, skillVaule);
    }

    /// <summary>
    /// 根据掷骰值和技能值，计算判定结果
    /// </summary>
    /// <param name="role"></param>
    /// <param name="rollVaule"></param>
    /// <param name="skillVaule"></param>
    /// <param name="panelType"></param>
    /// <returns></returns>
    public static EDiceResult CalcNormalRoll(BattleRole role, int rollVaule, int skillVaule, EDiceShowType panelType = EDiceShowType.None,
        EHeroAttribute attr = EHeroAttribute.None, EExploreSkill checkSkill = EExploreSkill.None,
        ERoleExtraAttribute extraAttr = ERoleExtraAttribute.None)
    {
        // Without a role or role data both borders stay 0, so the bands come from the skill value
        // alone.
        EDiceResult diceResult = EDiceResult.None;
        int greatSuccessBorder = 0;
        int greatFailureBorder = 0;

        if (role != null && role.Data != null)
        {
            // The border is the role's base system attribute plus any bonus that applies to this
            // attribute, skill or extra attribute. It shifts the great-success ceiling up and the
            // great-failure floor.
            greatSuccessBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatSuccessBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatSuccess, attr, checkSkill, extraAttr);
            greatFailureBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatFailBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatFail, attr, checkSkill, extraAttr);
        }

        // Example with skill 50 and both borders 0: maxSucValue = 50/10 = 5 and minFailValue = 5 +
        // 90 = 95.
        int maxSucValue = GetGreatSuccessValue(skillVaule, greatSuccessBorder);
        int minFailValue = GetGreatFailureValue(skillVaule, greatFailureBorder);

        // Dark variants are judged exactly like their plain counterparts. Any show type not
        // listed, such as SkillCompare, leaves the result as None.
        switch (panelType)
        {
            //都判定
            case EDiceShowType.None:
            case EDiceShowType.DarkDiceNone:
                // The checks run from the lowest band up, so their order decides overlaps. With
                // skill 50: roll 3 is great success, 40 is success, 70 is fail and 96 is great
                // failure.
                if (rollVaule <= maxSucValue)
                {
                    diceResult = EDiceResult.GreatSuccess;
                }
                else if (rollVaule <= skillVaule)
                {
                    diceResult = EDiceResult.Success;
                }
                else if (rollVaule < minFailValue)
                {
                    diceResult = EDiceResult.Fail;
                }
                else
                {
                    diceResult = EDiceResult.GreatFail;
                }
                break;
            //不算必成
            case EDiceShowType.NotBigSuc:
            case EDiceShowType.DarkNotBigSuc:
                // Great success is not possible here, so rolls up to the skill value count as
                // plain success. With skill 50, roll 3 is a success.
                if (rollVaule <= skillVaule)
                {
                    diceResult = EDiceResult.Success;
                }
                else if (rollVaule < minFailValue)
                {
                    diceResult = EDiceResult.Fail;
                }
                else
                {
                    diceResult = EDiceResult.GreatFail;
                }
                break;
            //不算必败
            case EDiceShowType.NotBigFail:
            case EDiceShowType.DarkNotBigFail:
                // Great failure is not possible here, so anything above the skill value is a plain
                // fail, even a roll of 100.
                if (rollVaule <= maxSucValue)
                {
                    diceResult = EDiceResult.GreatSuccess;
                }
                else if (rollVaule <= skillVaule)
                {
                    diceResult = EDiceResult.Success;
                }
                else
                {
                    diceResult = EDiceResult.Fail;
                }
                break;
            //大成功大失败都不算
            case EDiceShowType.NotBigAll:
            case EDiceShowType.DarkNotBigAll:
                // Only the skill value matters: a roll at or below it succeeds and a roll above it
                // fails.
                if (rollVaule <= skillVaule)
                {
                    diceResult = EDiceResult.Success;
                }
                else
                {
                    diceResult = EDiceResult.Fail;
                }
                break;
        }

        return diceResult;
    }

    /// <summary>
    /// 接着上次的骰子值打，算出一个新的数字
    /// 应用第二次骰等不同场合
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    public static int CalcAgainResultRoll(EDiceResult result, CheckDiceData tarData, EDiceShowType diceType, bool isCreatMode,
        int maxCreatSucValue = 0, int minCreatFailValue = 0, bool isRewardRoll = false)
    {
        // With no earlier result or no source role there is nothing to continue from, so a plain 1
        // to 100 roll is returned.
        if (result == EDiceResult.None || tarData.Source == null)
        {
            return GetRollVaule();
        }
        
        EDiceResult diceResult = EDiceResult.None;

        // A fixed result skips all weighting. GetTarRangeRoll then returns the top edge of that
        // band rather than a random roll.
        if (tarData.FixedResult != EDiceResult.None)
        {
            diceResult = tarData.FixedResult;
        }
        else if (tarData.PseudorandomDiceData != null && tarData.PseudorandomDiceData.IsPseudorandom)
        {
            int roll = 0;
            // AgainSamePseudorandomResult chooses whether the reroll draws from the first-roll
            // list or from the separate reroll list.
            if (tarData.PseudorandomDiceData.AgainSamePseudorandomResult)
            {
                roll = GetPseudorandomDiceRollValue(tarData.PseudorandomDiceData.PseudorandomResultList, tarData.CheckValue,
                    diceType, tarData.Source, tarData.RoleAttr, tarData.CheckSkill, tarData.HeroAttr);
            }
            else
            {
                roll = GetPseudorandomDiceRollValue(tarData.PseudorandomDiceData.AgainPseudorandomResultList, tarData.CheckValue,
                diceType, tarData.Source, tarData.RoleAttr, tarData.CheckSkill, tarData.HeroAttr);
            }
            
            // A 0 from the pseudorandom pool is not returned. diceResult stays None, so
            // GetTarRangeRoll produces 0 and falls back to a fresh random roll.
            if (roll > 0)
            {
                return roll;
            }
        }
        else
        {
            AgainDiceRangeData calcData = null;
            // Only the first record for this source is used, so each role shares one weighting
            // across its rerolls.
            for (int i = 0; i < againDiceRanges.Count; i++)
            {
                if (againDiceRanges[i].Soure == tarData.Source)
                {
                    calcData = againDiceRanges[i];
                    break;
                }
            }

            // A normal reroll creates the record on first use or updates it with the latest
            // result. A reward roll leaves the weighting untouched and only reads it.
            if (!isRewardRoll)
            {
                if (calcData == null)
                {
                    calcData = new AgainDiceRangeData();
                    calcData.Init(tarData, isCreatMode);
                    calcData.CalcAgainRange(result);
                    againDiceRanges.Add(calcData);
                }
                else
                {
                    calcData.CalcAgainRange(result);
                }    
            }
            
            if (calcData == null)
            {
                // A reward roll with no earlier record returns -1, and callers must handle that
                // value.
                return -1;
            }

            // The record picks the band for this reroll from its current weights. GetTarRangeRoll
            // then turns that band into a concrete roll.
            diceResult = calcData.CalcRestRollResult();
        }
        
        // The isFixedResult flag is true only on the fixed-result path; the range path always
        // draws randomly inside the band.
        return GetTarRangeRoll(diceResult, isCreatMode, tarData.CheckValue,
            maxCreatSucValue, minCreatFailValue, tarData.FixedResult != EDiceResult.None);
    }

    /// <summary>
    /// 获得目标判定区间，返回此区间内的随机数
    /// </summary>
    /// <param name="tarResult"></param>
    /// <param name="isCreatMode"></param>
    /// <param name="checkValue"></param>
    /// <param name="maxCreatSucValue"></param>
    /// <param name="minCreatFailValue"></param>
    /// <returns></returns>
    public static int GetTarRangeRoll(EDiceResult tarResult, bool isCreatMode, int checkValue,
        int maxCreatSucValue = 0, int minCreatFailValue = 0, bool isFixedResult = false)
    {
        // Any result not handled below, including None, leaves roll at 0 and so ends as a fresh
        // random roll.
        int roll = 0;
        switch (tarResult)
        {
            case EDiceResult.GreatSuccess:
                // With maxCreatSucValue 5 this draws 1 to 5, because the int Range upper bound is
                // exclusive. With the default 0, a fixed great success yields 0 and is rerolled
                // below.
                roll = isFixedResult ? maxCreatSucValue : UnityEngine.Random.Range(1, maxCreatSucValue + 1);
                break;
            case EDiceResult.Success:
                if (isCreatMode)
                {
                    // In creat mode success excludes the great-success band. With max 5 and check
                    // 50 the roll is 6 to 50.
                    roll = isFixedResult ? checkValue : UnityEngine.Random.Range(maxCreatSucValue + 1, checkValue + 1);
                }
                else
                {
                    // Outside creat mode success spans 1 to the check value, overlapping the
                    // great-success band.
                    roll = isFixedResult ? checkValue : UnityEngine.Random.Range(1, checkValue + 1);
                }

                break;
            case EDiceResult.Fail:
                if (isCreatMode)
                {
                    // In creat mode fail lies between the check value and the great-failure floor.
                    // With check 50 and floor 95 it is 51 to 94, or 94 when fixed.
                    roll = isFixedResult ? minCreatFailValue - 1 : UnityEngine.Random.Range(checkValue + 1, minCreatFailValue);
                }
                else
                {
                    // Outside creat mode fail covers everything above the check value, and a fixed
                    // fail is 100.
                    roll = isFixedResult ? 100 : UnityEngine.Random.Range(checkValue + 1, 101);
                }

                break;
            case EDiceResult.GreatFail:
                // Great failure spans the floor to 100. With the default floor 0 the draw starts
                // at 0 and may be replaced below.
                roll = isFixedResult ? 100 : UnityEngine.Random.Range(minCreatFailValue, 101);
                break;
        }

        // Non-positive rolls are replaced with a fresh 1 to 100 roll, and anything above 100 is
        // capped. The result always stays in 1 to 100.
        if (roll <= 0)
        {
            roll = GetRollVaule();
        }
        if (roll > 100)
        {
            roll = 100;
        }
        
        return roll;
    }

    /// <summary>
    /// 清理二次算骰数据
    /// </summary>
    public static void ClearAgainData()
    {
        // Drops every role's reroll record, so the next CalcAgainResultRoll starts new weighting
        // for each source.
        againDiceRanges.Clear();
    }

    #region 对抗判定0

    
    /// <summary>
    /// The shared opposed-check table of attacker/defender result pairs, each with an original and
    /// a current probability. It is built once by InitAgainCombat and reused until ClearCombatData.
    /// </summary>
    public static List<AgainCombatRangeData> CombatAgainDatas = new List<AgainCombatRangeData>();

    /// <summary>
    /// 进入对抗，先算出双方掷骰区间
    /// </summary>
    /// <param name="atkData"></param>
    /// <param name="defData"></param>
    public static void InitAgainCombat(CheckDiceData atkData, CheckDiceData defData)
    {
        // Once the table holds entries it is not rebuilt. Later calls keep the existing weights
        // until ClearCombatData empties it.
        if (CombatAgainDatas != null && CombatAgainDatas.Count > 0)
        {
            return;
        }
        
        // When both sides have fixed results no table is needed, because GetAgainCombatRoll
        // returns fixed rolls for both.
        if (atkData.FixedResult != EDiceResult.None
            && defData.FixedResult != EDiceResult.None)
        {
            return;
        }
        
        //获取进入对抗对的掷骰结果
        CombatAgainDatas = _GetAllResultRange();
        // Each side gets five bands with their chances. GetAgainCombatRoll later draws rolls from
        // the same band borders through GetTarCombatRangeRoll.
        List<AgainCombatDiceRangeData> atkCombatData = _GetDiceRangeData(atkData);
        List<AgainCombatDiceRangeData> defCombatData = _GetDiceRangeData(defData);

        //重新计算概率
        float allPro = 0;
        for (int i = 0; i < CombatAgainDatas.Count; i++)
        {
            AgainCombatRangeData data = CombatAgainDatas[i];
            var atk = _GetTarDiceRangeData(data.AtkResult, atkCombatData);
            var def = _GetTarDiceRangeData(data.DefResult, defCombatData);

            // A pair's weight is the attacker band chance times the defender band chance. For two
            // checks of 50, great success against great success is 0.05 × 0.05 = 0.0025.
            data.OrginProValue = atk.ProValue * def.ProValue;
            allPro += data.OrginProValue;
        }

        for (int i = 0; i < CombatAgainDatas.Count; i++)
        {
            var data = CombatAgainDatas[i];
            // Weights are divided by their total so the pairs sum to 1. OrginProValue is then
            // overwritten with this normalised value, which serves as the base for later
            // reweighting.
            data.CalcProValue = data.OrginProValue / allPro;
            data.OrginProValue = data.CalcProValue;
        }
    }

    /// <summary>
    /// Returns -1 for both rolls when the table was never set up, unless both sides have fixed results.
    /// </summary>
    public static CombatAgainRollData GetAgainCombatRoll(EDiceResult atkResult, EDiceResult defResult, CheckDiceData atkData, CheckDiceData defData, bool isRewardDice, EDiceShowType diceType)
    {
        // Rolls default to 0 until a branch below sets them.
        CombatAgainRollData data = new CombatAgainRollData();
        
        if (atkData != null && defData != null && atkData.FixedResult != EDiceResult.None
                                                && defData.FixedResult != EDiceResult.None)
        {
            data.AtkRoll = GetTarCombatRangeRoll(atkData.FixedResult, atkData,true);
            data.DefRoll = GetTarCombatRangeRoll(defData.FixedResult, defData,true);
            return data;
        }

        // Without a table, the sentinel -1 is returned for both rolls.
        if (CombatAgainDatas == null || CombatAgainDatas.Count <= 0)
        {
            data.AtkRoll = -1;
            data.DefRoll = -1;
            return data;
        }
        
        
        AgainCombatRangeData targetRangeData;
        // A normal reroll lowers or raises the chance of the pair just rolled, then renormalises
        // every pair. A reward roll draws from the current weights unchanged.
        if (!isRewardDice)
        {
            AgainCombatRangeData targetData = null;
            for (int i = 0; i < CombatAgainDatas.Count; i++)
            {
                AgainCombatRangeData rangeData = CombatAgainDatas[i];
                if (rangeData.AtkResult == atkResult && rangeData.DefResult == defResult)
                {
                    targetData = rangeData;
                    break;
                }
            }
            // CalcCount records how often this pair has been rerolled. It feeds
            // GetCalcProbability, whose factor times the original weight gives the new weight.
            targetData.CalcCount++;
            targetData.CalcProValue = targetData.GetCalcProbability(targetData.CalcCount) * targetData.OrginProValue;
            float allPro = 0;
            // The total is taken after the matched pair changes, so dividing by it keeps all
            // CalcProValue summing to 1.
            for (int i = 0; i < CombatAgainDatas.Count; i++)
            {
                AgainCombatRangeData rangeData = CombatAgainDatas[i];
                allPro += rangeData.CalcProValue;
            }
            for (int i = 0; i < CombatAgainDatas.Count; i++)
            {
                CombatAgainDatas[i].CalcProValue = CombatAgainDatas[i].CalcProValue / allPro;
            }
        }
        
        // One attacker/defender pair is drawn by weight, and both sides' rolls come from that
        // single draw.
        targetRangeData = _RandomRollRange();
        if (targetRangeData == null)
        {
            data.AtkRoll = -1;
            data.DefRoll = -1;
            return data;
        }

        // A pseudorandom list takes the place of the drawn pair's attacker result, and the list
        // choice follows the same flag as in CalcAgainResultRoll.
        if (atkData != null && atkData.PseudorandomDiceData != null && atkData.PseudorandomDiceData.IsPseudorandom)
        {
            if (atkData.PseudorandomDiceData.AgainSamePseudorandomResult)
            {
                data.AtkRoll = GetPseudorandomDiceRollValue(atkData.PseudorandomDiceData.PseudorandomResultList, atkData.CheckValue,
                    diceType, atkData.Source, atkData.RoleAttr, atkData.CheckSkill, atkData.HeroAttr);
            }
            else
            {
                data.AtkRoll = GetPseudorandomDiceRollValue(atkData.PseudorandomDiceData.AgainPseudorandomResultList, atkData.CheckValue,
                    diceType, atkData.Source, atkData.RoleAttr, atkData.CheckSkill, atkData.HeroAttr);
            }
        }
        else
        {
            data.AtkRoll = GetTarCombatRangeRoll(targetRangeData.AtkResult, atkData, false);
        }
        
        // A fixed result is applied last, so it wins over both the pseudorandom and the drawn
        // roll.
        if (atkData != null && atkData.FixedResult != EDiceResult.None)
        {
            data.AtkRoll = GetTarCombatRangeRoll(atkData.FixedResult, atkData,true);
        }

        
        // The defender is handled the same way as the attacker, with a fixed result again applied
        // last.
        if (defData != null && defData.PseudorandomDiceData != null && defData.PseudorandomDiceData.IsPseudorandom)
        {
            if (defData.PseudorandomDiceData.AgainSamePseudorandomResult)
            {
                data.DefRoll = GetPseudorandomDiceRollValue(defData.PseudorandomDiceData.PseudorandomResultList, defData.CheckValue,
                    diceType, defData.Source, defData.RoleAttr, defData.CheckSkill, defData.HeroAttr);
            }
            else
            {
                data.DefRoll = GetPseudorandomDiceRollValue(defData.PseudorandomDiceData.AgainPseudorandomResultList, defData.CheckValue,
                    diceType, defData.Source, defData.RoleAttr, defData.CheckSkill, defData.HeroAttr);
            }
        }
        else
        {
            data.DefRoll = GetTarCombatRangeRoll(targetRangeData.DefResult, defData, false);    
        }

        if (defData != null && defData.FixedResult != EDiceResult.None)
        {
            data.DefRoll = GetTarCombatRangeRoll(defData.FixedResult, defData,true);
        }
        
        return data;
    }

    /// <summary>
    /// Turns a target band into a roll for one side of an opposed check. It uses the same borders
    /// as _GetDiceRangeData, so each drawn roll lands in the band whose chance was weighted.
    /// </summary>
    public static int GetTarCombatRangeRoll(EDiceResult tarResult, CheckDiceData checkData, bool isFixedResult)
    {
        int atkGreatSuccessBorder = 0;
        int atkGreatFailureBorder = 0;
        int atkDifficultySuccessBorder = 0;
        var role = checkData.Source;

        if (role != null && role.Data != null)
        {
            atkGreatSuccessBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatSuccessBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatSuccess, checkData.RoleAttr, checkData.CheckSkill, checkData.HeroAttr);
            atkGreatFailureBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatFailBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatFail, checkData.RoleAttr, checkData.CheckSkill, checkData.HeroAttr);
            atkDifficultySuccessBorder = role.Data.GetDiceBorderAddValue(EDiceResult.DiffSuc, checkData.RoleAttr, checkData.CheckSkill, checkData.HeroAttr);
        }

        int atkMaxValueSuccess = GetGreatSuccessValue(checkData.CheckValue, atkGreatSuccessBorder);
        int atkMinValueFailed = GetGreatFailureValue(checkData.CheckValue, atkGreatFailureBorder);

        int atkDiffValueSuccess = GetDifficultySuccessValue(checkData.CheckValue, atkDifficultySuccessBorder);
        // Difficult success must sit above great success. With check 10, great success is 1 and
        // difficult success is 5, so it stays 5; a border that made it 1 would be raised to 2.
        if (atkDiffValueSuccess <= atkMaxValueSuccess)
        {
            atkDiffValueSuccess = atkMaxValueSuccess + 1;
        }

        int result = 0;
        switch (tarResult)
        {
            case EDiceResult.GreatSuccess:
                // With isFixedResult each band returns its top edge. With check 50 and no borders
                // that gives 5, 25, 50, 94 and 100.
                result = isFixedResult ? atkMaxValueSuccess : UnityEngine.Random.Range(1, atkMaxValueSuccess + 1);
                break;
            case EDiceResult.DiffSuc:
                // With check 50 and no borders the difficult-success draw is 6 to 25.
                result = isFixedResult ? atkDiffValueSuccess : UnityEngine.Random.Range(atkMaxValueSuccess + 1, atkDiffValueSuccess + 1);
                break;
            case EDiceResult.Success:
                // Plain success starts above difficult success, 26 to 50 for check 50.
                result = isFixedResult ? checkData.CheckValue : UnityEngine.Random.Range(atkDiffValueSuccess + 1, checkData.CheckValue + 1);
                break;
            case EDiceResult.Fail:
                // Fail runs from just above the check value to below the great-failure floor, 51
                // to 94 for check 50.
                result = isFixedResult ? atkMinValueFailed - 1 : UnityEngine.Random.Range(checkData.CheckValue + 1, atkMinValueFailed);
                break;
            case EDiceResult.GreatFail:
                // Great failure runs from the floor to 100 inclusive.
                result = isFixedResult ? 100 : UnityEngine.Random.Range(atkMinValueFailed, 101);
                break;
        }

        // As in GetTarRangeRoll, a non-positive roll becomes a fresh random roll and the result is
        // capped at 100.
        if (result <= 0)
        {
            result = GetRollVaule();
        }
        if (result > 100)
        {
            result = 100;
        }
        
        return result;
    }

    public static void ClearCombatData()
    {
        // Empties the shared table, so the next InitAgainCombat builds it again from the new
        // checks.
        CombatAgainDatas.Clear();
    }
    
    //根据概率，随机约束区间
    private static AgainCombatRangeData _RandomRollRange()
    {
        // The float draw can return exactly 100, since Unity's float Range includes its maximum. A
        // 0 is moved to 100 so it does not land before every bucket.
        var value = UnityEngine.Random.Range(0f,100f);
        if (value == 0)
        {
            value = 100f;
        }
        // Cumulative weights are scaled to percent. With weights 0.3 and 0.7, a value of 42 passes
        // the 30 bucket and stops at the 100 bucket.
        float runningTotal = 0;
        for (int i = 0; i < CombatAgainDatas.Count; i++)
        {
            var data = CombatAgainDatas[i];
            runningTotal += data.CalcProValue * 100f;
            if (value < runningTotal)
            {
                return data;
            }
        }

        // If rounding leaves the total below the drawn value, the first pair is returned. An empty
        // table returns null.
        if (CombatAgainDatas.Count <= 0)
        {
            return null;
        }
        return CombatAgainDatas[0];
    }
    
    /// <summary>
    /// 对抗区间重算-获得全部组合
    /// </summary>
    /// <returns></returns>
    private static List<AgainCombatRangeData> _GetAllResultRange()
    {
        List<AgainCombatRangeData> resultData = new List<AgainCombatRangeData>();
        // This builds 25 pairs from the EDiceResult values 1 to 5 for each side, and
        // InitAgainCombat looks each value up among the five bands.
        for (int i = 1; i <= 5; i++)
        {
            for (int j = 1; j <= 5; j++)
            {
                AgainCombatRangeData data = new AgainCombatRangeData();
                data.AtkResult = (EDiceResult) i;
                data.DefResult = (EDiceResult) j;
                resultData.Add(data);
            }
        }

        return resultData;
    }

    /// <summary>
    /// 对抗区间-获得单次判定种的掷骰区间
    /// </summary>
    /// <param name="checkData"></param>
    /// <returns></returns>
    private static List<AgainCombatDiceRangeData> _GetDiceRangeData(CheckDiceData checkData)
    {
        int atkGreatSuccessBorder = 0;
        int atkGreatFailureBorder = 0;
        int atkDifficultySuccessBorder = 0;
        var role = checkData.Source;
        
        // These borders match GetTarCombatRangeRoll exactly, so the chances here describe the
        // bands it rolls in.
        if (role != null && role.Data != null)
        {
            atkGreatSuccessBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatSuccessBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatSuccess, checkData.RoleAttr, checkData.CheckSkill, checkData.HeroAttr);
            atkGreatFailureBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatFailBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatFail, checkData.RoleAttr, checkData.CheckSkill, checkData.HeroAttr);
            atkDifficultySuccessBorder = role.Data.GetDiceBorderAddValue(EDiceResult.DiffSuc, checkData.RoleAttr, checkData.CheckSkill, checkData.HeroAttr);
        }

        int atkMaxValueSuccess = GetGreatSuccessValue(checkData.CheckValue, atkGreatSuccessBorder);
        int atkMinValueFailed = GetGreatFailureValue(checkData.CheckValue, atkGreatFailureBorder);

        // The hard success border is kept above great success, as GetTarCombatRangeRoll keeps it,
        // so the hard success chance never comes out negative.
        int atkDiffValueSuccess = GetDifficultySuccessValue(checkData.CheckValue, atkDifficultySuccessBorder);
        atkDiffValueSuccess = Mathf.Max(atkDiffValueSuccess, atkMaxValueSuccess + 1);

        //重新计算 范围/概率  已区分超级成功、困难成功、成功、失败、大失败
        AgainCombatDiceRangeData greatSuccessRange = new AgainCombatDiceRangeData();
        AgainCombatDiceRangeData diffSuccessRange = new AgainCombatDiceRangeData();
        AgainCombatDiceRangeData successRange = new AgainCombatDiceRangeData();
        AgainCombatDiceRangeData failRange = new AgainCombatDiceRangeData();
        AgainCombatDiceRangeData greatFailRange = new AgainCombatDiceRangeData();

        greatSuccessRange.DiceResult = EDiceResult.GreatSuccess;
        // The band widths add up to 100, so the five chances sum to 1. For check 50 with no
        // borders, great success is 5/100 = 0.05.
        greatSuccessRange.ProValue = (float) atkMaxValueSuccess / 100f;
        
        diffSuccessRange.DiceResult = EDiceResult.DiffSuc;
        // Difficult success is the span above great success, (25 − 5)/100 = 0.20 for check 50.
        diffSuccessRange.ProValue = (float) (atkDiffValueSuccess - atkMaxValueSuccess) / 100f;
        
        successRange.DiceResult = EDiceResult.Success;
        // Plain success is the span up to the check value, (50 − 25)/100 = 0.25 for check 50.
        successRange.ProValue = (float) (checkData.CheckValue - atkDiffValueSuccess) / 100f;
        
        failRange.DiceResult = EDiceResult.Fail;
        // Fail is the span from the check value to the great-failure floor, (95 − 50)/100 = 0.45
        // for check 50.
        failRange.ProValue = (float) (atkMinValueFailed - checkData.CheckValue) / 100f;
        
        greatFailRange.DiceResult = EDiceResult.GreatFail;
        // Great failure is the span from the floor to 100, (100 − 95)/100 = 0.05 for check 50.
        greatFailRange.ProValue = (float) (100 - atkMinValueFailed) / 100f;
        
        List<AgainCombatDiceRangeData> checkRanges = new List<AgainCombatDiceRangeData>();
        checkRanges.Add(greatSuccessRange);
        checkRanges.Add(diffSuccessRange);
        checkRanges.Add(successRange);
        checkRanges.Add(failRange);
        checkRanges.Add(greatFailRange);

        return checkRanges;
    }

    private static AgainCombatDiceRangeData _GetTarDiceRangeData(EDiceResult diceResult, List<AgainCombatDiceRangeData> tarDatas)
    {
        // The first band with a matching result is returned, and null is returned when none
        // matches.
        for (int i = 0; i < tarDatas.Count; i++)
        {
            if (tarDatas[i].DiceResult == diceResult)
            {
                return tarDatas[i];
            }
        }

        return null;
    }
    
    #endregion
    
    /// <summary>
    /// 取得大失败判定值
    /// </summary>
    /// <param name="skillValue"></param>
    /// <returns></returns>
    public static int GetGreatFailureValue(int skillValue, int addBorderValue = 0)
    {
        // The great-failure floor is a tenth of the skill plus 90 plus the border, capped at 100.
        // Skill 80 with border 5 gives 8 + 90 + 5 = 103, capped to 100.
        return Mathf.Min(skillValue / 10 + 90 + addBorderValue, 100);
    }

    /// <summary>
    /// 取得大成功判定值
    /// </summary>
    /// <param name="skillValue"></param>
    /// <returns></returns>
    public static int GetGreatSuccessValue(int skillValue, int addBorderValue = 0)
    {
        // The great-success ceiling is a tenth of the skill by integer division plus the border,
        // raised to at least 1. Skill 5 with border 0 gives 0, which becomes 1.
        int value = skillValue / 10 + addBorderValue;
        if (value <= 0)
        {
            value = 1;
        }
        
        return value;
    }
    
    public static int GetDifficultySuccessValue(int skillValue, int addBorderValue)
    {
        // The difficult-success ceiling is half the skill plus the border, capped at the skill.
        // Skill 51 with border 30 gives 25 + 30 = 55, capped to 51.
        int value = skillValue / 2 + addBorderValue;
        if (value > skillValue)
        {
            value = skillValue;
        }

        // Skill 1 always returns 1, whatever the border.
        if (skillValue == 1)
        {
            return 1; 
        }

        return value;
    }

    /// <summary>
    /// 再来一次的消耗
    /// </summary>
    /// <param name="restarCount"></param>
    /// <returns></returns>
    public static int GetConsumeLuck(int restarCount)
    {
        // Returns the configured start cost for every restart count.
        return BattleConfig.Instance.StartConsumeLuck;
    }

    /// <summary>
    /// 获得一次掷骰的结果
    /// </summary>
    /// <returns></returns>
    public static int GetRollVaule()
    {
        // Range(0, 100) gives 0 to 99. Mapping 0 to 100 makes the result 1 to 100, each with equal
        // chance.
        int rollvalue = UnityEngine.Random.Range(0, 100);
        if (rollvalue == 0)
        {
            rollvalue = 100;
        }

        return  rollvalue;
    }

    /// <summary>
    /// 限制一下标准技能值，不得超过99
    /// </summary>
    /// <param name="checkData"></param>
    public static void LimitCheckSkillValue(CheckDiceData checkData)
    {
        // Checks below 100 and checks without a source role or its data are left as they are.
        if (checkData == null || checkData.Source == null || checkData.Source.Data == null || checkData.CheckValue < 100)
        {
            return;
        }

        // Only these role kinds and heroes are clamped to 99, so a roll of 100 can never be their
        // success. Other roles keep values of 100 or more.
        if (checkData.Source.Data.RoleType == ERoleType.Human
            || checkData.Source.Data.RoleType == ERoleType.Investigator
            || checkData.Source.Data.RoleType == ERoleType.Partner
            || checkData.Source.IsHero)
        {
            checkData.CheckValue = 99;
        }
    }

    /// <summary>
    /// 根据概率队列，获取骰子值
    /// </summary>
    /// <param name="resultList"></param>
    /// <param name="checkValue"></param>
    /// <returns></returns>
    public static int GetPseudorandomDiceRollValue(List<EDiceResult> resultList, int checkValue, EDiceShowType diceShowType,
        BattleRole role, EHeroAttribute attr, EExploreSkill checkSkill, ERoleExtraAttribute extraAttr)
    {
        // A pool of roll values is built from the listed results, and one value is picked from it.
        // Duplicates are skipped, so overlapping results do not weight the pick.
        List<int> rollValueList = new List<int>();
        //根据判定值情况，计算每个判定结果的骰子区间
        if (resultList != null && role != null && role.Data != null)
        {
            // The borders are the same sums that CalcNormalRoll uses, with the difficult-success
            // bonus added.
            int GreatSuccessBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatSuccessBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatSuccess, attr, checkSkill, extraAttr);
            int GreatFailureBorder = (int)role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatFailBorder) + role.Data.GetDiceBorderAddValue(EDiceResult.GreatFail, attr, checkSkill, extraAttr);
            int DifficultySuccessBorder = role.Data.GetDiceBorderAddValue(EDiceResult.DiffSuc, attr, checkSkill, extraAttr);
            
            int maxSucValue = 0;
            int diffValue = 0;
            int successValue = 0;
            int minFailValue = 0;
            
            // Each show type sets four edges. Show types not listed leave all edges at 0, which
            // yields an empty pool and a return of 0.
            switch (diceShowType)
            {
                //都判定
                case EDiceShowType.None:
                case EDiceShowType.DarkDiceNone:
                    maxSucValue = GetGreatSuccessValue(checkValue, GreatSuccessBorder);
                    diffValue = GetDifficultySuccessValue(checkValue, DifficultySuccessBorder);
                    successValue = checkValue;
                    // The great-failure edge is taken one below the floor, so fail covers up to it
                    // and great failure starts just above it. With check 50 that gives 51 to 94
                    // and 95 to 100.
                    minFailValue = GetGreatFailureValue(checkValue, GreatFailureBorder) - 1;
                    break;
                //不算必成
                case EDiceShowType.NotBigSuc:
                case EDiceShowType.DarkNotBigSuc:
                    // With great success disabled, the great-success and difficult-success edges
                    // equal the check value. Success and great success both then cover 1 to the
                    // check value.
                    maxSucValue = checkValue;
                    diffValue = checkValue;
                    successValue = checkValue;
                    minFailValue = GetGreatFailureValue(checkValue, GreatFailureBorder) - 1;
                    break;
                //不算必败
                case EDiceShowType.NotBigFail:
                case EDiceShowType.DarkNotBigFail:
                    maxSucValue = GetGreatSuccessValue(checkValue, GreatSuccessBorder);
                    diffValue = GetDifficultySuccessValue(checkValue, DifficultySuccessBorder);
                    successValue = checkValue;
                    // With great failure disabled, the edge is 100, and great failure in the list
                    // then covers the same rolls as fail.
                    minFailValue = 100;
                    break;
                //大成功大失败都不算
                case EDiceShowType.NotBigAll:
                case EDiceShowType.DarkNotBigAll:
                    maxSucValue = checkValue;
                    diffValue = checkValue;
                    successValue = checkValue;
                    minFailValue = 100;
                    break;
                //判定和判定对抗
                case EDiceShowType.SkillCompare:
                case EDiceShowType.DarkSkillCompare:
                    maxSucValue = GetGreatSuccessValue(checkValue, GreatSuccessBorder);
                    diffValue = GetDifficultySuccessValue(checkValue, DifficultySuccessBorder);
                    successValue = checkValue;
                    minFailValue = GetGreatFailureValue(checkValue, GreatFailureBorder) - 1;
                    break;
            }

            // Each listed result adds its band to the pool. For check 50 with no borders, a list
            // of Success and Fail gives 26 to 50 plus 51 to 94.
            for (int i = 0; i < resultList.Count; i++)
            {
                EDiceResult result = resultList[i];
                switch (result)
                {
                    case EDiceResult.Success:
                        // When difficult success reaches the success edge, success falls back to
                        // covering 1 to the check value, so the pool is never empty for it.
                        if (successValue > diffValue)
                        {
                            for (int j = diffValue + 1; j < successValue + 1; j++)
                            {
                                if (!rollValueList.Contains(j))
                                {
                                    rollValueList.Add(j);
                                }
                            }
                        }
                        else
                        {
                            for (int j = 1; j < successValue + 1; j++)
                            {
                                if (!rollValueList.Contains(j))
                                {
                                    rollValueList.Add(j);
                                }
                            }
                        }
                        break;
                    case EDiceResult.DiffSuc:
                        if (diffValue > maxSucValue)
                        {
                            for (int j = maxSucValue + 1; j < diffValue + 1; j++)
                            {
                                if (!rollValueList.Contains(j))
                                {
                                    rollValueList.Add(j);
                                }
                            }
                        }
                        else
                        {
                            for (int j = 1; j < diffValue + 1; j++)
                            {
                                if (!rollValueList.Contains(j))
                                {
                                    rollValueList.Add(j);
                                }
                            }
                        }
                        break;
                    case EDiceResult.GreatSuccess:
                        for (int j = 1; j < maxSucValue + 1; j++)
                        {
                            if (!rollValueList.Contains(j))
                            {
                                rollValueList.Add(j);
                            }
                        }
                        break;
                    case EDiceResult.Fail:
                        // Fail and great failure add nothing when the failure edge is not above
                        // the success value, as with a check of 100 and an edge of 99.
                        if (minFailValue > successValue)
                        {
                            for (int j = successValue + 1; j < minFailValue + 1; j++)
                            {
                                if (!rollValueList.Contains(j))
                                {
                                    rollValueList.Add(j);
                                }
                            }
                        }
                        break;
                    case EDiceResult.GreatFail:
                        if (minFailValue > successValue)
                        {
                            // An edge of 100 means great failure is disabled, so everything above
                            // the success value is used in its place.
                            if (minFailValue == 100)
                            {
                                for (int j = successValue + 1; j < 101; j++)
                                {
                                    if (!rollValueList.Contains(j))
                                    {
                                        rollValueList.Add(j);
                                    }
                                }
                            }
                            else
                            {
                                for (int j = minFailValue + 1; j < 101; j++)
                                {
                                    if (!rollValueList.Contains(j))
                                    {
                                        rollValueList.Add(j);
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            // The index is drawn from 0 up to the pool size, so each pooled value has the same
            // chance.
            if (rollValueList.Count > 0)
            {
                int rangeIndex = BattleHelper.RandomRange(0, rollValueList.Count);
                int rollvalue = rollValueList[rangeIndex];
                if (rollvalue > 0)
                {
                    return rollvalue;
                }
            }
        }

        // A return of 0 means no value could be drawn. CalcAgainResultRoll treats it as such and
        // falls back to its band roll.
        return 0;
    }
}
