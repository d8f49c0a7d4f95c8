/*
 * Lets the ES3 save system write and read MOD.CareerBaseOption and arrays of it, using the single
 * string property SourceKey. Each ReadObject pass switches on stored property names, so a save
 * that lacks SourceKey leaves the field at the object's own value. The array type wraps the
 * element type's static Instance.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "SourceKey" })]
	public class ES3UserType_MOD_CareerBaseOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CareerBaseOption() : base(typeof(MOD.CareerBaseOption)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CareerBaseOption)obj;
			
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CareerBaseOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any stored name other than SourceKey is skipped so the reader stays
						// positioned on the next property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The ReadObject that builds an object needs a parameterless constructor on
			// MOD.CareerBaseOption, and its field defaults survive for any property the save
			// lacks.
			var instance = new MOD.CareerBaseOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CareerBaseOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CareerBaseOptionArray() : base(typeof(MOD.CareerBaseOption[]), ES3UserType_MOD_CareerBaseOption.Instance)
		{
			Instance = this;
		}
	}
}
