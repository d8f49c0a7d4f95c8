/*
 * Saves and loads GamePlayEvent.BaseOption objects for Easy Save 3 using a single key, _baseKey.
 * Reading fills a given object or, through the one-argument ReadObject, a new BaseOption. Any
 * other key in the data is skipped.
 */
using System;
using UnityEngine;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"_baseKey"})]
	public class ES3UserType_GamePlayEvent_BaseOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_BaseOption() : base(typeof(GamePlayEvent.BaseOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.BaseOption)obj;
			// This is the only value written, so a loaded BaseOption gets nothing from the save
			// beyond _baseKey.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.BaseOption)obj;
			foreach(string key in reader.Properties)
			{
				switch(key)
				{
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.BaseOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>Handles saving and loading of arrays.</summary>
	public class ES3UserType_GamePlayEvent_BaseOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array serializer uses this type's Instance as its element type, so this type's
		/// constructor has to run first.
		/// </summary>
		public ES3UserType_GamePlayEvent_BaseOptionArray() : base(typeof(GamePlayEvent.BaseOption[]), ES3UserType_GamePlayEvent_BaseOption.Instance)
		{
			Instance = this;
		}
	}
}
