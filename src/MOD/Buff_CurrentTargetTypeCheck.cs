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
    /// 判断当前目标的角色类型
    /// </summary>
    [LabelText("检测当前目标类型")]
    public class Buff_CurrentTargetTypeCheck : BaseBuffCheck
	{
		public ERoleType RoleType;

		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (args == null || args.Length < 2)
				return false;

			var role = args[0] as BattleRole;
			if (role != null && role.Data.RoleType == RoleType)
				return true;

			return false;
		}
	}
}
