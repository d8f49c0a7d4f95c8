using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using Game.SkillData;

#if UNITY_EDITOR
using System;
#else
using Game;
#endif

namespace MOD
{
	/// <summary>
	/// {id}
	/// </summary>
	[LabelText("受到伤害类型检测（已过时）")]
	public class Buff_HitTypeCheck : BaseBuffCheck
	{
		[LabelText("伤害类型")]
		public EDamageType DamageTyp;

		public override bool IsReach(BuffData buff, params object[] args)
		{
			return buff.TargetRole.HitTypes.Contains(DamageTyp);
		}
	}
}
