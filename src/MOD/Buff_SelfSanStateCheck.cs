using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查自身精神状态")]
	public class Buff_SelfSanStateCheck : BaseBuffCheck
	{
		[LabelText("精神状态")]
		public ESanState SanState;
		[LabelText("取反")]
		public bool Not;
		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (buff == null || buff.TargetRole == null)
				return false;
			if (Not)
			{
				return buff.TargetRole.Data.SanState != SanState;
			}
			return buff.TargetRole.Data.SanState == SanState;
		}
	}
}
