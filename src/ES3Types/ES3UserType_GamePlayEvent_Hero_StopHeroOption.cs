/*
 * Lets Easy Save 3 store GamePlayEvent.Hero.StopHeroOption, whose only persisted value is the
 * _baseKey string. Every other name found in the data is skipped, and a new object is created
 * before its key is filled in.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hero_StopHeroOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hero_StopHeroOption() : base(typeof(GamePlayEvent.Hero.StopHeroOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Hero.StopHeroOption)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.Hero.StopHeroOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// If the data has no _baseKey entry, the loop assigns nothing and the key
					// stays as constructed.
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
			var instance = new global::GamePlayEvent.Hero.StopHeroOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_StopHeroOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from the static Instance when this constructor runs, so
		/// StopHeroOption's serializer must be built earlier.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hero_StopHeroOptionArray() : base(typeof(global::GamePlayEvent.Hero.StopHeroOption[]), ES3UserType_GamePlayEvent_Hero_StopHeroOption.Instance)
		{
			Instance = this;
		}
	}
}
