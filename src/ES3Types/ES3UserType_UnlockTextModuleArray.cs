/*
 * Saves and loads UlockTextModule objects through ES3, and adds an array type for arrays of them.
 * Writing stores just the _baseKey string. Reading assigns it when its name appears and skips any
 * other name. Loading a new object uses the parameterless constructor followed by the same fill
 * routine.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_UlockTextModule : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_UlockTextModule() : base(typeof(GamePlayEvent.Hall.UlockTextModule))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.UlockTextModule)obj;
			
			// Only _baseKey is persisted for a UlockTextModule. Other fields keep whatever value
			// construction gives them.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.UlockTextModule)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unrecognised property names have their values skipped, so the load
						// continues past them.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hall.UlockTextModule();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_UlockTextModuleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must already exist, because its Instance is taken at the moment
		/// this array type is constructed.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_UlockTextModuleArray() : base(typeof(GamePlayEvent.Hall.UlockTextModule[]), ES3UserType_GamePlayEvent_Hall_UlockTextModule.Instance)
		{
			Instance = this;
		}
	}
}
