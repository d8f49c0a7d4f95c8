/*
 * Saves and loads PlayerPrefsValueCheck objects with Easy Save as the single string _key, and adds
 * an array handler for them. The write side stores only that key. The read side assigns it when
 * the name appears and skips anything else. A new instance is built with the parameterless
 * constructor before filling.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// The Preserve attribute keeps this handler from being removed by Unity's managed code
	/// stripping, because it is created without a direct code reference.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"_key"})]
	public class ES3UserType_PlayerPrefsValueCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PlayerPrefsValueCheck() : base(typeof(PlayerPrefsValueCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PlayerPrefsValueCheck)obj;
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PlayerPrefsValueCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any name other than _key is skipped, so only the key is ever restored.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // If the data holds no _key entry, the returned object keeps the key set by its
            // constructor.
            var instance = new PlayerPrefsValueCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PlayerPrefsValueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_PlayerPrefsValueCheckArray() : base(typeof(PlayerPrefsValueCheck[]), ES3UserType_PlayerPrefsValueCheck.Instance)
		{
			Instance = this;
		}
	}
}
