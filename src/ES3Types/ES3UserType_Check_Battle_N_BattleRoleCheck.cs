/*
 * Lets Easy Save 3 store and load Check.Battle.N_BattleRoleCheck and arrays of it. Charators, a
 * MOD.NameToIdList, is handed to that type's own serializer through its static Instance. Type and
 * _key use the built-in enum and string serializers. Reading assigns each recognized key onto the
 * object and skips any other.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Charators", "Type", "_key")]
	public class ES3UserType_Check_Battle_N_BattleRoleCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Check_Battle_N_BattleRoleCheck() : base(typeof(Check.Battle.N_BattleRoleCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.Battle.N_BattleRoleCheck)obj;
			
			// Uses ES3UserType_MOD_NameToIdList.Instance as it stands when this runs, so that
			// serializer must already be constructed.
			writer.WriteProperty("Charators", instance.Charators, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.Battle.N_BattleRoleCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Charators":
						instance.Charators = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<Check.Battle.N_BattleRoleCheck.EType>(ES3Type_enum.Instance);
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
			// Builds a default object and lets the overload above overwrite the saved fields.
			var instance = new Check.Battle.N_BattleRoleCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_Battle_N_BattleRoleCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs the element serializer's Instance to be set first.
		/// </summary>
		public ES3UserType_Check_Battle_N_BattleRoleCheckArray() : base(typeof(Check.Battle.N_BattleRoleCheck[]), ES3UserType_Check_Battle_N_BattleRoleCheck.Instance)
		{
			Instance = this;
		}
	}
}
