/*
 * Holds a Duration that defaults to 1 and a key string, both marked for Odin serialization.
 */
using System;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent
{
[Serializable,ES3Serializable]
public class DelayOption : IOptionFunction,IDataInit
{
	[OdinSerialize]
	public float Duration = 1;

	#region 其他参数
	[OdinSerialize]
	public string _baseKey;
	#endregion
}
}
