/*
 * Lets Easy Save 3 save and load a ModuleRecordData, a record with thirty-six keyed fields, and
 * arrays of it. The fields are strings, primitives and enums, nested records handled by other user
 * serializers' static Instance fields, and lists and string-keyed dictionaries whose serializers
 * are looked up by type. WriteObject writes every field in one fixed order. ReadObject assigns
 * only the keys the data contains and skips unknown ones, so a renamed key silently drops that
 * value on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ES3Types;
using Game;
using GameRecord;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this serializer through Unity's code stripping. The attribute names all
	/// thirty-six keys in the order WriteObject writes them.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SaveKey", "ModuleKey", "IsExitRecord", "RandomKey", "VolumeEffectType", "GameTime", "StageKey", "CurrentActiveRoomKey", "BGM", "BGMReference", "HeroRole", "MapSaveRecord", "AllRoomRecordMap", "AllUnitRecordMap", "AllUnitSaveRecordMap", "ShopViewRecords", "MapRecord", "Teammates", "ModuleData", "EnterModuleRoles", "ModuleBehaviorDataRecord", "RuleModuleStageKey", "RuleModuleRounds", "CurActionPoint", "TotalActionPoint", "AccumulateActionCost", "RuleModuleStageKeyRecords", "ActionCostTriggerDatas", "RuleModuleTriggerredTimelineEvent", "ActionCostRecords", "CurTextRoomNameKey", "CurTextRoomNameKeyData", "CoverYOffest", "CoverReference", "TextRecordDatas", "RestartBattleCount")]
	public class ES3UserType_ModuleRecordData : ES3ObjectType
	{
		/// <summary>
		/// Set when the constructor runs, and read by the array serializer below to handle each
		/// element.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_ModuleRecordData() : base(typeof(ModuleRecordData))
		{
			Instance = this;
			priority = 1;
		}


		/// <summary>
		/// The order of these writes sets the order of keys in the saved data. Reading does not
		/// depend on that order, because it matches keys by name.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ModuleRecordData) obj;

			writer.WriteProperty("SaveKey", instance.SaveKey, ES3Type_string.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("IsExitRecord", instance.IsExitRecord, ES3Type_bool.Instance);
			writer.WriteProperty("RandomKey", instance.RandomKey, ES3Type_int.Instance);
			// VolumeEffectType is written by the generic enum serializer and read back as
			// EVolumeEffectType.
			writer.WriteProperty("VolumeEffectType", instance.VolumeEffectType, ES3Type_enum.Instance);
			// GameTime is a float stored with the built-in float serializer.
			writer.WriteProperty("GameTime", instance.GameTime, ES3Type_float.Instance);
			writer.WriteProperty("StageKey", instance.StageKey, ES3Type_string.Instance);
			writer.WriteProperty("CurrentActiveRoomKey", instance.CurrentActiveRoomKey, ES3Type_string.Instance);
			// BGM is a plain string and BGMReference a separate audio reference. Each is saved on
			// its own.
			writer.WriteProperty("BGM", instance.BGM, ES3Type_string.Instance);
			writer.WriteProperty("BGMReference", instance.BGMReference, ES3UserType_AudioResourceReference.Instance);
			// HeroRole, MapSaveRecord, MapRecord and several later fields rely on other user
			// serializers' static Instance fields. Each of those must be constructed before a
			// record is written or read.
			writer.WriteProperty("HeroRole", instance.HeroRole, ES3UserType_Game_BattlePlayerRole.Instance);
			writer.WriteProperty("MapSaveRecord", instance.MapSaveRecord, ES3UserType_MapRecordData.Instance);
			// The three maps are dictionaries keyed by string. Their serializers are looked up by
			// full generic type on every write, so the value types must be serializable by ES3.
			writer.WriteProperty("AllRoomRecordMap", instance.AllRoomRecordMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Dictionary<string, RoomRecordData>)));
			writer.WriteProperty("AllUnitRecordMap", instance.AllUnitRecordMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Dictionary<string, UnitRecordData>)));
			writer.WriteProperty("AllUnitSaveRecordMap", instance.AllUnitSaveRecordMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Dictionary<string, BaseSaveRecordData>)));
			writer.WriteProperty("ShopViewRecords", instance.ShopViewRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ShopViewRecord>)));
			writer.WriteProperty("MapRecord", instance.MapRecord, ES3UserType_ChaptMapSaveRecord.Instance);
			writer.WriteProperty("Teammates", instance.Teammates, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<EnterModuleTeammateData>)));
			// ModuleData gets its serializer by a type lookup rather than a static Instance. The
			// read case below uses the same lookup.
			writer.WriteProperty("ModuleData", instance.ModuleData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(StoryModuleData)));
			writer.WriteProperty("EnterModuleRoles", instance.EnterModuleRoles, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleNpcRole>)));
			// This serializer is named with the GameRecord namespace, matching the GameRecord
			// using directive at the top.
			writer.WriteProperty("ModuleBehaviorDataRecord", instance.ModuleBehaviorDataRecord, ES3UserType_GameRecord_PlayerGameWorldRecordData.Instance);
			writer.WriteProperty("RuleModuleStageKey", instance.RuleModuleStageKey, ES3Type_string.Instance);
			writer.WriteProperty("RuleModuleRounds", instance.RuleModuleRounds, ES3Type_int.Instance);
			// CurActionPoint, TotalActionPoint and AccumulateActionCost are three separate ints.
			// They are stored as they are, with no relation between them enforced here.
			writer.WriteProperty("CurActionPoint", instance.CurActionPoint, ES3Type_int.Instance);
			writer.WriteProperty("TotalActionPoint", instance.TotalActionPoint, ES3Type_int.Instance);
			writer.WriteProperty("AccumulateActionCost", instance.AccumulateActionCost, ES3Type_int.Instance);
			// RuleModuleStageKeyRecords and RuleModuleTriggerredTimelineEvent are both lists of
			// strings with serializers looked up by type.
			writer.WriteProperty("RuleModuleStageKeyRecords", instance.RuleModuleStageKeyRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("ActionCostTriggerDatas", instance.ActionCostTriggerDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ActionCostTriggerData>)));
			writer.WriteProperty("RuleModuleTriggerredTimelineEvent", instance.RuleModuleTriggerredTimelineEvent, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("ActionCostRecords", instance.ActionCostRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));
			writer.WriteProperty("CurTextRoomNameKey", instance.CurTextRoomNameKey, ES3Type_string.Instance);
			writer.WriteProperty("CurTextRoomNameKeyData", instance.CurTextRoomNameKeyData, ES3UserType_LocalizationKeyData.Instance);
			// The key strings, including CoverYOffest and RuleModuleTriggerredTimelineEvent, must
			// stay spelled exactly as saved data has them, or those values are skipped on load.
			writer.WriteProperty("CoverYOffest", instance.CoverYOffest, ES3Type_float.Instance);
			writer.WriteProperty("CoverReference", instance.CoverReference, ES3UserType_TextureResourceReference.Instance);
			// TextRecordDatas is a list whose element type is BasePlotViewData, resolved through
			// the type manager.
			writer.WriteProperty("TextRecordDatas", instance.TextRecordDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BasePlotViewData>)));
			writer.WriteProperty("RestartBattleCount", instance.RestartBattleCount, ES3Type_int.Instance);
		}

		/// <summary>
		/// Fills an existing record from the keys found in the data. For example, data written
		/// before RestartBattleCount existed leaves that field untouched.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleRecordData) obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SaveKey":
						instance.SaveKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsExitRecord":
						instance.IsExitRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RandomKey":
						instance.RandomKey = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "VolumeEffectType":
						// The enum type argument here decides how the stored value is decoded.
						instance.VolumeEffectType = reader.Read<EVolumeEffectType>(ES3Type_enum.Instance);
						break;
					case "GameTime":
						instance.GameTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "StageKey":
						instance.StageKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CurrentActiveRoomKey":
						instance.CurrentActiveRoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BGM":
						instance.BGM = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BGMReference":
						instance.BGMReference = reader.Read<AudioResourceReference>(ES3UserType_AudioResourceReference.Instance);
						break;
					case "HeroRole":
						instance.HeroRole = reader.Read<BattlePlayerRole>(ES3UserType_Game_BattlePlayerRole.Instance);
						break;
					case "MapSaveRecord":
						instance.MapSaveRecord = reader.Read<MapRecordData>(ES3UserType_MapRecordData.Instance);
						break;
					case "AllRoomRecordMap":
						// Dictionaries are read by generic type alone, so ES3 resolves their
						// serializer from the type argument.
						instance.AllRoomRecordMap = reader.Read<System.Collections.Generic.Dictionary<System.String, RoomRecordData>>();
						break;
					case "AllUnitRecordMap":
						instance.AllUnitRecordMap = reader.Read<System.Collections.Generic.Dictionary<System.String, UnitRecordData>>();
						break;
					case "AllUnitSaveRecordMap":
						instance.AllUnitSaveRecordMap = reader.Read<System.Collections.Generic.Dictionary<System.String, BaseSaveRecordData>>();
						break;
					case "ShopViewRecords":
						instance.ShopViewRecords = reader.Read<System.Collections.Generic.List<ShopViewRecord>>();
						break;
					case "MapRecord":
						instance.MapRecord = reader.Read<ChaptMapSaveRecord>(ES3UserType_ChaptMapSaveRecord.Instance);
						break;
					case "Teammates":
						instance.Teammates = reader.Read<System.Collections.Generic.List<EnterModuleTeammateData>>();
						break;
					case "ModuleData":
						// Reads with the same type-manager lookup that WriteObject used for
						// ModuleData.
						instance.ModuleData = reader.Read<StoryModuleData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(StoryModuleData)));
						break;
					case "EnterModuleRoles":
						instance.EnterModuleRoles = reader.Read<System.Collections.Generic.List<BattleNpcRole>>();
						break;
					case "ModuleBehaviorDataRecord":
						instance.ModuleBehaviorDataRecord = reader.Read<PlayerGameWorldRecordData>(ES3UserType_GameRecord_PlayerGameWorldRecordData.Instance);
						break;
					case "RuleModuleStageKey":
						instance.RuleModuleStageKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RuleModuleRounds":
						instance.RuleModuleRounds = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CurActionPoint":
						instance.CurActionPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TotalActionPoint":
						instance.TotalActionPoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AccumulateActionCost":
						instance.AccumulateActionCost = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RuleModuleStageKeyRecords":
						instance.RuleModuleStageKeyRecords = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "ActionCostTriggerDatas":
						instance.ActionCostTriggerDatas = reader.Read<System.Collections.Generic.List<ActionCostTriggerData>>();
						break;
					case "RuleModuleTriggerredTimelineEvent":
						instance.RuleModuleTriggerredTimelineEvent = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "ActionCostRecords":
						instance.ActionCostRecords = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					case "CurTextRoomNameKey":
						instance.CurTextRoomNameKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CurTextRoomNameKeyData":
						instance.CurTextRoomNameKeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "CoverYOffest":
						instance.CoverYOffest = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "CoverReference":
						instance.CoverReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "TextRecordDatas":
						instance.TextRecordDatas = reader.Read<System.Collections.Generic.List<BasePlotViewData>>();
						break;
					case "RestartBattleCount":
						instance.RestartBattleCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Unknown keys are skipped so the reader stays aligned on the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a new ModuleRecordData and fills it through the overload above. Fields with no
		/// stored key keep constructor defaults.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ModuleRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array serializer for ModuleRecordData[]. It takes the object serializer's Instance as it is
	/// when this constructor runs.
	/// </summary>
	public class ES3UserType_ModuleRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleRecordDataArray() : base(typeof(ModuleRecordData[]), ES3UserType_ModuleRecordData.Instance)
		{
			Instance = this;
		}
	}
}
