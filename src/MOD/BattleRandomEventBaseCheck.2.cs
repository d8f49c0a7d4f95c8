/*
 * Base check for battle random events, carrying only a read-only event Id.
 */
using System;
using Sirenix.OdinInspector;

namespace MOD
{
	[Serializable]
	public class BattleRandomEventBaseCheck
	{
		[LabelText("事件编号【只读】")]
		[ReadOnly]
		public virtual int Id { get; set; } = 0;
	}
}
