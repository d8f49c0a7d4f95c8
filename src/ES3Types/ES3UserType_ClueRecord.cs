/*
 * Easy Save 3 serializer for ClueRecord and its arrays. ClueKey is the only stored value, kept as
 * a string.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ClueKey"})]
	public class ES3UserType_ClueRecord : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ClueRecord() : base(typeof(global::ClueRecord)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ClueRecord)obj;
			
			// Only ClueKey is persisted, and any other state of a loaded ClueRecord comes from its
			// constructor.
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ClueRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// ReadObject<T>(reader) always returns a new object, filled by the overload that takes
			// an existing instance.
			var instance = new global::ClueRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ClueRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ClueRecordArray() : base(typeof(global::ClueRecord[]), ES3UserType_ClueRecord.Instance)
		{
			Instance = this;
		}
	}
}
