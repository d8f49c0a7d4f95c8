/*
 * Saves and loads SaveHallOption objects through ES3, and adds an array type for arrays of them.
 * Only the _baseKey string is written and read back. Reading walks the stored names, assigns
 * _baseKey and skips every other name. Loading into a new object uses the parameterless
 * constructor and then the same fill routine.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_SaveHallOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_SaveHallOption() : base(typeof(GamePlayEvent.Hall.SaveHallOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.SaveHallOption)obj;
			
			// _baseKey is the only field this serializer stores for a SaveHallOption.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.SaveHallOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any name other than _baseKey is skipped, so only that one field can
						// change on load.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The constructor supplies the starting state, so data without _baseKey leaves the
			// constructor's value in place.
			var instance = new GamePlayEvent.Hall.SaveHallOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_SaveHallOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_SaveHallOptionArray() : base(typeof(GamePlayEvent.Hall.SaveHallOption[]), ES3UserType_GamePlayEvent_Hall_SaveHallOption.Instance)
		{
			Instance = this;
		}
	}
}
