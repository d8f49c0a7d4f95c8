using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查buff是否有标记角色")]
	public class Buff_HaveMarkedRoleCheck : BaseBuffCheck
	{
		[LabelText("取反")]
		public bool Not;
		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (buff == null || buff.MarkedRoles == null)
				return false;
			if (Not)
				return buff.MarkedRoles.Count == 0;
			return buff.MarkedRoles.Count > 0;
		}
	}
}
