using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查战斗记录")]
	public class Buff_BattleRecordCheck : BaseBuffCheck
	{
		public string Key;

		[LabelText("检查记录次数")]
		public bool IsCompareValue;

		[LabelText("对比类型")]
		[ShowIf("@IsCompareValue == true")]
		public ECompareType CompareType;

		[LabelText("对比值")]
		[ShowIf("@IsCompareValue == true")]
		public int CompareValue;

		[LabelText("取反")]
		[ShowIf("@IsCompareValue == false")]
		public bool Not;
		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (!BattleHelper.IsInBattle)
				return false;

			if (IsCompareValue)
			{
				var record = BattleHelper.FightContent.GerBattleRecord(Key);
				if (record != null)
				{
					var value = record.Count;
					return BattleHelper.CheckCompareResult(CompareType, CompareValue, value);
				}
			}
			else
			{
                if (Not)
				    return BattleHelper.FightContent.HaveBattleRecord(Key) == false;
                return BattleHelper.FightContent.HaveBattleRecord(Key) == true;
            }
			return false;
		}
	}
}
