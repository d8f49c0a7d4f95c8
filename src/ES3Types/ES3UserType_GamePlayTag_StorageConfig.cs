/*
 * Saves and restores GamePlayTag.StorageConfig objects for Easy Save 3 as named properties.
 * WriteObject pairs each field with an ES3Type: simple serializers for bools, strings and enums,
 * the type manager for lists, and generated user types for nested objects. ReadObject matches keys
 * from the data against its case labels, assigns the fields it knows and skips the rest. The
 * parameterless overload creates a new config and fills it in place. The array type depends on the
 * element serializer having been published through Instance first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// Lists 27 property names: the 24 handled by WriteObject plus FirstOpt, SuccessOpt and
	/// FailOpt, which ReadObject also accepts.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"CheckItems", "ClearCloseEnter", "CheckAttr", "CheckSkill", "ConfigFirstOpt", "ConfigSuccessOpt", "SuccessStorage", "ConfigFailOpt", "DefaultStorage", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit", "FirstOpt", "SuccessOpt", "FailOpt"})]
	public class ES3UserType_GamePlayTag_StorageConfig : ES3ObjectType
	{
		// Stays null until the constructor runs; the array serializer below reads it.
		public static ES3Type Instance = null;

		// Registers StorageConfig with the base class, publishes this object through Instance and
		// sets priority to 1.
		public ES3UserType_GamePlayTag_StorageConfig() : base(typeof(GamePlayTag.StorageConfig)){Instance = this;priority = 1;}

		// Writes each field unconditionally, in attribute order. The cast fails if obj is not a
		// StorageConfig.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.StorageConfig)obj;
			
			// A List<int> has no static serializer field, so its ES3Type is fetched from the type
			// manager on each call.
			writer.WriteProperty("CheckItems", instance.CheckItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("ClearCloseEnter", instance.ClearCloseEnter, ES3Type_bool.Instance);
			// The attribute and skill fields both use the shared enum serializer; the read side
			// names EHeroAttribute and EExploreSkill.
			writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
			// The Config option fields hold a single BaseOption rather than a list, so they use
			// the BaseOption user type directly.
			writer.WriteProperty("ConfigFirstOpt", instance.ConfigFirstOpt, ES3UserType_GamePlayEvent_BaseOption.Instance);
			writer.WriteProperty("ConfigSuccessOpt", instance.ConfigSuccessOpt, ES3UserType_GamePlayEvent_BaseOption.Instance);
			// Both storage fields are encoded by the ItemStorageData user type through its static
			// Instance.
			writer.WriteProperty("SuccessStorage", instance.SuccessStorage, ES3UserType_ItemStorageData.Instance);
			writer.WriteProperty("ConfigFailOpt", instance.ConfigFailOpt, ES3UserType_GamePlayEvent_BaseOption.Instance);
			writer.WriteProperty("DefaultStorage", instance.DefaultStorage, ES3UserType_ItemStorageData.Instance);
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

		// Fills an existing StorageConfig in place. Fields whose keys are missing from the data
		// keep their current values, and assignment follows the order of keys in the data.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.StorageConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckItems":
						// No serializer is passed, so the reader resolves one from the List<int>
						// type argument.
						instance.CheckItems = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "ClearCloseEnter":
						instance.ClearCloseEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckAttr":
						instance.CheckAttr = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckSkill":
						instance.CheckSkill = reader.Read<global::GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ConfigFirstOpt":
						instance.ConfigFirstOpt = reader.Read<global::GamePlayEvent.BaseOption>(ES3UserType_GamePlayEvent_BaseOption.Instance);
						break;
					case "ConfigSuccessOpt":
						instance.ConfigSuccessOpt = reader.Read<global::GamePlayEvent.BaseOption>(ES3UserType_GamePlayEvent_BaseOption.Instance);
						break;
					case "SuccessStorage":
						instance.SuccessStorage = reader.Read<global::ItemStorageData>(ES3UserType_ItemStorageData.Instance);
						break;
					case "ConfigFailOpt":
						instance.ConfigFailOpt = reader.Read<global::GamePlayEvent.BaseOption>(ES3UserType_GamePlayEvent_BaseOption.Instance);
						break;
					case "DefaultStorage":
						instance.DefaultStorage = reader.Read<global::ItemStorageData>(ES3UserType_ItemStorageData.Instance);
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
					// The three IOptionFunction fields are read without a serializer argument,
					// leaving the reader to resolve one for the interface-typed value.
					case "FirstOpt":
						instance.FirstOpt = reader.Read<global::GamePlayEvent.IOptionFunction>();
						break;
					case "SuccessOpt":
						instance.SuccessOpt = reader.Read<global::GamePlayEvent.IOptionFunction>();
						break;
					case "FailOpt":
						instance.FailOpt = reader.Read<global::GamePlayEvent.IOptionFunction>();
						break;
					// Skipping an unrecognised key moves the reader past its value so the next
					// property can be read.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Starts from a default StorageConfig, so any field not present in the data keeps its
		// constructor value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.StorageConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayTag_StorageConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from ES3UserType_GamePlayTag_StorageConfig.Instance when
		/// this constructor runs, and is null if that type has not been built yet.
		/// </summary>
		public ES3UserType_GamePlayTag_StorageConfigArray() : base(typeof(GamePlayTag.StorageConfig[]), ES3UserType_GamePlayTag_StorageConfig.Instance)
		{
			Instance = this;
		}
	}
}
