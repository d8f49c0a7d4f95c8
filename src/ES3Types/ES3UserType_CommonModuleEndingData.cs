/*
 * Stores CommonModuleEndingData as two string properties, ModuleKey and EndingKey, for Easy Save
 * 3. Writing emits both by name. Reading assigns whichever of the two names appear and skips any
 * other. The factory overload creates a new instance before filling it. The companion array type
 * takes its element converter from the static Instance set by the element type's constructor.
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
	[ES3PropertiesAttribute(new string[] {"ModuleKey","EndingKey"})]
	public class ES3UserType_CommonModuleEndingData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CommonModuleEndingData() : base(typeof(global::CommonModuleEndingData)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CommonModuleEndingData)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("EndingKey", instance.EndingKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CommonModuleEndingData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EndingKey":
						instance.EndingKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping unknown names keeps the loop going; a missing key leaves its
						// field at the constructor default when read through the factory overload.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CommonModuleEndingData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CommonModuleEndingDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_CommonModuleEndingDataArray() : base(typeof(global::CommonModuleEndingData[]), ES3UserType_CommonModuleEndingData.Instance)
		{
			Instance = this;
		}
	}
}
