/*
 * Config records for map rooms and the action cost of moving between them. ActionCostTriggerData
 * is the part with logic: it counts action-cost calls and fires a configured effect once a
 * threshold is reached, within a trigger limit. Its Config is not saved, so Install (new) or
 * Reload (after loading) must find it again by key. RuleModuleTrigger and MapBgTrigger choose art
 * the same way: the first branch whose checks pass for the map hero, or else the default.
 * MeshRoomTipConfigData, BattleRoomConfigData and the rest only hold editor-set fields.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Game;
using UnityEngine;
using UnityEngine.Events;

namespace MOD
{
[System.Serializable]
[LabelText("阶段类型信息")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RuleModuleClueClassify : MOD_ES3Data
{
	[LabelText("分类标识")]
	public string ClassifyKey = "";
	
	[LabelText("显示名字")]
	public LocalizationKeyData Name = new LocalizationKeyData();
}


/// <summary>
/// 连接数据
/// </summary>
public class MeshMapNodeConnectionData
{
	/// <summary>
	/// 来源房间
	/// </summary>
	public BattleRoom SourceRoom;
	
	/// <summary>
	/// 目标房间
	/// </summary>
	public BattleRoom TargetRoom;
	
	/// <summary>
	/// 来源门锚点Key
	/// </summary>
	public string SourceDoorKey;
	
	/// <summary>
	/// 目标门锚点Key
	/// </summary>
	public string TargetDoorKey;
	
	/// <summary>
	/// 行动力消耗
	/// </summary>
	public int ActionPointCost;
}

/// <summary>
/// 连线数据
/// </summary>
public class MeshMapNodeLineData
{
	/// <summary>
	/// 起始房间
	/// </summary>
	public BattleRoom SourceRoom;
	
	/// <summary>
	/// 目标房间
	/// </summary>
	public BattleRoom TargetRoom;
	
	/// <summary>
	/// 起始点类型
	/// </summary>
	public ENodeElementPointType SourcePointType;
	
	/// <summary>
	/// 目标点类型
	/// </summary>
	public ENodeElementPointType TargetPointType;
	
	/// <summary>
	/// 行动力消耗,负数
	/// </summary>
	public int ActionPointCost;
}
/// <summary>
/// Saved progress of one action-cost trigger: calls counted since the last clear and times fired,
/// tied to its config by Key.
/// </summary>
[System.Serializable]
public class ActionCostTriggerData : MOD_ES3Data
{
	public string Key;
	public int AccumulateActionCost;
	public int TriggeredCount;
	[ES3NonSerializable]
	public ActionCostBaseTriggerData Config;
	/// <summary>
	/// A limit of 0 means unlimited, and a positive limit allows firing while fewer than that many
	/// have fired. With no Config, or a negative limit, this is false.
	/// </summary>
	public bool CanTriggerEffect
	{
		get
		{
			if (Config != null)
			{
				int limitCount =Config.TriggerLimitCount;
				if (limitCount == 0)
				{
					return true;
				}
				if (limitCount > 0 && TriggeredCount < limitCount)
				{
					return true;
				}
			}
			return false;
		}
	}
	
	/// <summary>
	/// 实现
	/// </summary>
	/// <param name="key"></param>
	public void Install(string key)
	{
		// An empty key returns at once and leaves the earlier key, config and counters as they
		// were.
		if (string.IsNullOrEmpty(key))
		{
			return;
		}
		Key = key;
		ModuleConfig moduleConfig = BattleHelper.WorldContent.GetModuleData();
		if (moduleConfig != null && moduleConfig.MeshMap != null)
		{
			Config = moduleConfig.MeshMap.ActionCostTriggerEvents.Find(o => o.BaseKey == key);
		}
		// Both counters start from zero on each Install. Reload, by contrast, keeps them.
		AccumulateActionCost = 0;
		TriggeredCount = 0;
	}
	
	/// <summary>
	/// Config is cleared first, so a key with no match, or with no module data, leaves it null and
	/// later trigger calls do nothing.
	/// </summary>
	public void Reload()
	{
		Config = null;
		if (string.IsNullOrEmpty(Key))
		{
			return;
		}
		ModuleConfig moduleConfig = BattleHelper.WorldContent.GetModuleData();
		if (moduleConfig != null && moduleConfig.MeshMap != null)
		{
			Config = moduleConfig.MeshMap.ActionCostTriggerEvents.Find(o => o.BaseKey == Key);
		}
	}
	
	/// <summary>
	/// 执行消费 
	/// </summary>
	public async System.Threading.Tasks.Task AddActionCostAndCheckTriggerEffect()
	{
		if (Config == null)
		{
			return;
		}
		// Each call adds 1, not an amount of action points. Example: with TriggerActionCost 3, the
		// third call reaches the threshold.
		AccumulateActionCost++;
		int triggerCost = Config.TriggerActionCost;
		int limitCount = Config.TriggerLimitCount;
		bool triggerLimit = false;
		if (limitCount > 0)
		{
			if (TriggeredCount >= limitCount)
			{
				triggerLimit = true;
			}
		}
		// Only a positive limit stops firing here.
		if (!triggerLimit && AccumulateActionCost >= triggerCost)
		{
			// If the hero fails IsReach, nothing fires and TriggeredCount stays the same, but the
			// counter may still clear below.
			if (Config.IsReach(BattleHelper.MapHero))
			{
				await Config.TriggerOptions(BattleHelper.MapHero);
				TriggeredCount++;
			}
			// Without CanClear the counter stays at or above the threshold, so every later call
			// tries to fire again until the limit is reached.
			if (Config.CanClear)
			{
				AccumulateActionCost = 0;
			}
		}
	}
}
[System.Serializable]
[OnStateUpdate("@$property.State.Expanded = true")]
public class ActionCostLimitData : MOD_ES3Data
{
	[LabelText("消耗行动力")]
	public int ActionCost;
	[LabelText("消耗次数限制(大于0时生效)")]
	public int LimitCount;
	private string _key;
	[ShowInInspector]
	public string Key
	{
		// The key is made from the object's hash code when first read and is cached in _key from
		// then on.
		get
		{
			if (string.IsNullOrEmpty(_key))
			{
				_key = GetHashCode().ToString();
			}
			return _key;
		}
	}
	
	[LabelText("不消耗行动力的条件检查")]
	[OnStateUpdate("@$property.State.Expanded = true")]
	public List<BaseBranchCheck> NoCostChecks = new List<BaseBranchCheck>();
}

[System.Serializable]
[LabelText("显示资源配置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RuleModuleTrigger : MOD_ES3Data
{
	[LabelText("场景图")] public TextureResourceReference DefaultRoomCover = new TextureResourceReference() { ReferenceType = ETextureReferenceType.TextModScene };
	
	[LabelText("地图显示图标"), ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(MeshRoomConfig)")] public TextureResourceReference DefaultIcon = new TextureResourceReference() { ReferenceType = ETextureReferenceType.MeshMapNodeIcon };
	
	[LabelText("分支配置")]
	[OnStateUpdate("@$property.State.Expanded = true")]
	public List<RoomRuleModuleTriggerData> TriggerDatas = new List<RoomRuleModuleTriggerData>();
	
	[LabelText("场景图上下偏移")]
	public float CoverYOffest = 0f;
	
	/// <summary>
	/// The first branch that has an icon and whose checks pass for the map hero is loaded; later
	/// branches are not tried. With no map hero no branch matches. If no branch matches or the load
	/// gives null, DefaultIcon is loaded.
	/// </summary>
	public async System.Threading.Tasks.Task GetIconResLoad(UnityAction<Sprite> callback)
	{
		Sprite spr = null;
		for (int ri = 0; ri < TriggerDatas.Count; ri++)
		{
			var trigger = TriggerDatas[ri];
			if (trigger.IconRes != null && BattleHelper.MapHero != null && BattleHelper.TriggerChecks(trigger.Checks, BattleHelper.MapHero))
			{
				// spr is read after the await, so it holds whatever the load callback set before
				// the task ended.
				await ResourceLibraryHelper.GetResLoad(trigger.IconRes, o =>
				{
					spr = o;
				});
				break;
			}
		}
		if (spr == null && DefaultIcon != null)
		{
			await ResourceLibraryHelper.GetResLoad(DefaultIcon, o =>
			{
				spr = o;
			});
		}
		// The callback always runs, possibly with null when nothing loaded.
		callback?.Invoke(spr);
	}
	
	/// <summary>
	/// This works like GetIconResLoad but uses RoomCoverRes and does not check for a map hero
	/// first.
	/// </summary>
	public async System.Threading.Tasks.Task GetRoomCoverResLoad(UnityAction<Sprite> callback)
	{
		Sprite spr = null;
		for (int ti = 0; ti < TriggerDatas.Count; ti++)
		{
			var trigger = TriggerDatas[ti];
			if (trigger.RoomCoverRes != null && BattleHelper.TriggerChecks(trigger.Checks, BattleHelper.MapHero))
			{
				await ResourceLibraryHelper.GetResLoad(trigger.RoomCoverRes, o =>
				{
					spr = o;
				});
				break;
			}
		}
		if (spr == null && DefaultRoomCover != null)
		{
			await ResourceLibraryHelper.GetResLoad(DefaultRoomCover, o =>
			{
				spr = o;
			});
		}
		callback?.Invoke(spr);
	}
	
	/// <summary>
	/// This picks the cover reference the same way but does not load it. The result is null only
	/// when no branch matches and DefaultRoomCover is null.
	/// </summary>
	public TextureResourceReference GetCoverRerference()
	{
		TextureResourceReference reference = null;
		if (TriggerDatas != null)
		{
			for (int i = 0; i < TriggerDatas.Count; i++)
			{
				if (TriggerDatas[i].RoomCoverRes != null && BattleHelper.TriggerChecks(TriggerDatas[i].Checks, BattleHelper.MapHero))
				{
					reference = TriggerDatas[i].RoomCoverRes;
					break;
				}
			}
		}
		if (reference == null && DefaultRoomCover != null)
		{
			reference = DefaultRoomCover;
		}
		return reference;
	}
}
[System.Serializable]
[LabelText("地图-提示标识")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class MeshRoomTipConfigData : MOD_ES3Data
{
	[System.Serializable]
	public class MeshRoomTipSwitchData : MOD_ES3Data
	{
		[LabelText("标识类型")]
		public MeshRoomConfig.EMeshRoomTipType TipType;
		
		[LabelText("进入条件")]
		public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
		
		[LabelText("使用默认标识描述")]
		public bool UseDefaultDesc = true;
		
		[LabelText("自定义标识描述"), ShowIf("@UseDefaultDesc == false")]
		public LocalizationKeyData OverrideSceneDesc = new LocalizationKeyData();
	}
	
	[LabelText("默认标识")]
	public MeshRoomConfig.EMeshRoomTipType DefaultTipType;
	
	[LabelText("使用默认标识描述")]
	public bool UseDefaultDesc = true;
	
	[LabelText("自定义标识描述"), ShowIf("@UseDefaultDesc == false")]
	public LocalizationKeyData OverrideSceneDesc = new LocalizationKeyData();
	
	[LabelText("提示类型切换配置")]
	[OnStateUpdate("@$property.State.Expanded = true")]
	public List<MeshRoomTipSwitchData> SwitchDatas = new List<MeshRoomTipSwitchData>();
}
[System.Serializable]
[LabelText("实时战场房间")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class BattleRoomConfigData : MOD_ES3Data
{
	[LabelText("开启镜头晃动")]
	public bool IsNoise;
	
	[LabelText("战斗场景类型")]
	public EBattleSceneType SceneType;
	
	[LabelText("镜头大小")]
	public float CameraSize = 2.8f;
	
	[LabelText("镜头位置")]
	public Vector2 CameraOffset = Vector2.zero;
	
	[LabelText("战斗背景音乐")]
	public AudioTrigger Auido = new AudioTrigger();
}

/// <summary>
/// 地图背景
/// </summary>
[System.Serializable]
[LabelText("地图背景设置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class MapBgTrigger : MOD_ES3Data
{
	[LabelText("背景图")]
	public TextureResourceReference DefaultMapBg = new TextureResourceReference()
	{
		ReferenceType = ETextureReferenceType.MapBg
	};
	
	[LabelText("分支配置")]
	[OnStateUpdate("@$property.State.Expanded = true")]
	public List<MapRoomBgTriggerData> TriggerDatas = new List<MapRoomBgTriggerData>();
	
	/// <summary>
	/// This returns the first branch background whose ConfigChecks pass for the map hero, or else
	/// DefaultMapBg.
	/// </summary>
	public TextureResourceReference GetMapBgRerference()
	{
		TextureResourceReference reference = null;
		if (TriggerDatas != null)
		{
			for (int i = 0; i < TriggerDatas.Count; i++)
			{
				if (TriggerDatas[i].RoomCoverRes != null && BattleHelper.TriggerChecks(TriggerDatas[i].ConfigChecks, BattleHelper.MapHero))
				{
					reference = TriggerDatas[i].RoomCoverRes;
					break;
				}
			}

		}
		if (reference == null && DefaultMapBg != null)
		{
			reference = DefaultMapBg;
		}
		return reference;
	}
}

[System.Serializable]
public class MapRoomBgTriggerData : MOD_ES3Data
{
	[LabelText("检测条件")]
	public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();
	[LabelText("地图背景")]
	public TextureResourceReference RoomCoverRes = new TextureResourceReference()
	{
		ReferenceType = ETextureReferenceType.MapBg
	};
}

[System.Serializable]
[LabelText("地图行动力数据")]
public class MapActionPowerData : MOD_ES3Data
{
	[LabelText("默认最大行动力")]
	public int MaxPower;
}
}
