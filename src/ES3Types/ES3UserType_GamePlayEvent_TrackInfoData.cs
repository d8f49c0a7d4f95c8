/*
 * Saves and loads a TrackInfoData through Easy Save 3. WriteObject writes a description string, a
 * LocalizationKeyData through its user-type handler, three enum fields through the shared enum
 * handler, and the success and fail lists of BaseOption. ReadObject accepts those seven names plus
 * SuccessOpts and FailOpts, which are lists of IOptionFunction that WriteObject does not write,
 * and skips any other name. The parameterless ReadObject builds a new instance and fills it, and
 * the array handler wraps the static Instance.
 */
using System;
using UnityEngine;
using ES3Internal;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class. The attribute's property
	/// list includes two names that this handler only reads.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Des", "Localization_Des", "CheckSkill", "CheckAttr", "CheckDifficulty", "ConfigSuccessOpts", "ConfigFailOpts", "SuccessOpts", "FailOpts")]
	public class ES3UserType_GamePlayEvent_TrackInfoData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_TrackInfoData() : base(typeof(GamePlayEvent.TrackInfoData))
		{ 
			priority = 1;
            Instance = this;
        }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.TrackInfoData)obj;
			
			writer.WriteProperty("Des", instance.Des, ES3Type_string.Instance);
			writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationKeyData.Instance);
			// CheckSkill, CheckAttr and CheckDifficulty are different enum types, yet all three
			// use ES3Type_enum.Instance on write; on read, the generic argument tells the reader
			// which enum to produce.
			writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CheckDifficulty", instance.CheckDifficulty, ES3Type_enum.Instance);
			// Both option lists use the same handler looked up from ES3TypeMgr, since they share
			// the List<BaseOption> type.
			writer.WriteProperty("ConfigSuccessOpts", instance.ConfigSuccessOpts, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("ConfigFailOpts", instance.ConfigFailOpts, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.TrackInfoData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Des":
						instance.Des = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_Des":
						instance.Localization_Des = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "CheckSkill":
						instance.CheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CheckAttr":
						instance.CheckAttr = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckDifficulty":
						instance.CheckDifficulty = reader.Read<global::EDiceResult>(ES3Type_enum.Instance);
						break;
					case "ConfigSuccessOpts":
						instance.ConfigSuccessOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "ConfigFailOpts":
						instance.ConfigFailOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					// SuccessOpts and FailOpts are assigned only when the stored data holds those
					// names. Data written by this WriteObject leaves them at their constructor
					// values.
					case "SuccessOpts":
						instance.SuccessOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					case "FailOpts":
						instance.FailOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}

		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.TrackInfoData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_TrackInfoDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_TrackInfoDataArray() : base(typeof(GamePlayEvent.TrackInfoData[]), ES3UserType_GamePlayEvent_TrackInfoData.Instance)
		{
			Instance = this;
		}
	}
}
