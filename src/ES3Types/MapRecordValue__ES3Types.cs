/*
 * Stores MapRecordValue through Easy Save 3 as a string key, a float value and an int count, each
 * under its own property name, and rebuilds a new instance by matching those names.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Key", "Value", "Count"})]
	public class ES3UserType_MapRecordValue : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapRecordValue() : base(typeof(global::MapRecordValue))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapRecordValue)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			// Value is written with the float serializer and Count with the int serializer; the
			// reads below use System.Single and System.Int32, so the stored kinds match on both
			// sides.
			writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapRecordValue)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Each call returns a new MapRecordValue, so Value and Count start from the
			// constructor's defaults when the data lacks them.
			var instance = new global::MapRecordValue();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapRecordValueArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MapRecordValueArray() : base(typeof(global::MapRecordValue[]), ES3UserType_MapRecordValue.Instance)
		{
			Instance = this;
		}
	}
}
