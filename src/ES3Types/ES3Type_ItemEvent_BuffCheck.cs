/*
 * Provides Easy Save 3 with a serializer for ItemEvent.BuffCheck, storing the int Id and the bool
 * IsExit under those names and reading them back in whatever order the data lists them. Unknown
 * names are skipped, and a missing one leaves the constructor's value. The array class handles
 * BuffCheck[] by passing the element serializer's Instance to its base.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("Id", "IsExit")]
	public class ES3UserType_ItemEvent_BuffCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_BuffCheck() : base(typeof(ItemEvent.BuffCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.BuffCheck)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.BuffCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsExit":
						instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a new BuffCheck and fills it through the two-argument ReadObject, which shares
		/// its property loop with reads into an existing object.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemEvent.BuffCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ItemEvent_BuffCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_BuffCheckArray() : base(typeof(ItemEvent.BuffCheck[]), ES3UserType_ItemEvent_BuffCheck.Instance)
		{
			Instance = this;
		}
	}
}
