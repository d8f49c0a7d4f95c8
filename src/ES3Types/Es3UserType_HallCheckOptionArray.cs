/*
 * Saves and loads HallCheckOption objects through ES3, and adds an array type for arrays of them.
 * Only the _baseKey string is written and read. Any other stored name is skipped. A new object is
 * built by the parameterless constructor and then filled, so a missing _baseKey leaves the
 * constructor's value.
 */
using System;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_HallCheckOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_HallCheckOption() : base(typeof(GamePlayEvent.Hall.HallCheckOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.HallCheckOption)obj;
			
			// _baseKey is the single field this serializer stores for a HallCheckOption.
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.HallCheckOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skipping unknown names keeps loading working when the data carries
						// properties this reader does not handle.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Hall.HallCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_HallCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance as it stands at construction, so the element
		/// serializer must be created first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_HallCheckOptionArray() : base(typeof(GamePlayEvent.Hall.HallCheckOption[]), ES3UserType_GamePlayEvent_Hall_HallCheckOption.Instance)
		{
			Instance = this;
		}
	}
}
