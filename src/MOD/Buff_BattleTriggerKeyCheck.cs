using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
using System;
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查战斗场景触发key")]
	public class Buff_BattleTriggerKeyCheck : BaseBuffCheck
	{
		public string Key;
		[LabelText("取反")]
		public bool Not;
		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (!BattleHelper.IsInBattle)
				return false;
			if (BattleHelper.FightContent.CreateInfo != null && BattleHelper.FightContent.CreateInfo.BattleTriggerKeys != null)
			{
				if (Not)
				{
					return !BattleHelper.FightContent.CreateInfo.BattleTriggerKeys.Contains(Key);

                }
                return  BattleHelper.FightContent.CreateInfo.BattleTriggerKeys.Contains(Key);
            }
			return false;
		}
	}
}
