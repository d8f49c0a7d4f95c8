/*
 * Persists MOD.TraitEvent.DeleteRecordOption through Easy Save 3 by storing its single string
 * property Key. An array type for arrays of it is included. Reading creates a new object, assigns
 * Key when the stream names it, and skips everything else.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key")]
	public class ES3UserType_MOD_TraitEvent_DeleteRecordOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_DeleteRecordOption() : base(typeof(MOD.TraitEvent.DeleteRecordOption))
		{
			Instance = this;
			priority = 1;
		}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.DeleteRecordOption)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.DeleteRecordOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// For example, a stream with Key and one extra property produces an object
					// with Key set, and the extra value is stepped over.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.DeleteRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_TraitEvent_DeleteRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This takes DeleteRecordOption's static Instance, so that serializer must already be
		/// constructed or the element type passed here is null.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_DeleteRecordOptionArray() : base(typeof(MOD.TraitEvent.DeleteRecordOption[]), ES3UserType_MOD_TraitEvent_DeleteRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
