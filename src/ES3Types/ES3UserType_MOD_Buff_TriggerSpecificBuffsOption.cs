/*
 * Gives ES3 a serializer for MOD.Buff_TriggerSpecificBuffsOption with five named properties: a
 * list of int buff ids, a trigger enum, a target-type enum, a nested additional-data object and
 * the SourceKey string. Scalars and enums use the library's built-in serializers, the list's
 * serializer comes from ES3TypeMgr, and the nested object goes to
 * ES3UserType_MOD_BuffTargetAdditionalData. Reading creates a new object and fills it by name, so
 * saved data that lacks a property leaves that field unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"BuffIds", "BuffTrigger", "TargetType", "TargetAddData", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerSpecificBuffsOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_TriggerSpecificBuffsOption() : base(typeof(MOD.Buff_TriggerSpecificBuffsOption))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerSpecificBuffsOption)obj;
			
			// The write side looks up a List<int> serializer explicitly, while the read side calls
			// Read<List<int>> without one and lets the reader resolve it.
			writer.WriteProperty("BuffIds", instance.BuffIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			// BuffTrigger and TargetType are different enums but share ES3Type_enum; their
			// concrete types are supplied only when reading.
			writer.WriteProperty("BuffTrigger", instance.BuffTrigger, ES3Type_enum.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerSpecificBuffsOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffIds":
						instance.BuffIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "BuffTrigger":
						instance.BuffTrigger = reader.Read<EBuffTriggerType>(ES3Type_enum.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						// Relies on the static Instance of the additional-data serializer, which
						// must have been constructed before loading.
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unrecognised names are skipped, so extra properties in the data do not
						// stop the remaining ones from loading.
						reader.Skip();
						break;
				}
			}
		}

		// Both reading overloads end in the same switch, so a property added to WriteObject also
		// needs a case there to be restored.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TriggerSpecificBuffsOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerSpecificBuffsOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer's Instance, so it must be created after the element
		/// type.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerSpecificBuffsOptionArray() : base(typeof(MOD.Buff_TriggerSpecificBuffsOption[]), ES3UserType_MOD_Buff_TriggerSpecificBuffsOption.Instance)
		{
			Instance = this;
		}
	}
}
