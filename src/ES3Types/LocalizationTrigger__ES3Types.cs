/*
 * Stores LocalizationTrigger for Easy Save 3 as a default localization key plus a list of room
 * triggers, and restores both by property name. The key goes through its own user-type serializer.
 * The list's serializer is looked up from the type manager when writing and inferred from the
 * generic type when reading.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"DefaultLoc", "LocTriggers"})]
	public class ES3UserType_LocalizationTrigger : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_LocalizationTrigger() : base(typeof(global::LocalizationTrigger))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::LocalizationTrigger)obj;
			
			writer.WriteProperty("DefaultLoc", instance.DefaultLoc, ES3UserType_LocalizationKeyData.Instance);
			// The list serializer is resolved inside each write rather than cached, so it follows
			// whatever the type manager has registered for List<RoomLocalizationTriggerData>.
			writer.WriteProperty("LocTriggers", instance.LocTriggers, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RoomLocalizationTriggerData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::LocalizationTrigger)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DefaultLoc":
						instance.DefaultLoc = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "LocTriggers":
						// No explicit serializer is passed here, so the reader picks one from the
						// generic argument.
						instance.LocTriggers = reader.Read<System.Collections.Generic.List<global::RoomLocalizationTriggerData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::LocalizationTrigger();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_LocalizationTriggerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_LocalizationTriggerArray() : base(typeof(global::LocalizationTrigger[]), ES3UserType_LocalizationTrigger.Instance)
		{
			Instance = this;
		}
	}
}
