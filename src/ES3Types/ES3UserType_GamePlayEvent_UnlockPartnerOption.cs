/*
 * Saves and loads GamePlayEvent.UnlockPartnerOption objects for Easy Save 3 as a list of integer
 * Ids and a _baseKey string, and adds an array type over this serializer. The list serializer is
 * fetched from ES3TypeMgr when writing. When reading, the reader resolves it from the generic
 * argument. Names are matched in any order and unknown ones are skipped. The array type reads this
 * serializer's static Instance when it is constructed.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Ids", "_baseKey")]
	public class ES3UserType_GamePlayEvent_UnlockPartnerOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_UnlockPartnerOption() : base(typeof(GamePlayEvent.UnlockPartnerOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.UnlockPartnerOption)obj;
			
			// ES3TypeMgr.GetES3Type is called with typeof(List<int>) on every write. No serializer
			// for that list type is cached in this class.
			writer.WriteProperty("Ids", instance.Ids, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.UnlockPartnerOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Ids":
						// Assigning the result replaces the Ids field as a whole. An empty stored
						// list gives an empty list, not the constructor's default.
						instance.Ids = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any stored name other than Ids or _baseKey is consumed by Skip and ignored.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates the object with its parameterless constructor and fills it through the overload
		/// above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.UnlockPartnerOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_UnlockPartnerOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's Instance at construction time, so that serializer must be
		/// built first.
		/// </summary>
		public ES3UserType_GamePlayEvent_UnlockPartnerOptionArray() : base(typeof(GamePlayEvent.UnlockPartnerOption[]), ES3UserType_GamePlayEvent_UnlockPartnerOption.Instance)
		{
			Instance = this;
		}
	}
}
