/*
 * Saves CurrentModuleKeyCheck for Easy Save 3 as the ModuleKey string, the Not flag and the _key
 * string. WriteObject always writes all three. ReadObject matches stored names to fields, skips
 * the rest, and leaves fields absent from the data untouched. The parameterless overload creates a
 * new check and fills it the same way. The array type takes its element converter from this type's
 * static Instance.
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
	[ES3PropertiesAttribute(new string[] {"ModuleKey","Not","_key"})]
	public class ES3UserType_CurrentModuleKeyCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_CurrentModuleKeyCheck() : base(typeof(global::CurrentModuleKeyCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::CurrentModuleKeyCheck)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// Not is stored through ES3Type_bool and read back below with the same converter.
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::CurrentModuleKeyCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Data holding only ModuleKey yields a check whose Not and _key keep the constructor's
		// values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::CurrentModuleKeyCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CurrentModuleKeyCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_CurrentModuleKeyCheckArray() : base(typeof(global::CurrentModuleKeyCheck[]), ES3UserType_CurrentModuleKeyCheck.Instance)
		{
			Instance = this;
		}
	}
}
