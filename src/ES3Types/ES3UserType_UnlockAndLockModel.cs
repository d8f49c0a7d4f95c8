/*
 * Saves and loads UlockModule objects through ES3, and adds an array type for arrays of them. The
 * _baseKey string is the only property written and the only one read back. Unknown names are
 * skipped. A fresh object is created with its parameterless constructor and then filled, so
 * missing data leaves that constructor's value.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_UlockModule : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_UlockModule() : base(typeof(GamePlayEvent.Hall.UlockModule))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.UlockModule)obj;
			
			// Only _baseKey is persisted. Any other state on a UlockModule is not saved by this
			// serializer.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.UlockModule)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping unknown names lets data saved with extra properties still load
						// into this type.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hall.UlockModule();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_UlockModuleArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance at construction, so the element serializer has
		/// to be created before this array type.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_UlockModuleArray() : base(typeof(GamePlayEvent.Hall.UlockModule[]), ES3UserType_GamePlayEvent_Hall_UlockModule.Instance)
		{
			Instance = this;
		}
	}
}
