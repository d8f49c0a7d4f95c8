/*
 * Rebalances dice outcome bands for a reroll. Init splits a check value into success and failure
 * bands on a 100-point scale, plus great success and great failure bands in the mode that has
 * them. CalcAgainRange shrinks the band of the result just rolled and rebuilds cumulative
 * thresholds, and CalcRestRollResult maps a fresh roll onto those thresholds. Calls need the order
 * Init, then CalcAgainRange, then CalcRestRollResult, because the thresholds stay zero until
 * CalcAgainRange runs. AgainCombatRangeData holds the same count-to-factor table for a combat
 * reroll, and the last two classes are plain holders for a roll result with its chance and for
 * attacker and defender roll values.
 */
using UnityEngine;

public class AgainDiceRangeData
{
	//重Roll来源
	public Game.BattleRole Soure;
	//是否包含大成功大失败
	public bool IsCreatMode;
	//重Roll属性的原始大成功数值
	public int OrginCreatSucRange;
	//重Roll属性的原始成功数值
	public int OrginSucRange;
	//重Roll属性的原始失败数值
	public int OrginFailRange;
	//重Roll属性的原始大失败数值
	public int OrginCreatFailRange;
	//重Roll计算了大成功次数
	public int CalcCreatSucCount;
	//重Roll计算了成功次数
	public int CalcSucCount;
	//重Roll计算了失败次数
	public int CalcFailCount;
	//重Roll计算了大失败次数
	public int CalcCreatFailCount;
	//重Roll计算了大成功区间数值
	public float CalcCreatSucRange;
	//重Roll计算了成功区间数值
	public float CalcSucRange;
	//重Roll计算了失败区间数值
	public float CalcFaliRange;
	//重Roll计算了大失败区间数值
	public float CalcCreatFailRange;
	
	//重Roll最终大成功权重
	public int TarCreatValue;
	//重Roll最终成功权重
	public int TarSucValue;
	//重Roll最终失败权重
	public int TarFailValue;
	//重Roll最终大失败权重
	public int TarCreatFailValue;
	
	//重Roll最终大成功 判定值
	public int TarCalcCreatSucRange;
	//重Roll最终成功 判定值
	public int TarCalcSucRange;
	//重Roll最终失败 判定值
	public int TarCalcFailRange;
	
	/// <summary>
	/// Band widths come from CheckValue and the two BattleDiceHelper thresholds, and in both modes
	/// they add up to 100. For example, if CheckValue is 60 and the helpers return 5 and 96, the
	/// bands are 5, 55, 36 and 4; without great results they are 60 and 40. The Calc widths start
	/// as copies of the originals, so one band can shrink while the others keep full width. The
	/// counters are not reset here, so calling Init again on a used object keeps the earlier
	/// counts.
	/// </summary>
	public void Init(CheckDiceData tarData,bool isCreatMode)
	{
		Soure = tarData.Source;
		IsCreatMode = isCreatMode;
		int baseValue = tarData.CheckValue;
		int orginGreateSucValue = BattleDiceHelper.GetGreatSuccessValue(baseValue);
		int orginGreateFailValue = BattleDiceHelper.GetGreatFailureValue(baseValue);
		if (IsCreatMode)
		{
			OrginCreatSucRange = orginGreateSucValue;
			OrginSucRange = baseValue - orginGreateSucValue;
			OrginFailRange = orginGreateFailValue - baseValue;
			OrginCreatFailRange = 100 - orginGreateFailValue;
			CalcCreatSucRange = OrginCreatSucRange;
			CalcSucRange = OrginSucRange;
			CalcFaliRange = OrginFailRange;
			CalcCreatFailRange = OrginCreatFailRange;
		}
		else
		{
			// Without great results only two bands exist; the great band fields keep whatever
			// values they had and are not read by the two-band paths.
			OrginSucRange = baseValue;
			OrginFailRange = 100 - baseValue;
			CalcSucRange = OrginSucRange;
			CalcFaliRange = OrginFailRange;
		}
	}
	
