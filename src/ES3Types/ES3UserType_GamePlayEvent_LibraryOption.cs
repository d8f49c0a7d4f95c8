/*
 * Easy Save 3 serializer for GamePlayEvent.LibraryOption, with one stored property, _baseKey.
 * Writes emit that string. Reads match it by name and skip any other property, so extra data is
 * tolerated.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_LibraryOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_LibraryOption() : base(typeof(GamePlayEvent.LibraryOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.LibraryOption)obj;
			
			// The string "_baseKey" here must stay identical to the case label in ReadObject, or
			// saved keys will be skipped on load.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.LibraryOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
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
			var instance = new global::GamePlayEvent.LibraryOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_LibraryOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Builds the array serializer from LibraryOption's Instance, so that field must already be
		/// set.
		/// </summary>
		public ES3UserType_GamePlayEvent_LibraryOptionArray() : base(typeof(global::GamePlayEvent.LibraryOption[]), ES3UserType_GamePlayEvent_LibraryOption.Instance)
		{
			Instance = this;
		}
	}
}
