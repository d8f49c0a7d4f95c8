/*
 * Lets ES3 save and load MOD.Buff_UnEquipWeaponBuff as an int Id and the SourceKey string.
 * WriteObject writes both, and reading creates a new buff and assigns the properties it
 * recognises. A matching array serializer wraps the element serializer.
 */
using System;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Id", "SourceKey"})]
	public class ES3UserType_MOD_Buff_UnEquipWeaponBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_UnEquipWeaponBuff() : base(typeof(MOD.Buff_UnEquipWeaponBuff))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_UnEquipWeaponBuff)obj;
			
			// Id is written with ES3Type_int and read back with the same serializer.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_UnEquipWeaponBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Only the names written above have cases; any other is skipped rather than
					// causing the load to fail.
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_UnEquipWeaponBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_UnEquipWeaponBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element Instance must be non-null here, so the element serializer is constructed
		/// first.
		/// </summary>
		public ES3UserType_MOD_Buff_UnEquipWeaponBuffArray() : base(typeof(MOD.Buff_UnEquipWeaponBuff[]), ES3UserType_MOD_Buff_UnEquipWeaponBuff.Instance)
		{
			Instance = this;
		}
	}
}
