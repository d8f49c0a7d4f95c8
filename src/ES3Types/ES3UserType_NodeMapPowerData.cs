/*
 * An Easy Save 3 serializer for the global NodeMapPowerData type, storing Consume as an int and
 * IsRepeatConsume as a bool. ES3UserType_NodeSaveRecordData uses it for its MapPowerData field.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"Consume", "IsRepeatConsume"})]
	public class ES3UserType_NodeMapPowerData : ES3ObjectType
	{
		public static ES3Type Instance;

		// ES3UserType_NodeSaveRecordData reads this Instance when writing and reading
		// MapPowerData, so this constructor has to run first.
		public ES3UserType_NodeMapPowerData() : base(typeof(global::NodeMapPowerData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::NodeMapPowerData)obj;
			
			writer.WriteProperty("Consume", instance.Consume, ES3Type_int.Instance);
			writer.WriteProperty("IsRepeatConsume", instance.IsRepeatConsume, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::NodeMapPowerData)obj;
			// Example: data with "Consume" only sets that int, and IsRepeatConsume keeps its prior
			// value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Consume":
						instance.Consume = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRepeatConsume":
						instance.IsRepeatConsume = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Unknown keys are skipped so that the rest of the object still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::NodeMapPowerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_NodeMapPowerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is ES3UserType_NodeMapPowerData.Instance as it stands when this
		/// constructor runs.
		/// </summary>
		public ES3UserType_NodeMapPowerDataArray() : base(typeof(global::NodeMapPowerData[]), ES3UserType_NodeMapPowerData.Instance)
		{
			Instance = this;
		}
	}
}
