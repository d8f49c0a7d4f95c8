using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	/// <summary>
	/// {id}
	/// </summary>
	[LabelText("当前策略组检测")]
	public class Buff_AICheck : BaseBuffCheck
	{
		[LabelText("策略组Key")]
		public string AIKey;

		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (BattleHelper.FightContent.BattleAIStrategyKeyTable.ContainsKey(buff.TargetRole.Data.ConfigId))
			{
				if (BattleHelper.FightContent.BattleAIStrategyKeyTable[buff.TargetRole.Data.ConfigId] == AIKey)
				{
					return true;
				}
			}
			else
			{
				return true;
			}
			return false;
		}
	}
}
