/*
 * Saves and loads GamePlayTag.UseSkillConfig with Easy Save 3. Its sixteen property names match
 * those of the TouchTriggerConfig serializer except the first, Skill, which is a DiceCheckOption.
 * Writing emits every field in a fixed order. Reading assigns each recognised name from the stored
 * data and skips the rest. The constructor publishes the object through the static Instance, which
 * the array class reads at construction, so the element type must be built first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing the class. The listed names are exactly
	/// the fields written and read below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Skill", "_baseKey", "IsCloseEnter", "TagChecks", "ClueKey", "TaskChainCheck", "NeedItems", "Localization_ButtonDes", "IsNoAwakeOpen", "IsNoTitleShow", "UseNormalLocOnLocked", "IsDouble", "IsStageRest", "Localization_ButtonName", "Button_IconTip", "ActionCostLimit"})]
	public class ES3UserType_GamePlayTag_UseSkillConfig : ES3ObjectType
	{
		// Null until the constructor runs, then refers to the most recently built instance.
		public static ES3Type Instance;

		public ES3UserType_GamePlayTag_UseSkillConfig() : base(typeof(GamePlayTag.UseSkillConfig)){ Instance = this; priority = 1;}


		// Writes all sixteen fields with no checks. Nested types use their static Instance, and
		// lists use a serializer looked up from ES3TypeMgr.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayTag.UseSkillConfig)obj;
			
			// Skill is serialized by ES3UserType_GamePlayEvent_DiceCheckOption.Instance, so that
			// type must already be constructed.
			writer.WriteProperty("Skill", instance.Skill, ES3UserType_GamePlayEvent_DiceCheckOption.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
			writer.WriteProperty("IsCloseEnter", instance.IsCloseEnter, ES3Type_bool.Instance);
			writer.WriteProperty("TagChecks", instance.TagChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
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

		// Updates an existing UseSkillConfig in place. A property absent from the data leaves the
		// corresponding field unchanged.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayTag.UseSkillConfig)obj;
			// Each stored name is handled independently, so the order of properties in the data
			// has no effect. For example, data with Skill and ClueKey sets just those two fields.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.DiceCheckOption>(ES3UserType_GamePlayEvent_DiceCheckOption.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsCloseEnter":
						instance.IsCloseEnter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TagChecks":
						// The TagChecks list is read with the generic overload, which chooses the
						// serializer from the type argument.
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
						// A name not in the switch is skipped so its value is consumed and the
						// next property can be read.
						reader.Skip();
						break;
				}
			}
		}

		// Starts from the parameterless constructor's defaults, then applies the stored properties
		// through the in-place overload.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayTag.UseSkillConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayTag_UseSkillConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer at construction, so
		/// ES3UserType_GamePlayTag_UseSkillConfig must be constructed first or the base receives
		/// null.
		/// </summary>
		public ES3UserType_GamePlayTag_UseSkillConfigArray() : base(typeof(GamePlayTag.UseSkillConfig[]), ES3UserType_GamePlayTag_UseSkillConfig.Instance)
		{
			Instance = this;
		}
	}
}
