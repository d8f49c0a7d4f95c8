/*
 * Buff option base with one SourceKey property, read-only in the inspector.
 */
using System;
using Sirenix.OdinInspector;

namespace MOD
{
	[Serializable]
	public class BaseBuffOption
	{
		[LabelText("来源【只读】")]
		[ReadOnly]
		public string SourceKey { get; set; }
	}
}
