/*
 * Saves and loads OpenAndCloseHallFunction objects through ES3, and adds an array type for arrays
 * of them. The only stored property is the _baseKey string. The read side looks for that one name
 * and skips everything else. A fresh object comes from the parameterless constructor and is then
 * filled by the same routine used to fill an existing object.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_OpenAndCloseHallFunction : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_OpenAndCloseHallFunction() : base(typeof(GamePlayEvent.Hall.OpenAndCloseHallFunction))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.OpenAndCloseHallFunction)obj;
			
			// The _baseKey string is the only state this serializer writes. Any other fields of
			// the object are not saved.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.OpenAndCloseHallFunction)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Every stored name other than _baseKey is skipped, so data holding extra
						// properties still loads.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hall.OpenAndCloseHallFunction();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_OpenAndCloseHallFunctionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at construction time. If that serializer has not
		/// been built yet, null is passed.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_OpenAndCloseHallFunctionArray() : base(typeof(GamePlayEvent.Hall.OpenAndCloseHallFunction[]), ES3UserType_GamePlayEvent_Hall_OpenAndCloseHallFunction.Instance)
		{
			Instance = this;
		}
	}
}
