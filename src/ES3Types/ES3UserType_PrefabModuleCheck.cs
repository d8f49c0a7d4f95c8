/*
 * Saves and loads PrefabModuleCheck objects with Easy Save as the single string _key, and adds an
 * array handler for them. WriteObject writes only the key. ReadObject sets it by name and skips
 * other names, and its one-argument overload constructs the instance before filling it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"_key"})]
	public class ES3UserType_PrefabModuleCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PrefabModuleCheck() : base(typeof(PrefabModuleCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PrefabModuleCheck)obj;
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PrefabModuleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					// The key is read with the string handler, matching the handler used when it
					// was written.
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping consumes the value of an unknown name, so reading moves on cleanly
					// to the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // With no _key in the data, the object is returned with the key from its constructor.
            var instance = new PrefabModuleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PrefabModuleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_PrefabModuleCheckArray() : base(typeof(PrefabModuleCheck[]), ES3UserType_PrefabModuleCheck.Instance)
		{
			Instance = this;
		}
	}
}