	/// <summary>
	/// The count for the given result rises by one, and that band is rescaled from its original
	/// width, not its current one, so repeats follow the table: 50%, 30%, 20%, then 15% of the
	/// original. A result outside the four cases changes no band but still rebuilds the thresholds.
	/// </summary>
	public void CalcAgainRange(EDiceResult diceResult)
	{
		float probabilityScale = 0f;
		float allProbabilityValue = 0f;
		switch (diceResult)
		{
			case EDiceResult.GreatSuccess:
				CalcCreatSucCount++;
				probabilityScale = GetCalcProbability(CalcCreatSucCount);
				CalcCreatSucRange = OrginCreatSucRange * probabilityScale;
				break;
			case EDiceResult.Success:
				CalcSucCount++;
				probabilityScale = GetCalcProbability(CalcSucCount);
				CalcSucRange = OrginSucRange * probabilityScale;
				break;
			case EDiceResult.Fail:
				CalcFailCount++;
				probabilityScale = GetCalcProbability(CalcFailCount);
				CalcFaliRange =  OrginFailRange * probabilityScale;
				break;
			case EDiceResult.GreatFail:
				CalcCreatFailCount++;
				probabilityScale = GetCalcProbability(CalcCreatFailCount);
				CalcCreatFailRange =OrginCreatFailRange * probabilityScale;
				break;
		}
		//将概率转为重Roll的区间
		TarCalcCreatSucRange = 0;
		TarCalcSucRange = 0;
		TarCalcFailRange = 0;
		if (IsCreatMode)
		{
			allProbabilityValue = CalcCreatSucRange + CalcSucRange + CalcFaliRange + CalcCreatFailRange;
			var tempCreatSucWeight = CalcCreatSucRange / allProbabilityValue;
			var tempSucWeight = CalcSucRange / allProbabilityValue;
			var tempFailWeight = CalcFaliRange / allProbabilityValue;
			var tempCreatFailWeight = CalcCreatFailRange / allProbabilityValue;
			GameHelper.MyDebug("大成功权重： "+ tempCreatSucWeight + " 成功权重： "+ tempSucWeight+"失败权重： "+ tempFailWeight+" 大失败权重： "+ tempCreatFailWeight);
			// Each weight is scaled to 100 and converted separately by GetRoundInt, so the four
			// integers are not guaranteed to sum to 100; the check below only logs through MyDebug
			// and carries on with the values as they are.
			TarCreatValue = GameHelper.GetRoundInt(tempCreatSucWeight* 100);
			TarSucValue =  GameHelper.GetRoundInt(tempSucWeight * 100);
			TarFailValue = GameHelper.GetRoundInt(tempFailWeight* 100);
			TarCreatFailValue = GameHelper.GetRoundInt(tempCreatFailWeight*100);
			int sum  = TarCreatValue + TarSucValue + TarFailValue + TarCreatFailValue;
			if (sum != 100)
			{
				GameHelper.MyDebug("包含大成功大失败重Roll数值异常 结算值： "+ sum,2);
			}

			// Thresholds are running totals: values 5, 55, 36 and 4 give 5, 60 and 96, and
			// everything above 96 counts as great failure, so TarCreatFailValue is never used as a
			// bound.
			TarCalcCreatSucRange = TarCreatValue;
			TarCalcSucRange = TarCreatValue + TarSucValue;
			TarCalcFailRange = TarCreatValue + TarSucValue + TarFailValue;
		}
		else
		{
			// Example with CheckValue 60 after one Success: the success width becomes 60 * 0.5 =
			// 30, the fail width stays 40, the total is 70, and the weights are about 0.4286 and
			// 0.5714 before GetRoundInt.
			allProbabilityValue = CalcSucRange + CalcFaliRange;
			var tempSucWeight = CalcSucRange / allProbabilityValue;
			var tempFailWeight = CalcFaliRange/ allProbabilityValue;
			GameHelper.MyDebug(" 成功权重： "+ tempSucWeight+"失败权重： "+ tempFailWeight);
			TarSucValue =  GameHelper.GetRoundInt(tempSucWeight * 100);
			TarFailValue = GameHelper.GetRoundInt(tempFailWeight* 100);
			int sum  = TarSucValue + TarFailValue;
			if (sum != 100)
			{
				GameHelper.MyDebug("普通重Roll数值异常 结算值： "+ sum,2);
			}
			TarCalcSucRange = TarSucValue;
		}
	}
	
