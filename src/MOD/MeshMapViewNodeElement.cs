using UnityEngine;
using UnityEngine.Scripting;

namespace MOD
{

	/// <summary>
	/// 地图节点配置
	/// </summary>
	[Preserve]
	[ES3Serializable]
	public partial class MeshMapViewNodeElement
	{
		/// <summary>
		/// Names this node inside the map's element list.
		/// </summary>
		public string NodeKey;
		/// <summary>
		/// 位置
		/// </summary>
		public Vector2 Position;
		/// <summary>
		/// 图片信息
		/// </summary>
		public TextureResourceReference IconRes;
		/// <summary>
		/// 未访问时描述
		/// </summary>
		public LocalizationKeyData NormalDesc;
		/// <summary>
		/// 访问过后描述
		/// </summary>
		public LocalizationKeyData EffectDesc;
		/// <summary>
		/// 默认隐藏
		/// </summary>
		public bool InitHide;
		/// <summary>
		/// 未访问时也显示
		/// </summary>
		public bool ShowOnNotVisit;
	}
}
