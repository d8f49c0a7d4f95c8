/*
 * Lets Easy Save 3 store and restore a set of buff option and check classes from the MOD
 * namespace. Each class gets one ES3ObjectType subclass and one ES3ArrayType subclass for arrays
 * of it. Each object type's constructor publishes itself through a static Instance field, and the
 * matching array type's constructor hands that field to its base as the element serializer, so the
 * object type must be constructed first. Writing emits every listed member as a named property
 * with an explicit serializer. Reading walks the stored property names, assigns the ones it
 * recognizes and skips the rest.
 */
namespace ES3Types
{
	/// <summary>
	/// Unity's Preserve attribute keeps managed code stripping from removing this class and its
	/// constructor. The ES3Properties attribute names the same four members, and in the same order,
	/// that WriteObject emits.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Ratio", "AddToAttacker", "AddToBeHitPlayer", "SourceKey"})]
	public class ES3UserType_MOD_Buff_SuckBloodByDamageOption : ES3ObjectType
	{
		// Holds the most recently constructed instance of this serializer and stays null until the
		// constructor runs. The array type below reads it in its own constructor.
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_SuckBloodByDamageOption() : base(typeof(MOD.Buff_SuckBloodByDamageOption))
		{ 
			Instance = this;
			// Sets the priority field inherited from the ES3 base type; every object type in this
			// namespace uses the same value, 1.
			priority = 1;
		}

		// Emits Ratio as a float, the two flags as bools and SourceKey as a string. Each goes
		// under the exact name ReadObject matches on, so renaming a string here without changing
		// it there makes that member unreadable on load.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// A wrong runtime type makes this cast throw InvalidCastException; a null obj passes
			// the cast and then fails with NullReferenceException on the first member access.
			var instance = (MOD.Buff_SuckBloodByDamageOption)obj;
			
			writer.WriteProperty("Ratio", instance.Ratio, ES3Type_float.Instance);
			writer.WriteProperty("AddToAttacker", instance.AddToAttacker, ES3Type_bool.Instance);
			writer.WriteProperty("AddToBeHitPlayer", instance.AddToBeHitPlayer, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		// Fills an existing object in place rather than creating one. Stored order does not matter
		// because each name is dispatched on its own. A member absent from the data keeps its
		// current value, and a name stored twice is assigned twice, so the later value wins.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_SuckBloodByDamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Example: stored properties Ratio = 0.25 and an unknown Extra set
					// instance.Ratio to 0.25f. Extra falls to the default branch and is skipped.
					// AddToAttacker, AddToBeHitPlayer and SourceKey are left untouched.
					case "Ratio":
						instance.Ratio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "AddToAttacker":
						instance.AddToAttacker = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AddToBeHitPlayer":
						instance.AddToBeHitPlayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Advances the reader past the value of an unrecognized property, so data
					// saved with extra or renamed members still loads instead of stalling on that
					// value.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a fresh object with the parameterless constructor and lets the overload above
		// fill it. Any member missing from the data keeps whatever that constructor assigns. The
		// type argument T is passed straight through.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_SuckBloodByDamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Serializes arrays of Buff_SuckBloodByDamageOption by delegating each element to the object
	/// serializer above.
	/// </summary>
	public class ES3UserType_MOD_Buff_SuckBloodByDamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's static Instance at this moment. If that object type has
		/// not been constructed yet, null is what gets passed to the base.
		/// </summary>
		public ES3UserType_MOD_Buff_SuckBloodByDamageOptionArray() : base(typeof(MOD.Buff_SuckBloodByDamageOption[]), ES3UserType_MOD_Buff_SuckBloodByDamageOption.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TargetType", "TargetAddData", "ModelReference", "RoleModelName", "SourceKey"})]
	public class ES3UserType_MOD_Buff_SwitchRoleModelOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_SwitchRoleModelOption() : base(typeof(MOD.Buff_SwitchRoleModelOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_SwitchRoleModelOption)obj;
			
			// TargetType goes through the shared enum serializer. TargetAddData and ModelReference
			// go through other user types' static Instance fields, which must be set before this
			// runs.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("ModelReference", instance.ModelReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("RoleModelName", instance.RoleModelName, ES3Type_string.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_SwitchRoleModelOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						// ES3Type_enum.Instance is shared by every enum, so the generic argument
						// is what tells the reader which concrete enum type to produce.
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
						break;
					case "ModelReference":
						// The type name PrefabResoureReference is used as declared; this line and
						// WriteObject must keep naming the same serializer for the value to
						// round-trip.
						instance.ModelReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "RoleModelName":
						instance.RoleModelName = reader.Read<System.String>(ES3Type_string.Instance);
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
			var instance = new MOD.Buff_SwitchRoleModelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_SwitchRoleModelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Pairs the array type with the Buff_SwitchRoleModelOption serializer; the same
		/// construction-order rule applies as for the other arrays here.
		/// </summary>
		public ES3UserType_MOD_Buff_SwitchRoleModelOptionArray() : base(typeof(MOD.Buff_SwitchRoleModelOption[]), ES3UserType_MOD_Buff_SwitchRoleModelOption.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"CharacterId"})]
	public class ES3UserType_MOD_Buff_TargetCharacterIdCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TargetCharacterIdCheck() : base(typeof(MOD.Buff_TargetCharacterIdCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TargetCharacterIdCheck)obj;
			
			// The only member is a single int, so the stored object holds one property named
			// CharacterId.
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TargetCharacterIdCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Example: stored CharacterId 7 sets instance.CharacterId to 7. Without that
					// property, the value from the parameterless constructor remains.
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TargetCharacterIdCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TargetCharacterIdCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TargetCharacterIdCheckArray() : base(typeof(MOD.Buff_TargetCharacterIdCheck[]), ES3UserType_MOD_Buff_TargetCharacterIdCheck.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"RoleType"})]
	public class ES3UserType_MOD_Buff_TargetRoleTypeheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TargetRoleTypeheck() : base(typeof(MOD.Buff_TargetRoleTypeheck))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TargetRoleTypeheck)obj;
			