	/// <summary>
	/// Bands include their upper bound: with thresholds 5, 60 and 96, a roll of 5 is great success,
	/// 6 through 60 success, 61 through 96 failure, and anything higher great failure. In the
	/// two-band mode a roll equal to TarCalcSucRange still counts as success. The roll comes from
	/// BattleDiceHelper.GetRollVaule, so its range decides which bands can be reached.
	/// </summary>
	public EDiceResult CalcRestRollResult()
	{
		int resultRoll = BattleDiceHelper.GetRollVaule();
		EDiceResult diceResult = EDiceResult.None;
        if (IsCreatMode)
        {
            if (resultRoll <= TarCalcCreatSucRange)
            {
                diceResult = EDiceResult.GreatSuccess;
            }
            else if (resultRoll > TarCalcCreatSucRange && resultRoll <= TarCalcSucRange)
            {
                diceResult = EDiceResult.Success;
            }
            else if (resultRoll > TarCalcSucRange && resultRoll <= TarCalcFailRange)
            {
                diceResult = EDiceResult.Fail;
            }
            else
            {
                diceResult = EDiceResult.GreatFail;
            }
        }
        else
        {
            if (resultRoll <= TarCalcSucRange)
            {
                diceResult = EDiceResult.Success;
            }
            else
            {
                diceResult = EDiceResult.Fail;
            }
        }
		return diceResult;
	}
	
	/// <summary>
	/// Maps how often a result has been rerolled to a width factor: 1 gives 0.5, 2 gives 0.3, 3
	/// gives 0.2, and any other count, including 0 or a negative one, gives 0.15.
	/// </summary>
	public float GetCalcProbability(int count)
	{
		float probabilityScale = 0f;
		switch (count)
		{
			case 1:
				probabilityScale = 0.5f;
				break;
			case 2:
				probabilityScale = 0.3f;
				break;
			case 3:
				probabilityScale = 0.2f;
				break;
			default:
				probabilityScale = 0.15f;
				break;
		}
		return probabilityScale; 
	}
}
	
	
public class AgainCombatRangeData
{
	//重Roll来源
	public EDiceResult AtkResult;
	public EDiceResult DefResult;
	//重Roll计算的概率值
	public float CalcProValue;
	//重Roll的原始概率值
	public float OrginProValue;
	//重Roll计算的次数
	public int CalcCount;
	
	
	/// <summary>
	/// Same count-to-factor table as AgainDiceRangeData.GetCalcProbability, but the two are
	/// separate, so a change to one table does not reach the other.
	/// </summary>
	public float GetCalcProbability(int count)
	{
		float probabilityScale = 0f;
		switch (count)
		{
			case 1:
				probabilityScale = 0.5f;
				break;
			case 2:
				probabilityScale = 0.3f;
				break;
			case 3:
				probabilityScale = 0.2f;
				break;
			default:
				probabilityScale = 0.15f;
				break;
		}
		return probabilityScale;
	}
}

public class AgainCombatDiceRangeData
{
	//包含Roll点的结果
	public EDiceResult DiceResult;
	//重Roll命中的概率
	public float ProValue;
}

public class CombatAgainRollData
{
	//攻击者的姿势点
	public int AtkRoll;
	//防御者的姿势点
	public int DefRoll;
}
