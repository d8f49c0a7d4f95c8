/*
 * Saves and loads MOD.TraitEvent.RecordCheck by storing its one string property, Key, under that
 * name. It also supplies an array type for arrays of these checks. Reading creates the object,
 * sets Key if present, and skips any other property.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key")]
	public class ES3UserType_MOD_TraitEvent_RecordCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_RecordCheck() : base(typeof(MOD.TraitEvent.RecordCheck))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.RecordCheck)obj;
			
			// Key is written as a plain string, and nothing here validates or transforms it.
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.RecordCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// For example, a stream containing Key and one unknown name yields an object
					// with Key set and the unknown value skipped.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.RecordCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_RecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read from RecordCheck's static Instance, which is null until
		/// that type is constructed.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_RecordCheckArray() : base(typeof(MOD.TraitEvent.RecordCheck[]), ES3UserType_MOD_TraitEvent_RecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
