/*
 * An Easy Save 3 serializer for the global MoveStateCheck type. It writes MoveType and Type
 * through the shared enum serializer and _key as a string, then reads them back by key onto a
 * supplied or new instance. The array type reuses this serializer for elements.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"MoveType", "Type", "_key"})]
	public class ES3UserType_MoveStateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MoveStateCheck() : base(typeof(global::MoveStateCheck)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MoveStateCheck)obj;
			
			// MoveType and Type share one enum serializer. On read, the generic argument
			// (ERoleMoveType or MoveStateCheck.EType) decides which enum each value becomes.
			writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MoveStateCheck)obj;
			// Keys are read in stored order, and each one assigns its field once.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "MoveType":
						instance.MoveType = reader.Read<global::ERoleMoveType>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<global::MoveStateCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skipping unknown keys keeps the loop in step with the reader when the data
					// holds extra properties.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new MoveStateCheck comes from the parameterless constructor, and any field not
			// found in the data keeps its constructor value.
			var instance = new global::MoveStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MoveStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Element serializer is ES3UserType_MoveStateCheck.Instance as it stands at this moment.
		/// </summary>
		public ES3UserType_MoveStateCheckArray() : base(typeof(global::MoveStateCheck[]), ES3UserType_MoveStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
