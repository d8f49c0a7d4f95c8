/*
 * Lets Easy Save 3 persist TextModuleInProgress by writing and reading its single _key string. No
 * other member of that type is saved, and on load every other member keeps the value the object
 * already had.
 */
using UnityEngine;
using System;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"_key"})]
	public class ES3UserType_TextModuleInProgress : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextModuleInProgress() : base(typeof(global::TextModuleInProgress)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextModuleInProgress)obj;

			// Only _key is written, so this one string is the entire saved state of the object.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextModuleInProgress)obj;
			// Any stored name other than _key is skipped, so _key is the only value ever restored.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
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
			// Built with the parameterless constructor and then filled through the overload above.
			var instance = new global::TextModuleInProgress();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextModuleInProgressArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_TextModuleInProgressArray() : base(typeof(global::TextModuleInProgress[]), ES3UserType_TextModuleInProgress.Instance)
		{
			Instance = this;
		}
	}
}
