using System.Collections.Generic;
using UnityEngine.Scripting;

namespace MOD
{

	[Preserve]
	[ES3Serializable]
	public partial class MeshMapViewConfig
	{
		/// <summary>
		/// 地图Key
		/// </summary>
		public string Key;
		/// <summary>
		/// 地图节点配置
		/// </summary>
		public List<MeshMapViewNodeElement> Elements;
	}
}
