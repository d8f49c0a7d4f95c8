/*
 * Saves and loads MOD.Buff_WeaponIDCheck for ES3 as a single int property, ItemId. Loading creates
 * a new object and assigns ItemId when present, and an array serializer reuses the element
 * serializer.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ItemId"})]
	public class ES3UserType_MOD_Buff_WeaponIDCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_WeaponIDCheck() : base(typeof(MOD.Buff_WeaponIDCheck))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_WeaponIDCheck)obj;
			
			// ItemId is the only property written; this type stores no SourceKey.
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_WeaponIDCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object is created and filled by the switch above.
			var instance = new MOD.Buff_WeaponIDCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_WeaponIDCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed before this one so that its Instance is not
		/// null.
		/// </summary>
		public ES3UserType_MOD_Buff_WeaponIDCheckArray() : base(typeof(MOD.Buff_WeaponIDCheck[]), ES3UserType_MOD_Buff_WeaponIDCheck.Instance)
		{
			Instance = this;
		}
	}
}
