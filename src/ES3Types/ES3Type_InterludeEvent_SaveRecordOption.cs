/*
 * Persists InterludeEvent.SaveRecordOption with Easy Save 3 by writing RecordKey and _baseKey as
 * string properties and reading them back by name into a fresh or supplied object. The
 * constructors fill the static Instance fields, and the array type reads the element type's
 * Instance during its own construction.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("RecordKey", "_baseKey")]
	public class ES3UserType_InterludeEvent_SaveRecordOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InterludeEvent_SaveRecordOption() : base(typeof(InterludeEvent.SaveRecordOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (InterludeEvent.SaveRecordOption)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (InterludeEvent.SaveRecordOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates the object through its parameterless constructor, so fields absent from the data
		/// keep whatever that constructor sets, then returns it once the property loop ends.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new InterludeEvent.SaveRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InterludeEvent_SaveRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InterludeEvent_SaveRecordOptionArray() : base(typeof(InterludeEvent.SaveRecordOption[]), ES3UserType_InterludeEvent_SaveRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
