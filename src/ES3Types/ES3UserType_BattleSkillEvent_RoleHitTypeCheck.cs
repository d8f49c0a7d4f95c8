/*
 * Converts BattleSkillEvent.RoleHitTypeCheck to and from Easy Save 3 data as its single enum field
 * under the key "DamageTyp", and registers an array converter for it. That key string ties saved
 * data to the field, so WriteObject and ReadObject must use the same spelling. A stream that lacks
 * the key leaves DamageTyp at its default or prior value.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("DamageTyp")]
	public class ES3UserType_BattleSkillEvent_RoleHitTypeCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_RoleHitTypeCheck() : base(typeof(BattleSkillEvent.RoleHitTypeCheck))
		{ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.RoleHitTypeCheck)obj;
			
			writer.WriteProperty("DamageTyp", instance.DamageTyp, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.RoleHitTypeCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DamageTyp":
						instance.DamageTyp = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new BattleSkillEvent.RoleHitTypeCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_RoleHitTypeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element converter's Instance as it stands when this constructor runs, which
		/// is null if that converter has not been built.
		/// </summary>
		public ES3UserType_BattleSkillEvent_RoleHitTypeCheckArray() : base(typeof(BattleSkillEvent.RoleHitTypeCheck[]), ES3UserType_BattleSkillEvent_RoleHitTypeCheck.Instance)
		{
			Instance = this;
		}
	}
}
