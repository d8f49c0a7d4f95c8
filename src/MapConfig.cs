/*
 * Saved configuration for one map: its owning module, map key, name, background image, and the
 * local position and scale applied to the node root. MapNodeShowData carries the name and display
 * checks of a single node.
 */
using System.Collections.Generic;
using GamePlayTag;
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;

public class MapConfig: MOD_ES3Data
{
	[LabelText("地图模组"),TabGroup("基础配置", false)]
	[ValueDropdown("@MODHelper.Modules")]
	public string ModuleKey;
	/// <summary>
	/// ES3NonSerializable, so it is not saved with the map; it appears only outside play mode.
	/// </summary>
	[ES3NonSerializable]
	[LabelText("现在保存的地图Key"),TabGroup("基础配置", false),ShowIf("CheckIsShowMapkeys")]
	[ValueDropdown("@CreatorHelper.ModuleEditorInfo.MapKeys")]
	public List<string> AllMapKey;

	[LabelText("地图Key"),TabGroup("基础配置", false)]
	public string MapKey;

	[LabelText("地图名称"),TabGroup("基础配置", false)]
	public LocalizationKeyData MapName = new LocalizationKeyData();
	
	
	/// <summary>
	/// The defaults leave the node root unmoved and unscaled: zero offset and unit scale.
	/// </summary>
	[LabelText("节点相对位置"),TabGroup("显示配置", false)]
	public Vector3 BgRootLocalPos = Vector3.zero;
	[LabelText("节点相对缩放"),TabGroup("显示配置", false)]
	public Vector3 BgRootLocalScale = Vector3.one;
	
	[TabGroup("基础配置", false)]
	[ShowIf("CheckIsShowMapkeys")]
	[ResourcePath(typeof(Sprite))]
	public string BgImgPath;
	[LabelText("地图背景图"),TabGroup("基础配置", false)]
	public TextureResourceReference MapBgRes = new TextureResourceReference();
	/// <summary>
	/// Returns false during play, which hides AllMapKey and BgImgPath there.
	/// </summary>
	public bool CheckIsShowMapkeys()
	{
		if ( Application.isPlaying )
		{
			return false;
		}
		return true;
	}
}
public class MapNodeShowData : MOD_ES3Data
{
	[LabelText("节点名称")] 
	public LocalizationKeyData NodeName = new LocalizationKeyData();
	[LabelText("显示检测")] 
	public List<BaseBranchCheck> DisplayChecks = new List<BaseBranchCheck>();
}