			// RoleType is written through the shared enum serializer, the same one ReadObject
			// reads it back with.
			writer.WriteProperty("RoleType", instance.RoleType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TargetRoleTypeheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleType":
						// The global:: qualifier binds to the top-level ERoleType rather than any
						// same-named type inside ES3Types or MOD.
						instance.RoleType = reader.Read<global::ERoleType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TargetRoleTypeheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TargetRoleTypeheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TargetRoleTypeheckArray() : base(typeof(MOD.Buff_TargetRoleTypeheck[]), ES3UserType_MOD_Buff_TargetRoleTypeheck.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Id", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TarotCardOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TarotCardOption() : base(typeof(MOD.Buff_TarotCardOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TarotCardOption)obj;
			
			// Id and SourceKey are written in that order, but reading matches by name, so stored
			// order is not relied on.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TarotCardOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						// Example: stored Id 12 and SourceKey present set both members; data with
						// only Id leaves SourceKey at its prior value.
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
			var instance = new MOD.Buff_TarotCardOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TarotCardOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TarotCardOptionArray() : base(typeof(MOD.Buff_TarotCardOption[]), ES3UserType_MOD_Buff_TarotCardOption.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"PrioritySkill", "BackupSkill", "FailTargetOpt", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TheKingInYellowSkillOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TheKingInYellowSkillOption() : base(typeof(MOD.Buff_TheKingInYellowSkillOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TheKingInYellowSkillOption)obj;
			
			writer.WriteProperty("PrioritySkill", instance.PrioritySkill, ES3Type_int.Instance);
			writer.WriteProperty("BackupSkill", instance.BackupSkill, ES3Type_int.Instance);
			// A whole nested BaseBuffOption is written inside this object through the
			// BaseBuffOption user type. Reading restores it the same way, so both ends must use
			// the same serializer.
			writer.WriteProperty("FailTargetOpt", instance.FailTargetOpt, ES3UserType_MOD_BaseBuffOption.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TheKingInYellowSkillOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "PrioritySkill":
						// PrioritySkill and BackupSkill are independent ints, so either can be
						// restored when the other is missing from the data.
						instance.PrioritySkill = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BackupSkill":
						instance.BackupSkill = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "FailTargetOpt":
						// The nested option is rebuilt by its own serializer before being assigned
						// here, replacing any object the field held.
						instance.FailTargetOpt = reader.Read<MOD.BaseBuffOption>(ES3UserType_MOD_BaseBuffOption.Instance);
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
			var instance = new MOD.Buff_TheKingInYellowSkillOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TheKingInYellowSkillOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TheKingInYellowSkillOptionArray() : base(typeof(MOD.Buff_TheKingInYellowSkillOption[]), ES3UserType_MOD_Buff_TheKingInYellowSkillOption.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TriggerLayer", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TimeFluctuationBuff : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TimeFluctuationBuff() : base(typeof(MOD.Buff_TimeFluctuationBuff))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TimeFluctuationBuff)obj;
			
			// TriggerLayer is a plain int; no range is enforced here, so any stored int value is
			// assigned as is.
			writer.WriteProperty("TriggerLayer", instance.TriggerLayer, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TimeFluctuationBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TriggerLayer":
						// Example: stored TriggerLayer 3 sets the member to 3; a stored property
						// named "triggerLayer" would not match, because the switch is
						// case-sensitive, and would be skipped.
						instance.TriggerLayer = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			var instance = new MOD.Buff_TimeFluctuationBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TimeFluctuationBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TimeFluctuationBuffArray() : base(typeof(MOD.Buff_TimeFluctuationBuff[]), ES3UserType_MOD_Buff_TimeFluctuationBuff.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"CheckTrait", "TraitId", "CheckTraitType", "TraitType", "CheckState", "State"})]
	public class ES3UserType_MOD_Buff_TraitStateChangeCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TraitStateChangeCheck() : base(typeof(MOD.Buff_TraitStateChangeCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TraitStateChangeCheck)obj;
			
			// Each bool flag and its paired value are written unconditionally. TraitId, TraitType
			// and State are therefore stored even when their check flag is false.
			writer.WriteProperty("CheckTrait", instance.CheckTrait, ES3Type_bool.Instance);
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
			writer.WriteProperty("CheckTraitType", instance.CheckTraitType, ES3Type_bool.Instance);
			writer.WriteProperty("TraitType", instance.TraitType, ES3Type_enum.Instance);
			writer.WriteProperty("CheckState", instance.CheckState, ES3Type_bool.Instance);
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TraitStateChangeCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Flags and values are read independently, so a stored TraitId is restored
					// even if CheckTrait is false or absent.
					case "CheckTrait":
						instance.CheckTrait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CheckTraitType":
						instance.CheckTraitType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TraitType":
						// TraitType uses MOD.ETraitType while State uses the top-level
						// ETraitState. The two enums come from different namespaces and are not
						// interchangeable.
						instance.TraitType = reader.Read<MOD.ETraitType>(ES3Type_enum.Instance);
						break;
					case "CheckState":
						instance.CheckState = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "State":
						instance.State = reader.Read<global::ETraitState>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TraitStateChangeCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TraitStateChangeCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TraitStateChangeCheckArray() : base(typeof(MOD.Buff_TraitStateChangeCheck[]), ES3UserType_MOD_Buff_TraitStateChangeCheck.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TraitId", "State"})]
	public class ES3UserType_MOD_Buff_TraitStateCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TraitStateCheck() : base(typeof(MOD.Buff_TraitStateCheck))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TraitStateCheck)obj;
			
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
			// The two members mirror TraitId and State from the change-check type, but this
			// serializer has no flags to go with them.
			writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TraitStateCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "State":
						// Example: stored TraitId 4 and a State value set both members; a stored
						// CheckTrait from the other trait type would hit the default branch and be
						// skipped.
						instance.State = reader.Read<global::ETraitState>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_TraitStateCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TraitStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TraitStateCheckArray() : base(typeof(MOD.Buff_TraitStateCheck[]), ES3UserType_MOD_Buff_TraitStateCheck.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// The largest type here, with nineteen stored members: toggles, skill ids, a target limit, a
	/// nested option list and targeting data.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"IsAfferentTarget", "TriggerBattleSkillEffect", "BattleSkillId", "TriggerMonsterSkillEffect", "MonsterSkillId", "TriggerMagicEffect", "MagicSkillId", "TriggerHandAttackSkill", "AIActionSelectFirst", "IsTriggerActionEnd", "UseLastRecord", "UseLastActionTargets", "MagicNoCost", "IgnoreDiceCheck", "MaxTargetCount", "Opts", "TargetType", "TargetAddData", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerBattleActionEffect : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TriggerBattleActionEffect() : base(typeof(MOD.Buff_TriggerBattleActionEffect))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerBattleActionEffect)obj;
			
			// Each skill id is written whether or not its matching trigger flag is set, so turning
			// a flag off does not lose the id on the next save.
			writer.WriteProperty("IsAfferentTarget", instance.IsAfferentTarget, ES3Type_bool.Instance);
			writer.WriteProperty("TriggerBattleSkillEffect", instance.TriggerBattleSkillEffect, ES3Type_bool.Instance);
			writer.WriteProperty("BattleSkillId", instance.BattleSkillId, ES3Type_int.Instance);
			writer.WriteProperty("TriggerMonsterSkillEffect", instance.TriggerMonsterSkillEffect, ES3Type_bool.Instance);
			writer.WriteProperty("MonsterSkillId", instance.MonsterSkillId, ES3Type_int.Instance);
			writer.WriteProperty("TriggerMagicEffect", instance.TriggerMagicEffect, ES3Type_bool.Instance);
			writer.WriteProperty("MagicSkillId", instance.MagicSkillId, ES3Type_int.Instance);
			writer.WriteProperty("TriggerHandAttackSkill", instance.TriggerHandAttackSkill, ES3Type_bool.Instance);
			writer.WriteProperty("AIActionSelectFirst", instance.AIActionSelectFirst, ES3Type_bool.Instance);
			writer.WriteProperty("IsTriggerActionEnd", instance.IsTriggerActionEnd, ES3Type_bool.Instance);
			writer.WriteProperty("UseLastRecord", instance.UseLastRecord, ES3Type_bool.Instance);
			writer.WriteProperty("UseLastActionTargets", instance.UseLastActionTargets, ES3Type_bool.Instance);
			writer.WriteProperty("MagicNoCost", instance.MagicNoCost, ES3Type_bool.Instance);
			writer.WriteProperty("IgnoreDiceCheck", instance.IgnoreDiceCheck, ES3Type_bool.Instance);
			writer.WriteProperty("MaxTargetCount", instance.MaxTargetCount, ES3Type_int.Instance);
			// The list serializer is looked up from ES3TypeMgr by type each time this runs, rather
			// than taken from a static Instance field. Each element is a BaseBuffOption, which can
			// itself be another buff option.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerBattleActionEffect)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Each case assigns only its own member, so a stream holding any subset of the
					// nineteen names restores just that subset.
					case "IsAfferentTarget":
						instance.IsAfferentTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TriggerBattleSkillEffect":
						instance.TriggerBattleSkillEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BattleSkillId":
						instance.BattleSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TriggerMonsterSkillEffect":
						instance.TriggerMonsterSkillEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MonsterSkillId":
						instance.MonsterSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TriggerMagicEffect":
						instance.TriggerMagicEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MagicSkillId":
						instance.MagicSkillId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TriggerHandAttackSkill":
						instance.TriggerHandAttackSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AIActionSelectFirst":
						instance.AIActionSelectFirst = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsTriggerActionEnd":
						instance.IsTriggerActionEnd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseLastRecord":
						instance.UseLastRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseLastActionTargets":
						instance.UseLastActionTargets = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MagicNoCost":
						instance.MagicNoCost = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IgnoreDiceCheck":
						instance.IgnoreDiceCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxTargetCount":
						// Example: data holding MaxTargetCount 3 and no Opts sets MaxTargetCount
						// to 3. Opts keeps whatever the object already held.
						instance.MaxTargetCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Opts":
						// Unlike the other members, this read passes no serializer and leaves the
						// reader to resolve one from the generic list type.
						instance.Opts = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
						break;
					case "TargetType":
						instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
						break;
					case "TargetAddData":
						// TargetType and TargetAddData use the same serializers as in the
						// role-model option, so saved targeting data has one shape across both
						// types.
						instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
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
			var instance = new MOD.Buff_TriggerBattleActionEffect();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerBattleActionEffectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The array type depends on the element serializer above having been constructed first;
		/// otherwise it receives null.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerBattleActionEffectArray() : base(typeof(MOD.Buff_TriggerBattleActionEffect[]), ES3UserType_MOD_Buff_TriggerBattleActionEffect.Instance)
		{
			Instance = this;
		}
	}


	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TraitId", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TriggerCrazyTraitEffectOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_TriggerCrazyTraitEffectOption() : base(typeof(MOD.Buff_TriggerCrazyTraitEffectOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TriggerCrazyTraitEffectOption)obj;
			
			// TraitId and SourceKey are the only stored members; everything else on the object is
			// left to its constructor or prior state.
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TriggerCrazyTraitEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TraitId":
						// Example: stored TraitId 9 sets instance.TraitId to 9; a missing
						// SourceKey leaves that string unchanged.
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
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
			// Fresh objects come from the parameterless constructor, so that constructor must stay
			// accessible for loading to work.
			var instance = new MOD.Buff_TriggerCrazyTraitEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TriggerCrazyTraitEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Last pairing in the namespace: arrays of Buff_TriggerCrazyTraitEffectOption delegate
		/// each element to the serializer above.
		/// </summary>
		public ES3UserType_MOD_Buff_TriggerCrazyTraitEffectOptionArray() : base(typeof(MOD.Buff_TriggerCrazyTraitEffectOption[]), ES3UserType_MOD_Buff_TriggerCrazyTraitEffectOption.Instance)
		{
			Instance = this;
		}
	}
}
