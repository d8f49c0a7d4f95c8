/*
 * Lets Easy Save 3 save and load a ModuleExperienceData as two keyed properties: a string
 * ModuleKey and a nested Data object handed to the EndingExperienceData serializer. An array
 * serializer reuses the object serializer's static Instance. Reading assigns only the keys it
 * finds and skips all others, so an absent key leaves the existing or constructor-default value.
 */
using System;
using System.Linq;

using ES3Types;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ModuleKey", "Data")]
	public class ES3UserType_ModuleExperienceData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleExperienceData() : base(typeof(ModuleExperienceData))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ModuleExperienceData) obj;

			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Data goes through ES3UserType_EndingExperienceData.Instance, so that serializer must
			// already be constructed whenever this one writes or reads.
			writer.WriteProperty("Data", instance.Data, ES3UserType_EndingExperienceData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleExperienceData) obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Data":
						instance.Data = reader.Read<EndingExperienceData>(ES3UserType_EndingExperienceData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ModuleExperienceData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ModuleExperienceDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleExperienceDataArray() : base(typeof(ModuleExperienceData[]), ES3UserType_ModuleExperienceData.Instance)
		{
			Instance = this;
		}
	}
}
