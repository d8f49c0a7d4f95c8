/*
 * Saves and loads MOD.Buff_DamageCheck objects through Easy Save 3, one field at a time under
 * fixed string keys. WriteObject writes all twenty-one fields in a fixed order, each with the
 * ES3Type that matches its C# type. The two ReadObject overloads walk whatever keys the stored
 * data holds and assign only the ones they recognise. The element serializer must be constructed
 * before the array serializer, because the array constructor captures the element type's static
 * Instance at that moment. A key must be spelled the same in the attribute, in WriteObject and in
 * the switch, or its saved value is silently skipped on load.
 */
namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class even though no shown
	/// code names it directly. The property list gives the same twenty-one keys that WriteObject
	/// writes.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "CheckDamageType", "DamageType", "DamageAttr", "SkillID", "CheckWeapon", "WeaponAttackType", "WeaponId", "CheckMonsterSkill", "IsMonsterSkill", "CheckAttacker", "CheckTarget", "IsHero", "CharacterId", "CheckAllySide", "IsEnemy", "CheckDamageValue", "DamageCompareType", "CompareWithMaxHp", "CompareRatio", "DamageCompareValue", "IgnoreDamageValue" })]
	public class ES3UserType_MOD_Buff_DamageCheck : ES3ObjectType
	{
		// Holds the most recently constructed serializer. It stays null until the constructor
		// runs, and the array type below reads it when it is built.
		public static ES3Type Instance = null;

		// Sets itself as Instance and sets the inherited priority to 1; constructing a second
		// serializer replaces Instance.
		public ES3UserType_MOD_Buff_DamageCheck() : base(typeof(global::MOD.Buff_DamageCheck)){Instance = this; priority=1;}


		// Writes every field unconditionally, including values whose Check flag is false, so a
		// round trip restores all settings whichever checks are enabled.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// A non-matching object makes this cast throw. A null obj passes the cast and fails on
			// the first field access.
			var instance = (global::MOD.Buff_DamageCheck)obj;
			
			writer.WriteProperty("CheckDamageType", instance.CheckDamageType, ES3Type_bool.Instance);
			// All enums share the single ES3Type_enum serializer; the concrete enum type is
			// supplied only on read, through the generic argument.
			writer.WriteProperty("DamageType", instance.DamageType, ES3Type_enum.Instance);
			writer.WriteProperty("DamageAttr", instance.DamageAttr, ES3Type_enum.Instance);
			writer.WriteProperty("SkillID", instance.SkillID, ES3Type_int.Instance);
			writer.WriteProperty("CheckWeapon", instance.CheckWeapon, ES3Type_bool.Instance);
			writer.WriteProperty("WeaponAttackType", instance.WeaponAttackType, ES3Type_enum.Instance);
			writer.WriteProperty("WeaponId", instance.WeaponId, ES3Type_int.Instance);
			writer.WriteProperty("CheckMonsterSkill", instance.CheckMonsterSkill, ES3Type_bool.Instance);
			writer.WriteProperty("IsMonsterSkill", instance.IsMonsterSkill, ES3Type_bool.Instance);
			writer.WriteProperty("CheckAttacker", instance.CheckAttacker, ES3Type_bool.Instance);
			writer.WriteProperty("CheckTarget", instance.CheckTarget, ES3Type_bool.Instance);
			writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
			writer.WriteProperty("CheckAllySide", instance.CheckAllySide, ES3Type_bool.Instance);
			writer.WriteProperty("IsEnemy", instance.IsEnemy, ES3Type_bool.Instance);
			writer.WriteProperty("CheckDamageValue", instance.CheckDamageValue, ES3Type_bool.Instance);
			writer.WriteProperty("DamageCompareType", instance.DamageCompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareWithMaxHp", instance.CompareWithMaxHp, ES3Type_bool.Instance);
			writer.WriteProperty("CompareRatio", instance.CompareRatio, ES3Type_float.Instance);
			writer.WriteProperty("DamageCompareValue", instance.DamageCompareValue, ES3Type_int.Instance);
			writer.WriteProperty("IgnoreDamageValue", instance.IgnoreDamageValue, ES3Type_bool.Instance);
		}

		// Fills an existing object in place, and only keys present in the data are assigned. For
		// example, data holding CheckWeapon and an unknown key OldFlag sets CheckWeapon, skips
		// OldFlag and leaves the other twenty fields as they were.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD.Buff_DamageCheck)obj;
			// Keys are taken in the order they appear in the stored data, so the order of the
			// cases below does not matter.
			foreach(string propertyName in reader.Properties)
			{
				// The string switch is ordinal and case-sensitive, so a stored key that differs
				// only in case falls through to Skip.
				switch(propertyName)
				{
					
					case "CheckDamageType":
						instance.CheckDamageType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageType":
						instance.DamageType = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
						break;
					case "DamageAttr":
						instance.DamageAttr = reader.Read<EDamageAttr>(ES3Type_enum.Instance);
						break;
					case "SkillID":
						instance.SkillID = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckWeapon":
						instance.CheckWeapon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "WeaponAttackType":
						instance.WeaponAttackType = reader.Read<Game.SkillData.EAttackType>(ES3Type_enum.Instance);
						break;
					case "WeaponId":
						instance.WeaponId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckMonsterSkill":
						instance.CheckMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsMonsterSkill":
						instance.IsMonsterSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckAttacker":
						instance.CheckAttacker = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckTarget":
						instance.CheckTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsHero":
						instance.IsHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckAllySide":
						instance.CheckAllySide = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsEnemy":
						instance.IsEnemy = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckDamageValue":
						instance.CheckDamageValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageCompareType":
						instance.DamageCompareType = reader.Read<global::MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareWithMaxHp":
						instance.CompareWithMaxHp = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CompareRatio":
						instance.CompareRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "DamageCompareValue":
						instance.DamageCompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IgnoreDamageValue":
						instance.IgnoreDamageValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Skip consumes the unknown key's value so the next key is read from the right
					// place. A renamed field ends up here and loses its saved value.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a fresh object with the parameterless constructor and then reuses the in-place
		// overload, so fields missing from the data keep the constructor's defaults.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MOD.Buff_DamageCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_DamageCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes ES3UserType_MOD_Buff_DamageCheck.Instance as it stands right now; if the element
		/// serializer has not been constructed yet, null is passed.
		/// </summary>
		public ES3UserType_MOD_Buff_DamageCheckArray() : base(typeof(global::MOD.Buff_DamageCheck[]), ES3UserType_MOD_Buff_DamageCheck.Instance)
		{
			Instance = this;
		}
	}
}
