/*
 * Easy Save 3 serializer for ClueCheck and its arrays. ClueKey, Type and _key are written. A load
 * constructs a new ClueCheck, then assigns each stored property whose name it recognises.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ClueKey", "Type", "_key"})]
	public class ES3UserType_ClueCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ClueCheck() : base(typeof(global::ClueCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ClueCheck)obj;
			
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
			// Type is the nested enum ClueCheck.EType. It is written through the shared enum
			// serializer and read with that type as the generic argument.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ClueCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<global::ClueCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						// _key is a public field here, unlike the private _baseKey in the
						// ChooseRole serializers, so it is assigned directly.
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
			var instance = new global::ClueCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ClueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read at construction, so ES3UserType_ClueCheck must
		/// be created first.
		/// </summary>
		public ES3UserType_ClueCheckArray() : base(typeof(global::ClueCheck[]), ES3UserType_ClueCheck.Instance)
		{
			Instance = this;
		}
	}
}
