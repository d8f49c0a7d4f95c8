/*
 * Easy Save 3 serializer for Check.NPC.N_ShopItemCheck and for arrays of it. WriteObject stores
 * ItemId through the MOD.NameToId user type and _key as a string. ReadObject<T>(reader) builds an
 * empty instance and passes it to ReadObject<T>(reader, obj), which assigns each property it
 * recognises by name and skips any other. The array type reuses the element serializer through its
 * static Instance.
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
	public class ES3UserType_Check_NPC_N_ShopItemCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		// Storing this object in the static Instance lets the array type and other serializers
		// reach it.
		public ES3UserType_Check_NPC_N_ShopItemCheck() : base(typeof(Check.NPC.N_ShopItemCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.NPC.N_ShopItemCheck)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3UserType_MOD_NameToId.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.NPC.N_ShopItemCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						// ItemId goes through ES3UserType_MOD_NameToId.Instance, so that
						// serializer must already be constructed when this runs.
						instance.ItemId = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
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
			var instance = new Check.NPC.N_ShopItemCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_Check_NPC_N_ShopItemCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Check_NPC_N_ShopItemCheckArray() : base(typeof(Check.NPC.N_ShopItemCheck[]), ES3UserType_Check_NPC_N_ShopItemCheck.Instance)
		{
			Instance = this;
		}
	}
}
