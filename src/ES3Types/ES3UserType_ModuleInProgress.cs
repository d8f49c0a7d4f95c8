/*
 * Saves and loads a ModuleInProgress as one string stored under "_key". An array serializer hands
 * each element to the object serializer through its static Instance field.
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
	public class ES3UserType_ModuleInProgress : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleInProgress() : base(typeof(ModuleInProgress))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ModuleInProgress) obj;

			// The key written here must match the "_key" case in ReadObject and the properties
			// attribute, or the value is skipped on load.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ModuleInProgress) obj;
			foreach(var propertyName in reader.Properties)
			{
				switch((string) propertyName)
				{
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping keeps the reader aligned when stored data carries keys this
						// serializer does not know.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ModuleInProgress();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ModuleInProgressArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ModuleInProgressArray() : base(typeof(ModuleInProgress[]), ES3UserType_ModuleInProgress.Instance)
		{
			Instance = this;
		}
	}
}
