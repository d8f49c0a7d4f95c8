using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
	/// <summary>
	/// 消耗品类配置数据基类
	/// </summary>
	[Serializable]
	public class BaseItemConfigData
	{
        
	}
}
