/*
 * Saves and loads BattleSkillEvent.GetTargetWeaponOption through Easy Save, holding only its
 * TargetType enum as one named property.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TargetType"})]
	public class ES3UserType_BattleSkillEvent_GetTargetWeaponOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Every construction overwrites the static Instance, and the array type reads that
		// Instance when it is built, so construction order matters.
		public ES3UserType_BattleSkillEvent_GetTargetWeaponOption() : base(typeof(BattleSkillEvent.GetTargetWeaponOption)){ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.GetTargetWeaponOption)obj;
			
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.GetTargetWeaponOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					// Skipping unknown names keeps data that carries other property names
					// loadable.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a fresh object and fills it through the overload above; if TargetType is absent,
		// the value the new object was constructed with stays.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.GetTargetWeaponOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_BattleSkillEvent_GetTargetWeaponOptionArray : ES3ArrayType 
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_GetTargetWeaponOptionArray() : base(typeof(BattleSkillEvent.GetTargetWeaponOption[]), ES3UserType_BattleSkillEvent_GetTargetWeaponOption.Instance)
		{
			Instance = this;
		}
	}
}
