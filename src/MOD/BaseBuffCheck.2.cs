/*
 * Empty buff-check base; its saved form therefore has no properties.
 */
using System;
using Sirenix.OdinInspector;

namespace MOD
{
	[Serializable]
	public class BaseBuffCheck
	{
		

	}
}
