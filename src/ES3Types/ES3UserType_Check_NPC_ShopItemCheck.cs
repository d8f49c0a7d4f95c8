/*
 * Easy Save 3 serializer for Check.NPC.ShopItemCheck and its arrays, storing ItemId as an int and
 * _key as a string. On load a new instance is filled property by property from the stored data.
 */
using Check;
using Check.NPC;
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ItemId", "_key"})]
	public class ES3UserType_Check_NPC_ShopItemCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_ShopItemCheck() : base(typeof(Check.NPC.ShopItemCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.ShopItemCheck)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.ShopItemCheck)obj;
			// Properties arrive in the order they were stored, and the switch matches exact names.
			// If a key string changes on only one side, that value is skipped and keeps its
			// constructor default.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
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
			var instance = new Check.NPC.ShopItemCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_Check_NPC_ShopItemCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// base receives ES3UserType_Check_NPC_ShopItemCheck.Instance as it is at this moment, so
		/// the element serializer has to be constructed before this one.
		/// </summary>
		public ES3UserType_Check_NPC_ShopItemCheckArray() : base(typeof(Check.NPC.ShopItemCheck[]), ES3UserType_Check_NPC_ShopItemCheck.Instance)
		{
			Instance = this;
		}
	}
}
