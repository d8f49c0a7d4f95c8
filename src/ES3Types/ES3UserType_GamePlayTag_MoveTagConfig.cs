/*
 * Saves GamePlayTag.MoveTagConfig objects for Easy Save 3 as a set of named properties and
 * restores them by name. WriteObject writes each field under a string key, together with the
 * ES3Type that encodes it. ReadObject walks whatever keys the saved data holds and assigns the
 * matching field, so a key string, its entry in the attribute list and its case label must stay
 * identical for the value to survive a save and load. The parameterless ReadObject builds a new
 * config and hands it to the two-argument overload. The companion array type reuses the element
 * serializer held in the static Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// The attribute lists the same 28 property names that WriteObject writes and ReadObject
	/// recognises. Preserve marks the class to be kept when Unity strips unused code.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"MoveToRoom", "TargetPosType", "UnitKey", "UseDoorKey", "DoorKey", "IsCustomFail", "IsForceMove", "MaxVaule", "TarResult", "SucOpt", "FailOpt", "CreatSucOpt", "CreatFailOpt", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit"})]
	public class ES3UserType_GamePlayTag_MoveTagConfig : ES3ObjectType
	{
		// Null until the constructor runs, then holds the most recently built serializer; the
		// array type below reads it.
		public static ES3Type Instance = null;

		// Passes the handled type to the base class, publishes this object through Instance and
		// sets priority to 1.
		public ES3UserType_GamePlayTag_MoveTagConfig() : base(typeof(GamePlayTag.MoveTagConfig)){Instance = this;priority = 1;}

		// Writes all 28 properties unconditionally, in attribute order. The cast throws
		// InvalidCastException if obj is not a MoveTagConfig.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.MoveTagConfig)obj;
			
			writer.WriteProperty("MoveToRoom", instance.MoveToRoom, ES3Type_bool.Instance);
			// Enum fields share the ES3Type_enum serializer; the read side supplies the concrete
			// enum type, here ESeekerType.
			writer.WriteProperty("TargetPosType", instance.TargetPosType, ES3Type_enum.Instance);
			writer.WriteProperty("UnitKey", instance.UnitKey, ES3Type_string.Instance);
			writer.WriteProperty("UseDoorKey", instance.UseDoorKey, ES3Type_bool.Instance);
			writer.WriteProperty("DoorKey", instance.DoorKey, ES3Type_string.Instance);
			writer.WriteProperty("IsCustomFail", instance.IsCustomFail, ES3Type_bool.Instance);
			writer.WriteProperty("IsForceMove", instance.IsForceMove, ES3Type_bool.Instance);
			writer.WriteProperty("MaxVaule", instance.MaxVaule, ES3Type_int.Instance);
			writer.WriteProperty("TarResult", instance.TarResult, ES3Type_enum.Instance);
			// List fields have no static serializer field, so their ES3Type is looked up from the
			// type manager on each write. The same List<BaseOption> type is resolved for each of
			// the four option lists.
			writer.WriteProperty("SucOpt", instance.SucOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("FailOpt", instance.FailOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("CreatSucOpt", instance.CreatSucOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("CreatFailOpt", instance.CreatFailOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
			writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
			writer.WriteProperty("TagChecks", instance.TagChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
			// Nested objects such as TaskChainCheck, NameToIdList and LocalizationKeyData are
			// encoded by their own generated user types, reached through those types' static
			// Instance fields.
			writer.WriteProperty("TaskChainCheck", instance.TaskChainCheck, ES3UserType_TaskChainCheck.Instance);
			writer.WriteProperty("NeedItems", instance.NeedItems, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("Localization_ButtonDes", instance.Localization_ButtonDes, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsNoAwakeOpen", instance.IsNoAwakeOpen, ES3Type_bool.Instance);
			writer.WriteProperty("IsNoTitleShow", instance.IsNoTitleShow, ES3Type_bool.Instance);
			writer.WriteProperty("UseNormalLocOnLocked", instance.UseNormalLocOnLocked, ES3Type_bool.Instance);
			writer.WriteProperty("IsDouble", instance.IsDouble, ES3Type_bool.Instance);
			writer.WriteProperty("IsStageRest", instance.IsStageRest, ES3Type_bool.Instance);
			writer.WriteProperty("Localization_ButtonName", instance.Localization_ButtonName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Button_IconTip", instance.Button_IconTip, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("ActionCostLimit", instance.ActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
		}

		// Fills an existing object in place. Only keys present in the data are assigned, so a
		// field absent from an older save keeps the value it already had. The order of properties
		// in the data, not the order of these cases, decides the order of assignment.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.MoveTagConfig)obj;
			// Yields each property name stored for this object, one at a time, as the reader
			// advances through the data.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MoveToRoom":
						instance.MoveToRoom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetPosType":
						instance.TargetPosType = reader.Read<global::ESeekerType>(ES3Type_enum.Instance);
						break;
					case "UnitKey":
						instance.UnitKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "UseDoorKey":
						instance.UseDoorKey = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DoorKey":
						instance.DoorKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsCustomFail":
						instance.IsCustomFail = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsForceMove":
						instance.IsForceMove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxVaule":
						instance.MaxVaule = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TarResult":
						// TarResult is read as the nested enum MoveTagConfig.EMoveCheck through
						// the same enum serializer used for TargetPosType.
						instance.TarResult = reader.Read<GamePlayTag.MoveTagConfig.EMoveCheck>(ES3Type_enum.Instance);
						break;
					case "SucOpt":
						// The list reads pass no ES3Type, so the reader resolves the serializer
						// for List<BaseOption> from the generic argument.
						instance.SucOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "FailOpt":
						instance.FailOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "CreatSucOpt":
						instance.CreatSucOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "CreatFailOpt":
						instance.CreatFailOpt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsCloseEnter":
						instance.IsCloseEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TagChecks":
						instance.TagChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TaskChainCheck":
						instance.TaskChainCheck = reader.Read<TaskChainCheck>(ES3UserType_TaskChainCheck.Instance);
						break;
					case "NeedItems":
						instance.NeedItems = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Localization_ButtonDes":
						instance.Localization_ButtonDes = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsNoAwakeOpen":
						instance.IsNoAwakeOpen = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsNoTitleShow":
						instance.IsNoTitleShow = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseNormalLocOnLocked":
						instance.UseNormalLocOnLocked = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsDouble":
						instance.IsDouble = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsStageRest":
						instance.IsStageRest = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Localization_ButtonName":
						instance.Localization_ButtonName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Button_IconTip":
						instance.Button_IconTip = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "ActionCostLimit":
						instance.ActionCostLimit = reader.Read<MOD.ActionCostLimitData>(ES3UserType_MOD_ActionCostLimitData.Instance);
						break;
					// A key with no matching case, such as a renamed or removed property, is
					// skipped. This keeps the reader aligned on the next property instead of
					// failing the whole load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a MoveTagConfig with its constructor defaults and fills it through the overload
		// above, so anything the data lacks keeps those defaults.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.MoveTagConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Serializer for MoveTagConfig[], which encodes each element with the element serializer.
	/// </summary>
	public class ES3UserType_GamePlayTag_MoveTagConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_GamePlayTag_MoveTagConfig.Instance at construction time. If that type
		/// has not been constructed yet, null is passed to the base as the element type.
		/// </summary>
		public ES3UserType_GamePlayTag_MoveTagConfigArray() : base(typeof(GamePlayTag.MoveTagConfig[]), ES3UserType_GamePlayTag_MoveTagConfig.Instance)
		{
			Instance = this;
		}
	}
}
