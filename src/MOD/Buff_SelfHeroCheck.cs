using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查目标是否为玩家")]
	public class Buff_SelfHeroCheck : BaseBuffCheck
	{
		[LabelText("生效目标")]
		public BaseBuffOption.EBuffOptionTargetType TargetType;
		[LabelText("是否为玩家")]
		public bool IsHero;
		[LabelText("目标类型额外配置")]
		public BaseBuffOption.BuffTargetAdditionalData TargetAddData = new BaseBuffOption.BuffTargetAdditionalData();

		public override bool IsReach(BuffData buff, params object[] args)
		{
			var targets = GetTargets(buff, buff.TargetRole, TargetType, TargetAddData);
			if (targets.Count > 0)
			{
				for (int i = 0; i < targets.Count; i++)
				{
					var target = targets[i];
					var checkResult = target.IsHero == IsHero;
					if (BattleHelper.IsInBattle)
					{
						checkResult = (target == BattleHelper.FightContent.Hero) == IsHero;
					}
					if (checkResult == false)
						return false;
				}
				return true;
			}
			return false;
		}
	}
}
