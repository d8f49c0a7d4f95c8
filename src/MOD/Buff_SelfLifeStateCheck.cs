using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查生命状态")]
	public class Buff_SelfLifeStateCheck : BaseBuffCheck
	{
		[LabelText("生效目标")]
		public BaseBuffOption.EBuffOptionTargetType TargetType;
		[LabelText("生命状态")]
		public ELifeState LifeState;
		[LabelText("任一通过即可")]
		public bool SatisfyAny;
		[LabelText("取反")]
		public bool Not;
		[LabelText("目标类型额外配置")]
		public BaseBuffOption.BuffTargetAdditionalData TargetAddData = new BaseBuffOption.BuffTargetAdditionalData();
		public override bool IsReach(BuffData buff, params object[] args)
		{
			var targets = GetTargets(buff, buff.TargetRole, TargetType, TargetAddData);
			if (targets.Count > 0)
			{
				bool result = true;
				for (int i = 0; i < targets.Count; i++)
				{
					var target = targets[i];
					var checkResult = false;
					if (Not)
					{
						checkResult = target.Data.LifeState != LifeState;
					}
					else
					{
						checkResult = target.Data.LifeState == LifeState;
					}
					if (SatisfyAny && checkResult)
						return true;
					if (!SatisfyAny && checkResult == false)
					{
						result = false;
						break;
					}
				}
				if (!SatisfyAny)
					return result;
			}
			return false;
		}
	}
}
