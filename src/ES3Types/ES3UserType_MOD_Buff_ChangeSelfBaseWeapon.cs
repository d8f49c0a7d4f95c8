/*
 * Saves and loads MOD.Buff_ChangeSelfBaseWeapon for Easy Save 3 as two named properties, ItemId
 * and SourceKey, and adds a matching handler for arrays of it. Reads match properties by name, so
 * the order in the saved data does not matter.
 */
using UnityEngine;
using System;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ItemId", "SourceKey")]
	public class ES3UserType_MOD_Buff_ChangeSelfBaseWeapon : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ChangeSelfBaseWeapon() : base(typeof(MOD.Buff_ChangeSelfBaseWeapon))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ChangeSelfBaseWeapon)obj;
			
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ChangeSelfBaseWeapon)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// An unknown name, for example one left in an older save, is skipped so
						// the rest still loads; a missing name leaves that member at its
						// constructor default.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_ChangeSelfBaseWeapon();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ChangeSelfBaseWeaponArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element handler's static Instance, which stays null until that handler's
		/// constructor has run.
		/// </summary>
		public ES3UserType_MOD_Buff_ChangeSelfBaseWeaponArray() : base(typeof(MOD.Buff_ChangeSelfBaseWeapon[]), ES3UserType_MOD_Buff_ChangeSelfBaseWeapon.Instance)
		{
			Instance = this;
		}
	}
}
