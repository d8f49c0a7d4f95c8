/*
 * Saves and loads a ModuleHaveRoleCheck as a single string property stored under the key "_key".
 * It also provides an array serializer that takes the object serializer's static Instance as its
 * element type.
 */
using System;
using System.Linq;

using ES3Types;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_key")]
	public class ES3UserType_ModuleHaveRoleCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleHaveRoleCheck() : base(typeof(ModuleHaveRoleCheck))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ModuleHaveRoleCheck) obj;

			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleHaveRoleCheck) obj;
			// Keys are matched exactly. Anything other than "_key" is skipped, so data without
			// that key leaves _key at its prior or default value.
			foreach(var propertyName in reader.Properties)
			{
				switch((string) propertyName)
				{
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object is created here and then filled, so the result is a non-null object even
			// when the stored data holds no properties.
			var instance = new ModuleHaveRoleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ModuleHaveRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleHaveRoleCheckArray() : base(typeof(ModuleHaveRoleCheck[]), ES3UserType_ModuleHaveRoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
