/*
 * Serializes MOD.InterludeStudyConfig for Easy Save with ten named properties: an integer id,
 * three localization texts, a consume block, lists of skill data, career discounts, success and
 * failure options, and an editor sheet key. The consume block reuses
 * ES3UserType_MOD_InterludeExtraData. The skill and discount lists hold the types that
 * ES3UserType_MOD_InterludeStudySkillData and ES3UserType_MOD_InterludeCareerDiscount serialize.
 * Writing and reading pair every property name with one serializer, and loading creates an
 * instance, then fills it in place.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types {

	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"VacatId", "TitleTxt", "DecTxt", "RunDecTxt", "Consume", "SkillDatas", "discounts", "SucOpt", "FailOpt", "EditorSheetKey"})]
	public class ES3UserType_MOD_InterludeStudyConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeStudyConfig() : base(typeof(MOD.InterludeStudyConfig))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeStudyConfig)obj;
			writer.WriteProperty("VacatId", instance.VacatId, ES3Type_int.Instance);
			// The three texts use the extra-key localization serializer, not the interlude key
			// serializer used by the other interlude types.
			writer.WriteProperty("TitleTxt", instance.TitleTxt, ES3UserType_LocalizationInterludeExtraKeyData.Instance);
			writer.WriteProperty("DecTxt", instance.DecTxt, ES3UserType_LocalizationInterludeExtraKeyData.Instance);
			writer.WriteProperty("RunDecTxt", instance.RunDecTxt, ES3UserType_LocalizationInterludeExtraKeyData.Instance);
			// Consume is written through ES3UserType_MOD_InterludeExtraData.Instance, so Gold,
			// InterludeTime and SpaceTimePoint are saved as its nested properties.
			writer.WriteProperty("Consume", instance.Consume, ES3UserType_MOD_InterludeExtraData.Instance);
			writer.WriteProperty("SkillDatas", instance.SkillDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.InterludeStudySkillData>)));
			// The property name "discounts" is lowercase, unlike the others; the read case below
			// matches it exactly, and a stored "Discounts" would be skipped.
			writer.WriteProperty("discounts", instance.discounts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.InterludeCareerDiscount>)));
			// SucOpt and FailOpt share the option-list serializer lookup but are stored and
			// restored under separate names.
			writer.WriteProperty("SucOpt", instance.SucOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>)));
			writer.WriteProperty("FailOpt", instance.FailOpt, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>)));
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeStudyConfig)obj;
			// For example, data holding only "VacatId" and "FailOpt" sets those two fields, and
			// the other eight keep what the new object had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "VacatId":
						instance.VacatId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TitleTxt":
						instance.TitleTxt = reader.Read<LocalizationInterludeExtraKeyData>(ES3UserType_LocalizationInterludeExtraKeyData.Instance);
						break;
					case "DecTxt":
						instance.DecTxt = reader.Read<LocalizationInterludeExtraKeyData>(ES3UserType_LocalizationInterludeExtraKeyData.Instance);
						break;
					case "RunDecTxt":
						instance.RunDecTxt = reader.Read<LocalizationInterludeExtraKeyData>(ES3UserType_LocalizationInterludeExtraKeyData.Instance);
						break;
					case "Consume":
						instance.Consume = reader.Read<MOD.InterludeExtraData>(ES3UserType_MOD_InterludeExtraData.Instance);
						break;
					case "SkillDatas":
						instance.SkillDatas = reader.Read<System.Collections.Generic.List<MOD.InterludeStudySkillData>>();
						break;
					case "discounts":
						instance.discounts = reader.Read<System.Collections.Generic.List<MOD.InterludeCareerDiscount>>();
						break;
					case "SucOpt":
						instance.SucOpt = reader.Read<System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "FailOpt":
						instance.FailOpt = reader.Read<System.Collections.Generic.List<InterludeEvent.InterludeBaseOption>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeStudyConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeStudyConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_InterludeStudyConfigArray() : base(typeof(MOD.InterludeStudyConfig[]), ES3UserType_MOD_InterludeStudyConfig.Instance)
		{
			Instance = this;
		}
	}
}
