/*
 * Saves and loads MOD.Buff_AddTraitTriggerCount for Easy Save using two named properties: an int
 * TraitId and a SourceKey string. Reading starts from a newly constructed object, assigns each
 * field whose name appears and skips any other name. The array type builds on this type's static
 * Instance, which the constructor sets.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "TraitId", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AddTraitTriggerCount : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AddTraitTriggerCount() : base(typeof(MOD.Buff_AddTraitTriggerCount)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AddTraitTriggerCount)obj;
			
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AddTraitTriggerCount)obj;
            // For example, a stream holding only TraitId set to 7 produces an object with TraitId
            // 7 and SourceKey at its constructor default.
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_AddTraitTriggerCount();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AddTraitTriggerCountArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddTraitTriggerCountArray() : base(typeof(MOD.Buff_AddTraitTriggerCount[]), ES3UserType_MOD_Buff_AddTraitTriggerCount.Instance)
		{
			Instance = this;
		}
	}
}
