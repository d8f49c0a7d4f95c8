/*
 * Serializes MOD.Buff_BaseWeaponIDCheck for Easy Save as a single int property named ItemId.
 * Loading creates a new object, sets ItemId when that name appears in the stream and skips every
 * other name; if ItemId is absent, the field keeps its constructor default.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "ItemId" })]
	public class ES3UserType_MOD_Buff_BaseWeaponIDCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BaseWeaponIDCheck() : base(typeof(MOD.Buff_BaseWeaponIDCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_BaseWeaponIDCheck)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_BaseWeaponIDCheck)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// The int is read with ES3Type_int, the same serializer WriteObject uses.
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
			var instance = new MOD.Buff_BaseWeaponIDCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
