/*
 * Saves and loads a ModuleSaveDataCheck as a single string stored under "_key". On read, every
 * other key is skipped.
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
	public class ES3UserType_ModuleSaveDataCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleSaveDataCheck() : base(typeof(ModuleSaveDataCheck))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ModuleSaveDataCheck) obj;

			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleSaveDataCheck) obj;
			// Each stored key is compared with "_key". Data without it leaves _key as it was
			// before the read.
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
			// Returns a new, non-null object even when the stored data has no properties.
			var instance = new ModuleSaveDataCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
