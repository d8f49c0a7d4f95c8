/*
 * Saves and loads RoomLocalizationTriggerData with Easy Save 3. WriteObject emits ConfigChecks, a
 * list of BaseBranchCheck, and Loc through the LocalizationKeyData serializer. ReadObject restores
 * them by name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ConfigChecks", "Loc", "Checks"})]
	public class ES3UserType_RoomLocalizationTriggerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoomLocalizationTriggerData() : base(typeof(RoomLocalizationTriggerData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoomLocalizationTriggerData)obj;
			
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BaseBranchCheck>)));
			// Loc depends on ES3UserType_LocalizationKeyData.Instance already being set when this
			// write runs.
			writer.WriteProperty("Loc", instance.Loc, ES3UserType_LocalizationKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoomLocalizationTriggerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigChecks":
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "Loc":
						instance.Loc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					// Checks, a list of IBranchCheck, is listed in the properties attribute and
					// read here, but WriteObject does not write it. It is filled only from data
					// that already holds it.
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<IBranchCheck>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoomLocalizationTriggerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoomLocalizationTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance when constructed, so that type must be built
		/// before this one.
		/// </summary>
		public ES3UserType_RoomLocalizationTriggerDataArray() : base(typeof(RoomLocalizationTriggerData[]), ES3UserType_RoomLocalizationTriggerData.Instance)
		{
			Instance = this;
		}
	}
}
