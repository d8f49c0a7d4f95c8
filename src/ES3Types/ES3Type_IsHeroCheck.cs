/*
 * Lets Easy Save 3 save and load global::IsHeroCheck, whose only persisted member is the string
 * _key. Reading assigns _key when that name is found and skips every other stored property, so an
 * entry without it leaves _key at its constructor value. The array class wraps the element
 * serializer for IsHeroCheck[].
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("_key")]
	public class ES3UserType_IsHeroCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_IsHeroCheck() : base(typeof(global::IsHeroCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::IsHeroCheck)obj;
			
			// _key is the sole property listed in the ES3Properties attribute above, and it is the
			// only one written.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::IsHeroCheck)obj;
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
			var instance = new global::IsHeroCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_IsHeroCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_IsHeroCheckArray() : base(typeof(global::IsHeroCheck[]), ES3UserType_IsHeroCheck.Instance)
		{
			Instance = this;
		}
	}
}
