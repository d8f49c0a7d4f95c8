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
	[LabelText("当前环境检测")]
	public class Buff_InSceneCheck : BaseBuffCheck
	{
		[LabelText("是否在战斗中")]
		public bool IsInBattle;

		public override bool IsReach(BuffData buff, params object[] args)
		{
            return BattleHelper.IsInBattle == IsInBattle;
		}
	}
}
