/*
 * Persists the Game.SkillData.EAttackType value AttackType of MOD.Buff_CurrentWeapon through Easy
 * Save 3 and restores it onto a freshly constructed object. Arrays get their own handler.
 */
using UnityEngine;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("AttackType")]
	public class ES3UserType_MOD_Buff_CurrentWeapon : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Sets Instance so that the array handler can pass it on.
		/// </summary>
		public ES3UserType_MOD_Buff_CurrentWeapon() : base(typeof(MOD.Buff_CurrentWeapon))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_CurrentWeapon)obj;
			
			writer.WriteProperty("AttackType", instance.AttackType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_CurrentWeapon)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "AttackType":
						// If the save has no AttackType, the field keeps its constructor value.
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
			// Loading needs a parameterless constructor on MOD.Buff_CurrentWeapon, since the
			// object exists before any property is read.
			var instance = new MOD.Buff_CurrentWeapon();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_CurrentWeaponArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_CurrentWeaponArray() : base(typeof(MOD.Buff_CurrentWeapon[]), ES3UserType_MOD_Buff_CurrentWeapon.Instance)
		{
			Instance = this;
		}
	}
}
