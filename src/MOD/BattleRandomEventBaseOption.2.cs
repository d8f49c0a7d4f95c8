/*
 * Base effect for battle random events; its virtual TargetType defaults to Player, the only
 * ETargetType value.
 */
using System;
using Sirenix.OdinInspector;

namespace MOD
{
	[Serializable]
	public class BattleRandomEventBaseOption
	{
		/// <summary>
		/// 目标类型
		/// </summary>
		[LabelText("目标类型")]
		[ShowInInspector]
		public virtual ETargetType TargetType { get; set; } = ETargetType.Player;
		
		/// <summary>
		/// 目标类型
		/// </summary>
		public enum ETargetType
		{
			[LabelText("玩家")]
			Player = 0,
		}
	}
}
