/*
 * Saves ItemEvent.MainWeaponCheck through Easy Save 3 as the bool IsMasterHandWeapon and the
 * EAttackType enum AttackType, and restores both by key name. ReadObject<T>(reader) builds a new
 * MainWeaponCheck and passes it to the overload that fills an object. The library can also call
 * that filling overload on an existing object. The array type reads the object type's Instance
 * when it is built, so it gets null as its element type if it is constructed first.
 */
using System;
using UnityEngine;
using ES3Types;
using ItemEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsMasterHandWeapon", "AttackType")]
	public class ES3UserType_ItemEvent_MainWeaponCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemEvent_MainWeaponCheck() : base(typeof(ItemEvent.MainWeaponCheck))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemEvent.MainWeaponCheck)obj;
			
			writer.WriteProperty("IsMasterHandWeapon", instance.IsMasterHandWeapon, ES3Type_bool.Instance);
			writer.WriteProperty("AttackType", instance.AttackType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemEvent.MainWeaponCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsMasterHandWeapon":
						instance.IsMasterHandWeapon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AttackType":
						instance.AttackType = reader.Read<Game.SkillData.EAttackType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new object starts with constructor defaults, and any key missing from the save
			// leaves its field at that default.
			var instance = new ItemEvent.MainWeaponCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemEvent_MainWeaponCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemEvent_MainWeaponCheckArray() : base(typeof(ItemEvent.MainWeaponCheck[]), ES3UserType_ItemEvent_MainWeaponCheck.Instance)
		{
			Instance = this;
		}
	}
}
