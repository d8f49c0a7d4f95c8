/*
 * Saves and loads GamePlayTag.TouchTriggerConfig objects with Easy Save 3. Writing emits all
 * sixteen named fields in a fixed order, each paired with the serializer for its type. Reading
 * walks whatever property names the stored data holds, assigns the ones it knows and skips the
 * rest. The constructor stores the object in the static Instance, and the array class below reads
 * that field when it is built, so the element type must be constructed first. Loading a new object
 * goes through the parameterless constructor and then the same name-driven reader.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing the class. The attribute's list
	/// names the same sixteen properties that WriteObject writes and ReadObject recognises.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Opts", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit"})]
	public class ES3UserType_GamePlayTag_TouchTriggerConfig : ES3ObjectType
	{
		// Holds the most recently constructed instance and stays null until one is built. The
		// array type reads it during its own construction.
		public static ES3Type Instance;

		public ES3UserType_GamePlayTag_TouchTriggerConfig() : base(typeof(GamePlayTag.TouchTriggerConfig)){ Instance = this; priority = 1;}


		// Writes every field unconditionally. List fields get their serializer looked up from
		// ES3TypeMgr by the closed generic list type. Nested objects are passed a fixed static
		// Instance.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.TouchTriggerConfig)obj;
			
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
			writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
			writer.WriteProperty("TagChecks", instance.TagChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
			// The nested user types are passed through their static Instance fields.
			// ES3UserType_TaskChainCheck and the other types named on the following lines must
			// therefore be constructed before this method runs.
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

		// Fills an existing object in place, so any field whose name is absent from the data keeps
		// its current value. For example, data holding only ClueKey and IsDouble changes those two
		// fields and leaves Opts and the other thirteen untouched.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.TouchTriggerConfig)obj;
			// The order of properties in the data does not matter, because each name is matched on
			// its own.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Opts":
						// List fields use the generic Read overload, which takes its serializer
						// from the type argument instead of an explicit ES3Type.
						instance.Opts = reader.Read<List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsCloseEnter":
						instance.IsCloseEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TagChecks":
						instance.TagChecks = reader.Read<List<BaseBranchCheck>>();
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
					default:
						// An unrecognised name is skipped, so its value is passed over and reading
						// continues with the next property.
						reader.Skip();
						break;
				}
			}
		}

		// Builds the object with its parameterless constructor, so fields missing from the data
		// keep the constructor's defaults. It then delegates to the in-place overload.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.TouchTriggerConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Serializes TouchTriggerConfig arrays by handing each element to the element serializer given
	/// to the base constructor.
	/// </summary>
	public class ES3UserType_GamePlayTag_TouchTriggerConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_GamePlayTag_TouchTriggerConfig.Instance at this moment. If the element
		/// type has not been constructed yet, the base constructor receives null.
		/// </summary>
		public ES3UserType_GamePlayTag_TouchTriggerConfigArray() : base(typeof(GamePlayTag.TouchTriggerConfig[]), ES3UserType_GamePlayTag_TouchTriggerConfig.Instance)
		{
			Instance = this;
		}
	}
}
