/*
 * Lets Easy Save 3 store and load Check.Battle.BattleRoleLifeStateCheck and arrays of it. The
 * saved state is an integer CharacterId, a global ELifeState State, a nested Type enum and a _key
 * string. WriteObject emits the four in that order, and ReadObject copies each recognized key onto
 * the object. A save missing a key leaves that field at its constructed default.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CharacterId", "State", "Type", "_key")]
	public class ES3UserType_Check_Battle_BattleRoleLifeStateCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Check_Battle_BattleRoleLifeStateCheck() : base(typeof(Check.Battle.BattleRoleLifeStateCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.Battle.BattleRoleLifeStateCheck)obj;
			
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
			// State and Type share the generic enum serializer, and each Read call on load names
			// its own concrete enum type.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.Battle.BattleRoleLifeStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "State":
						instance.State = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<Check.Battle.BattleRoleLifeStateCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unrecognized keys are skipped so the remaining fields of the entry still
					// load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.Battle.BattleRoleLifeStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_Battle_BattleRoleLifeStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer has to exist before this constructor runs, or a null Instance is
		/// passed.
		/// </summary>
		public ES3UserType_Check_Battle_BattleRoleLifeStateCheckArray() : base(typeof(Check.Battle.BattleRoleLifeStateCheck[]), ES3UserType_Check_Battle_BattleRoleLifeStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
