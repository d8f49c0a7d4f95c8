using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查战斗内当前回合数")]
	public class Buff_BattleRoundCheck : BaseBuffCheck
	{
		[LabelText("比较类型")]
		public ECompareType CompareType;

		[LabelText("比较值")]
		public int Value;
		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (buff == null || !BattleHelper.IsInBattle)
				return false;
			return BattleHelper.CheckCompareResult(CompareType, Value, BattleHelper.FightContent.Round);
		}
	}
}
