/*
 * An Easy Save 3 serializer for the global NarrativeTriggerData type. WriteObject stores
 * ConfigChecks, a list of BaseBranchCheck, together with the Info localization key. ReadObject
 * recognises those two keys and "Checks" as well.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"ConfigChecks", "Info", "Checks"})]
	public class ES3UserType_NarrativeTriggerData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_NarrativeTriggerData() : base(typeof(global::NarrativeTriggerData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::NarrativeTriggerData)obj;
			
			// The list serializer is found by its generic type. Each element then goes through
			// whatever serializer ES3 has for BaseBranchCheck.
			writer.WriteProperty("ConfigChecks", instance.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::BaseBranchCheck>)));
			// Writing Info relies on ES3UserType_LocalizationKeyData.Instance having been set.
			writer.WriteProperty("Info", instance.Info, ES3UserType_LocalizationKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::NarrativeTriggerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigChecks":
						instance.ConfigChecks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "Info":
						instance.Info = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					// WriteObject here emits no "Checks" key, so this field is assigned only when
					// the data being read carries that property. Otherwise it keeps its existing
					// value.
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<global::IBranchCheck>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new NarrativeTriggerData is made with its parameterless constructor and filled by
			// the overload above.
			var instance = new global::NarrativeTriggerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_NarrativeTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses ES3UserType_NarrativeTriggerData.Instance as the element serializer, as it stands
		/// when this runs.
		/// </summary>
		public ES3UserType_NarrativeTriggerDataArray() : base(typeof(global::NarrativeTriggerData[]), ES3UserType_NarrativeTriggerData.Instance)
		{
			Instance = this;
		}
	}
}
