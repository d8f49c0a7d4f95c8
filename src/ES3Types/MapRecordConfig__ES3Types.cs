/*
 * Serializes MapRecordConfig for Easy Save 3 with a single RecordKey string, written under that
 * name and read back into a freshly constructed instance. The array type wraps this element
 * serializer and needs it constructed first.
 */
using UnityEngine;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"RecordKey"})]
	public class ES3UserType_MapRecordConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapRecordConfig() : base(typeof(global::MapRecordConfig))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapRecordConfig)obj;
			
			// Only RecordKey is written, so any other state on the object is not part of the saved
			// data.
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapRecordConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any stored name other than RecordKey is skipped, so data holding extra
						// properties still loads with just the key applied.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MapRecordConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapRecordConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MapRecordConfigArray() : base(typeof(global::MapRecordConfig[]), ES3UserType_MapRecordConfig.Instance)
		{
			Instance = this;
		}
	}
}
