/*
 * An Easy Save 3 serializer for the global MythologicalItemCheck type, storing only its _key
 * string and reading it back by name onto a supplied or new instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"_key"})]
	public class ES3UserType_MythologicalItemCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		// Publishes this object as Instance, which the array type below reads in its own
		// constructor.
		public ES3UserType_MythologicalItemCheck() : base(typeof(global::MythologicalItemCheck)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MythologicalItemCheck)obj;
			
			// "_key" is the only stored property.
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MythologicalItemCheck)obj;
			// Every stored key other than "_key" is skipped. A missing "_key" leaves the field as
			// it was.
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
			// Builds the object with its parameterless constructor before filling it.
			var instance = new global::MythologicalItemCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MythologicalItemCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Element serializer is null unless ES3UserType_MythologicalItemCheck was constructed
		/// earlier.
		/// </summary>
		public ES3UserType_MythologicalItemCheckArray() : base(typeof(global::MythologicalItemCheck[]), ES3UserType_MythologicalItemCheck.Instance)
		{
			Instance = this;
		}
	}
}
