/*
 * Saves and loads GamePlayEvent.UnlockLibraryPartnerOption objects for Easy Save 3 as an integer
 * Id and a _baseKey string, with an array type over the same element serializer. WriteObject uses
 * a fixed order. ReadObject dispatches on each stored name, so the order in the data is free. The
 * array type reads the element's static Instance in its constructor, so the element serializer has
 * to be constructed first.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "_baseKey")]
	public class ES3UserType_GamePlayEvent_UnlockLibraryPartnerOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_UnlockLibraryPartnerOption() : base(typeof(GamePlayEvent.UnlockLibraryPartnerOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.UnlockLibraryPartnerOption)obj;
			
			// Id is written as a plain Int32. The string "Id" must equal the case label below, or
			// this value is skipped when the data is read.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.UnlockLibraryPartnerOption)obj;
			// Only names present in the data are assigned. Others keep the values the
			// parameterless constructor gave them.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip consumes the value of any name without a case, so unexpected properties
					// do not stop the load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Allocates a default object and delegates filling to the overload above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.UnlockLibraryPartnerOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_UnlockLibraryPartnerOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// If the element serializer's Instance is still null here, the array type is built with a
		/// null element type.
		/// </summary>
		public ES3UserType_GamePlayEvent_UnlockLibraryPartnerOptionArray() : base(typeof(GamePlayEvent.UnlockLibraryPartnerOption[]), ES3UserType_GamePlayEvent_UnlockLibraryPartnerOption.Instance)
		{
			Instance = this;
		}
	}
}
