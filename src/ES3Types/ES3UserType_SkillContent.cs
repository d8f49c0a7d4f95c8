/*
 * Saves and loads GamePlayEvent.SkillContent through Easy Save 3. WriteObject stores eight fields,
 * among them the ConfigChecks list and a single ConfigResultFuncs value. ReadObject accepts those
 * keys plus Checks and ResultFuncs, which WriteObject does not write. A round trip therefore
 * restores only the eight written fields. Loading creates a new instance and assigns each
 * recognised key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using DG.Tweening;

namespace ES3Types
{
	/// <summary>
	/// The attribute lists ten names: the eight written below plus Checks and ResultFuncs.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("OtherDes", "Localization_TipDes", "IsDouble", "ConfigChecks", "IgnoreGreatResult", "CanUseLuck", "TrackData", "ConfigResultFuncs", "Checks", "ResultFuncs")]
	public class ES3UserType_GamePlayEvent_SkillContent : ES3ObjectType
	{
		/// <summary>
		/// Null until the constructor runs; read by the array type when it is constructed.
		/// </summary>
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_SkillContent() : base(typeof(global::GamePlayEvent.SkillContent)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.SkillContent)obj;
			
			writer.WriteProperty("OtherDes", instance.OtherDes, ES3Type_string.Instance);
			writer.WriteProperty("Localization_TipDes", instance.Localization_TipDes, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("IsDouble", instance.IsDouble, ES3Type_bool.Instance);
			// ConfigChecks is a List of BaseBranchCheck, so its serializer is looked up by that
			// exact list type.
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::BaseBranchCheck>)));
			writer.WriteProperty("IgnoreGreatResult", instance.IgnoreGreatResult, ES3Type_bool.Instance);
			writer.WriteProperty("CanUseLuck", instance.CanUseLuck, ES3Type_bool.Instance);
			// TrackData and ConfigResultFuncs each hold one object, not a list, and use their own
			// fixed serializers.
			writer.WriteProperty("TrackData", instance.TrackData, ES3UserType_GamePlayEvent_TrackInfoData.Instance);
			writer.WriteProperty("ConfigResultFuncs", instance.ConfigResultFuncs, ES3UserType_MOD_ResultFuncData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.SkillContent)obj;
			
			// Keys are applied in data order. A missing key leaves the field at its constructor
			// value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "OtherDes":
						instance.OtherDes = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_TipDes":
						instance.Localization_TipDes = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "IsDouble":
						instance.IsDouble = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfigChecks":
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "IgnoreGreatResult":
						instance.IgnoreGreatResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CanUseLuck":
						instance.CanUseLuck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TrackData":
						instance.TrackData = reader.Read<global::GamePlayEvent.TrackInfoData>(ES3UserType_GamePlayEvent_TrackInfoData.Instance);
						break;
					case "ConfigResultFuncs":
						instance.ConfigResultFuncs = reader.Read<global::MOD.ResultFuncData>(ES3UserType_MOD_ResultFuncData.Instance);
						break;
					// Checks and ResultFuncs are read only. They get values only when the saved
					// data already holds these keys.
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<global::IBranchCheck>>();
						break;
					case "ResultFuncs":
						// ResultFuncs is a Dictionary keyed by EDiceResult, each holding a list of
						// IOptionFunction. Its serializer is resolved from that type argument.
						instance.ResultFuncs = reader.Read<System.Collections.Generic.Dictionary<global::EDiceResult, System.Collections.Generic.List<global::GamePlayEvent.IOptionFunction>>>();
						break;
					default:
						// Any unknown key is skipped here, including a _baseKey key, since this
						// type does not handle one.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Built with the parameterless constructor and filled by the overload above.
			var instance = new global::GamePlayEvent.SkillContent();
			ReadObject<T>(reader, instance);
			return instance;
		}

		
	}

	public class ES3UserType_GamePlayEvent_SkillContentArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is null if ES3UserType_GamePlayEvent_SkillContent has not been
		/// constructed beforehand.
		/// </summary>
		public ES3UserType_GamePlayEvent_SkillContentArray() : base(typeof(global::GamePlayEvent.SkillContent[]), ES3UserType_GamePlayEvent_SkillContent.Instance)
		{
			Instance = this;
		}
	}
}
