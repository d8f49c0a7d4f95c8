/*
 * Random event effect carrying one integer, EffectCount, which defaults to 0; TargetType is
 * inherited.
 */
using System;
using UnityEngine;

namespace MOD
{
	[Serializable]
	public class BattleRandomEvent_ChangeMagicEffectCountOption : BattleRandomEventBaseOption
	{
		/// <summary>
		/// 魔法效果剩余回合计数器数量
		/// </summary>
		public virtual int EffectCount { get; set; } = 0;
	}
}
