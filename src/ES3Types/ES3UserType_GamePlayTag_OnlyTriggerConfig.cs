/*
 * Saves and restores GamePlayTag.OnlyTriggerConfig objects for Easy Save 3 by property name.
 * WriteObject emits 18 named fields, each paired with the ES3Type that encodes it. ReadObject
 * assigns fields as their keys turn up in the data and skips unknown keys. The two share the key
 * strings with the attribute list, so a name changed in only one place stops that value from
 * round-tripping. The parameterless ReadObject creates a new config and fills it in place, and the
 * array type wraps the element serializer exposed through Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// The listed names match, one for one, the 18 keys written and the 18 cases read below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"AreaTriggerType", "IsUseImportElement", "Trigger_Opt", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit"})]
	public class ES3UserType_GamePlayTag_OnlyTriggerConfig : ES3ObjectType
	{
		// Null until the constructor runs; the array serializer reads it when it is built.
		public static ES3Type Instance = null;

		// Registers OnlyTriggerConfig with the base class, stores this object in Instance and sets
		// priority to 1.
		public ES3UserType_GamePlayTag_OnlyTriggerConfig() : base(typeof(GamePlayTag.OnlyTriggerConfig)){Instance = this;priority = 1;}

		// Writes every field unconditionally. The cast throws if obj is of another type.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.OnlyTriggerConfig)obj;
			
			// The area trigger enum goes through the shared enum serializer; the read side names
			// EAreaTriggerType explicitly.
			writer.WriteProperty("AreaTriggerType", instance.AreaTriggerType, ES3Type_enum.Instance);
			writer.WriteProperty("IsUseImportElement", instance.IsUseImportElement, ES3Type_bool.Instance);
			// The option list's ES3Type is resolved from the type manager on each write, because
			// there is no static serializer for List<BaseOption>.
			writer.WriteProperty("Trigger_Opt", instance.Trigger_Opt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
			writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
			writer.WriteProperty("TagChecks", instance.TagChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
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

		// Assigns only fields whose keys appear in the data. Missing keys leave the existing value
		// on the object untouched.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.OnlyTriggerConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AreaTriggerType":
						instance.AreaTriggerType = reader.Read<global::GamePlayTag.EAreaTriggerType>(ES3Type_enum.Instance);
						break;
					case "IsUseImportElement":
						instance.IsUseImportElement = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Trigger_Opt":
						// Reading a list passes no serializer, so the reader resolves one from the
						// List<BaseOption> type argument.
						instance.Trigger_Opt = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsCloseEnter":
						instance.IsCloseEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TagChecks":
						instance.TagChecks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "TaskChainCheck":
						// The nested object types are read through the same generated user types
						// that wrote them, so both sides must agree on the encoding.
						instance.TaskChainCheck = reader.Read<global::TaskChainCheck>(ES3UserType_TaskChainCheck.Instance);
						break;
					case "NeedItems":
						instance.NeedItems = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Localization_ButtonDes":
						instance.Localization_ButtonDes = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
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
						instance.Localization_ButtonName = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Button_IconTip":
						instance.Button_IconTip = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "ActionCostLimit":
						instance.ActionCostLimit = reader.Read<global::MOD.ActionCostLimitData>(ES3UserType_MOD_ActionCostLimitData.Instance);
						break;
					// Unknown keys are skipped so the reader moves past their value and reaches
					// the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a fresh OnlyTriggerConfig and fills it through the in-place overload, so absent
		// keys leave constructor defaults.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.OnlyTriggerConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayTag_OnlyTriggerConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer from ES3UserType_GamePlayTag_OnlyTriggerConfig.Instance
		/// when constructed; it is null if the element type is built later.
		/// </summary>
		public ES3UserType_GamePlayTag_OnlyTriggerConfigArray() : base(typeof(GamePlayTag.OnlyTriggerConfig[]), ES3UserType_GamePlayTag_OnlyTriggerConfig.Instance)
		{
			Instance = this;
		}
	}
}
