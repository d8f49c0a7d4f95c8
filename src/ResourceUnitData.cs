/*
 * Holds the records that name a resource and the inspector-edited settings for frame animations.
 * ResourceUnitData pairs a key with its path and extension. TextureResourceReference resolves a
 * sprite through the inherited GetRes in two directions: forward from its type and key, or in
 * reverse from a sprite picked in the inspector. The animation classes nest: a
 * CustomSpriteConfigData lists named EffectSpriteConfigData, and each of those lists
 * ExtraAnimSpriteConfigData frames that use either an internal load path or a texture reference.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourceUnitData
{
	//Audio/CreatorAudio/EX1_task_DR_CarStart 对应的Key
	public string Key;
	
	public string Path;
	public string Ext;
	
}

#region  具体资源类型

[Serializable]
public class TextureResourceReference  : BaseResourceReference
{
	#region 定制OdinTextureReferenceType

	[LabelText("图片类型")]
	public ETextureReferenceType ReferenceType;
	/// <summary>
	/// Preview only: it is not saved, and picking a sprite here runs ReverseAssignment to fill in
	/// the type and key.
	/// </summary>
	[ES3NonSerializable]
	[OnValueChanged(nameof(ReverseAssignment), false)]
	[LabelText("预览")]
	public Sprite ResSprite;
	public override int GetReferenceType()
	{
		return (int) ReferenceType;
	}

	public override EResourceType GetResourceType()
	{
		return EResourceType.Texture;
	}

	[Button("加载资源")]
	public async void LoadSprite()
	{
		// Nothing can be looked up without both a key and a concrete type.
		if (string.IsNullOrEmpty(Key)|| ReferenceType== ETextureReferenceType.None)
		{
			return;
		}
		await GetRes((o => { ResSprite = o as Sprite; }));
	}

	public override async void ReverseAssignment()
	{
		// Walks the enum's values in declaration order, starting from the second member. For each
		// type it asks GetRes in reverse mode whether the preview sprite's name exists under that
		// type. The first type that yields a sprite becomes ReferenceType, and the sprite name
		// becomes Key.
		var referenceTypeArray = typeof(ETextureReferenceType).GetFields(
			System.Reflection.BindingFlags.Public |
			System.Reflection.BindingFlags.Static);
		Sprite selectObj = null;
		for (var i = 1; i < referenceTypeArray.Length; i++)
		{
			var type = (int) referenceTypeArray[i].GetValue(null);
			await GetRes((o) => { selectObj = o as Sprite; }, type, ResSprite.name,true);
			if (selectObj != null)
			{
				ReferenceType = (ETextureReferenceType) type;
				Key = ResSprite.name;
				break;
			}
		}
	}

	#endregion
}
#endregion

#region HelpInfo

public class DescriptionAttribute:Attribute
{
	public string Text;

	public DescriptionAttribute(string text)
	{
		Text = text;
	}
}

public class HelpLinkAttribute:Attribute
{
	public string HttpStr;

	public HelpLinkAttribute(string httpStr)
	{
		HttpStr = httpStr;
	}
}

#endregion

#region 自定义动画

[LabelText("单帧设置")]
public class ExtraAnimSpriteConfigData : MOD_ES3Data
{
	[ShowIf("ShowInternalBool",true)]
	[LabelText("内部资源")]
	public bool IsInternal;
	[ShowIf("@IsInternal == true",true)]
	[LabelText("内部读取路径")]
	[ResourcePath(typeof(Sprite))]
	public string ResLoadPath;
	[ShowIf("@IsInternal == true",true)]
	[LabelText("使用图集")]
	public bool UseAtals;
	[ShowIf("@IsInternal == true",true)]
	[LabelText("图片名称")]
	public string SpriteName;
	/// <summary>
	/// Used by ShowIf so the internal-resource switch is offered only outside play mode.
	/// </summary>
	public bool ShowInternalBool()
	{
		return !Application.isPlaying;
	}
	
	/// <summary>
	/// Shown when the frame is not internal; new frames default to the ExtraAndEffect texture type.
	/// </summary>
	[ShowIf("@IsInternal == false",true)]
	[LabelText("动画图片索引")]
	public TextureResourceReference AnimSprite = new TextureResourceReference()
	{
		ReferenceType = ETextureReferenceType.ExtraAndEffect
	};
	[LabelText("播放次数(100ms/次)")]
	public float ShowCount = 1;
	
	
}
[LabelText("动画数据")]
public class EffectSpriteConfigData : MOD_ES3Data
{
	[LabelText("动画名称")]
	public string AnimName;
	[LabelText("是否循环播放")]
	public bool IsLoop = false;
	public List<ExtraAnimSpriteConfigData> ExtraAnims = new();

	[Button("导入动画资源")]
	public void ImportAnimSprie()
	{
		if (string.IsNullOrEmpty(AnimName))
		{
			CreatorHelper.ShowTip("未配置动画名称，无法导入资源");
			return;
		}
		CreatorHelper.ImportExtraAnimSprite(this);
	}
	[Button("统一设置动画播放次数")]
	public void SetAllAnimConfigPlayCount()
	{
		if (ExtraAnims==null || ExtraAnims.Count==0)
		{
			return;
		}

		for (int i = 0; i < ExtraAnims.Count; i++)
		{
			// Overwrites each frame's count with FixedAnimCount, an editor-only value that is not
			// saved.
			ExtraAnims[i].ShowCount = FixedAnimCount;
		}
		
	}
	[LabelText("动画统一播放次数"),ES3NonSerializable]
	public float FixedAnimCount = 1;
	
}

[LabelText("自定义帧动画")]
public class CustomSpriteConfigData : BaseSheetData
{
	[ES3NonSerializable]
	public const string FolderName = "Game/ExtraAnim";
	
	[LabelText("物体名称")]
	public string EffectName;
	[LabelText("排序层级")]
	public int SortOrder = 0;
	[LabelText("默认动画播放")]
	[ValueDropdown(nameof(GetAllAnimNames))]
	public string DefaultPlayAnim;

	public override string GetFolderName()
	{
		return FolderName;
	}

	public override string GetConfigName()
	{
		// The config name is the pinyin form of EffectName.
		return EffectName.ToPinYin();
	}
	[LabelText("动画列表")]
	public List<EffectSpriteConfigData> AnimationList = new List<EffectSpriteConfigData>();
	[LabelText("动画速度")]
	public float AnimSpeed = 1;
	[LabelText("动画大小")]
	public Vector2 AnimSize=Vector2.one;

	/// <summary>
	/// Supplies the SortName dropdown with the names of the project's sorting layers.
	/// </summary>
	public List<string> GetAllSortNames()
	{
		var result = new List<string>();
		var sortNames = SortingLayer.layers;
		for (int i = 0; i < sortNames.Length; i++)
		{
			result.Add(sortNames[i].name);
		}

		return result;
	}
	[LabelText("排序名称")]
	[OnValueChanged(nameof(SetSortNameFunc))]
	[ValueDropdown(nameof(GetAllSortNames))]
	public string SortName = "BG";

	[LabelText("受光照影响")]
	[HideInInspector]
	public bool UseLightEffect = true;
	public void SetSortNameFunc()
	{
		if (string.IsNullOrEmpty(SortName))
		{
			// A cleared sort name falls back to Default instead of staying blank.
			SortName = "Default";
		}
	}
	
	/// <summary>
	/// Supplies the DefaultPlayAnim dropdown, and returns an empty list when there are no
	/// animations.
	/// </summary>
	public List<string> GetAllAnimNames()
	{

		var result = new List<string>();
		if (AnimationList==null || AnimationList.Count<=0)
		{
			return result;
		}
		for (int i = 0; i < AnimationList.Count; i++)
		{
			result.Add(AnimationList[i].AnimName);
		}
		return result;
	}
}
#endregion
/// <summary>
/// Carries one frame's load settings, mirroring the fields of ExtraAnimSpriteConfigData, plus a
/// slot for a loaded sprite.
/// </summary>
public class AnimLoadData
{
	public Sprite loadSpr;
	public bool IsInternal;
	public string ResLoadPath;
	public string SprName;

	public TextureResourceReference AnimSprite = new TextureResourceReference()
	{
		ReferenceType = ETextureReferenceType.ExtraAndEffect
	};
}
