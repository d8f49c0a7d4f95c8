/*
 * Reads and writes CrazyTraitTriggerRecord for Easy Save 3 as a MOD.ECrazyTraitTrigger value and
 * an int TriggerCount. Writing emits both by name. Reading assigns each recognised name and skips
 * the others, and the overload without a target creates a new record first. The array type reuses
 * the element converter through its static Instance.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Trigger","TriggerCount"})]
	public class ES3UserType_CrazyTraitTriggerRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CrazyTraitTriggerRecord() : base(typeof(global::CrazyTraitTriggerRecord)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CrazyTraitTriggerRecord)obj;
			
			// The enum is written with the shared ES3Type_enum; the read side names
			// MOD.ECrazyTraitTrigger so it is restored as that type.
			writer.WriteProperty("Trigger", instance.Trigger, ES3Type_enum.Instance);
			writer.WriteProperty("TriggerCount", instance.TriggerCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CrazyTraitTriggerRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Trigger":
						instance.Trigger = reader.Read<MOD.ECrazyTraitTrigger>(ES3Type_enum.Instance);
						break;
					case "TriggerCount":
						instance.TriggerCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Skipping keeps the reader positioned at the next property when the data
					// holds a name this converter does not handle.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CrazyTraitTriggerRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CrazyTraitTriggerRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_CrazyTraitTriggerRecordArray() : base(typeof(global::CrazyTraitTriggerRecord[]), ES3UserType_CrazyTraitTriggerRecord.Instance)
		{
			Instance = this;
		}
	}
}
