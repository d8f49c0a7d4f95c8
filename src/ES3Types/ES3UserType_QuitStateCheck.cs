/*
 * Saves and loads QuitStateCheck objects with Easy Save as the single string _key, and adds an
 * array handler whose elements go through this handler. Writing stores only the key. Reading sets
 * it by name, and the one-argument overload first builds a new QuitStateCheck.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"_key"})]
	public class ES3UserType_QuitStateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_QuitStateCheck() : base(typeof(QuitStateCheck))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (QuitStateCheck)obj;
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		// This overload fills an instance it is given, which the one-argument overload below
		// relies on.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (QuitStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Every name other than _key is skipped, so nothing else is restored onto the
					// object.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new QuitStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_QuitStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// QuitStateCheck's handler Instance is captured here, so that handler must be created
		/// earlier.
		/// </summary>
		public ES3UserType_QuitStateCheckArray() : base(typeof(QuitStateCheck[]), ES3UserType_QuitStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
