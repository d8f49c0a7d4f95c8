/*
 * Holds a virtual SourceKey plus Info text that the Easy Save serializer skips.
 */
using System;
using Sirenix.OdinInspector;

namespace MOD
{
	[Serializable]
	public class BaseBattleOption
	{
		public virtual string SourceKey { get; set; }

		[MultiLineProperty(3)]
		[LabelText("来源【只读】")]
		[ReadOnly]
		public string Info = "";
	}
}
