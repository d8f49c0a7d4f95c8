/*
 * Easy Save 3 type handlers that turn several battle-skill option classes into named property
 * records and back again. Each object handler stores itself in a static Instance when it is
 * constructed and sets priority to 1. WriteObject emits every listed field under a fixed key with
 * a chosen ES3 type. The two-argument ReadObject walks whatever keys it finds, assigns the
 * matching fields and skips the rest, while the one-argument ReadObject builds a fresh object and
 * hands it to that loop. Each array handler takes its element handler's Instance when constructed,
 * so the element handler has to be constructed first.
 */
#pragma warning disable 414, 649
using ES3Types;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// PreserveAttribute stops Unity's managed code stripping from removing this class, which
	/// nothing in this file constructs directly. The ES3PropertiesAttribute name list, the
	/// WriteProperty keys and the case labels below must stay identical, because the key string is
	/// what the saved data carries.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ChangeType", "DiceType", "TargetType", "UseTargetCount", "UseDiceCheckedCount", "UseCustomRoundDice", "CustomRoundDiceTable", "UseCurrentClueCount", "ClueCountBase", "DiceCount", "AddType", "Attribute", "Skill", "ExtraAttr"})]
	public class ES3UserType_BattleSkillEvent_DiceChangeData : ES3ObjectType
	{
		// Set by the constructor rather than here. It stays null until this handler is
		// constructed, and the array handler below reads it at its own construction time.
		public static ES3Type Instance = null;

		// Binds this handler to the nested DiceChangeData class. Publishing itself through
		// Instance lets the array handler and other handlers reference it directly.
		public ES3UserType_BattleSkillEvent_DiceChangeData() : base(typeof(BattleSkillEvent.RewardAndPunishDiceOption.DiceChangeData)){ Instance = this; priority = 1;}


		// Writes fourteen properties in a fixed order. The cast throws InvalidCastException if obj
		// is any other type.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.RewardAndPunishDiceOption.DiceChangeData)obj;
			
			// All eight enum fields go through the single shared ES3Type_enum handler. It receives
			// the boxed enum value, so one handler serves every enum type here.
			writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
			writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("UseTargetCount", instance.UseTargetCount, ES3Type_bool.Instance);
			writer.WriteProperty("UseDiceCheckedCount", instance.UseDiceCheckedCount, ES3Type_bool.Instance);
			writer.WriteProperty("UseCustomRoundDice", instance.UseCustomRoundDice, ES3Type_bool.Instance);
			// Dictionary<int,int> has no static handler field to use. Its handler is looked up
			// through ES3TypeMgr by the closed generic type, and that lookup runs on every write.
			writer.WriteProperty("CustomRoundDiceTable", instance.CustomRoundDiceTable, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.Int32, System.Int32>)));
			writer.WriteProperty("UseCurrentClueCount", instance.UseCurrentClueCount, ES3Type_bool.Instance);
			writer.WriteProperty("ClueCountBase", instance.ClueCountBase, ES3Type_int.Instance);
			writer.WriteProperty("DiceCount", instance.DiceCount, ES3Type_int.Instance);
			writer.WriteProperty("AddType", instance.AddType, ES3Type_enum.Instance);
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
		}

		// Fills an existing object from whatever keys the stream holds, in stream order rather
		// than the order WriteObject used. A field whose key is absent keeps its current value.
		// For example, a record holding only "DiceCount" and "AddType" sets those two fields and
		// leaves the other twelve untouched.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.RewardAndPunishDiceOption.DiceChangeData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ChangeType":
						// The generic argument gives the enum type the stored value is converted
						// to. ES3Type_enum itself is shared by every enum case.
						instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
						break;
					case "DiceType":
						instance.DiceType = reader.Read<BattleSkillEvent.RewardAndPunishDiceOption.EDiceType>(ES3Type_enum.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					case "UseTargetCount":
						instance.UseTargetCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseDiceCheckedCount":
						instance.UseDiceCheckedCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseCustomRoundDice":
						instance.UseCustomRoundDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CustomRoundDiceTable":
						// No handler is passed, so the reader resolves one from the
						// Dictionary<int,int> type argument. The write side used the same closed
						// type through ES3TypeMgr.
						instance.CustomRoundDiceTable = reader.Read<System.Collections.Generic.Dictionary<System.Int32, System.Int32>>();
						break;
					case "UseCurrentClueCount":
						instance.UseCurrentClueCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ClueCountBase":
						instance.ClueCountBase = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DiceCount":
						instance.DiceCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AddType":
						instance.AddType = reader.Read<BattleSkillEvent.RewardAndPunishDiceOption.EDiceAddType>(ES3Type_enum.Instance);
						break;
					case "Attribute":
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					// A key that matches none of the cases has its value discarded by Skip. The
					// loop can then move on to the next key instead of failing.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Used when there is no existing object to fill. It constructs DiceChangeData with its
		// parameterless constructor and then delegates to the two-argument overload. Any field
		// missing from the data keeps that constructor's value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.RewardAndPunishDiceOption.DiceChangeData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Handler for DiceChangeData[]. Reading and writing of each element is delegated to the object
	/// handler above.
	/// </summary>
	public class ES3UserType_BattleSkillEvent_DiceChangeDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_BattleSkillEvent_DiceChangeData.Instance is read once, here. If that handler
		/// has not been constructed yet, null is passed to the base as the element handler.
		/// </summary>
		public ES3UserType_BattleSkillEvent_DiceChangeDataArray() : base(typeof(BattleSkillEvent.RewardAndPunishDiceOption.DiceChangeData[]), ES3UserType_BattleSkillEvent_DiceChangeData.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for DiceCheckOption. Five of its nine fields are lists of BattleSkillBaseOption, one
	/// for each key from SuccessOptions through GreatFailOptions.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"DiceType", "DiceCheckType", "ResultCheckType", "DiceConfig", "SuccessOptions", "DiffSuccessOptions", "GreatSuccessOptions", "FailOptions", "GreatFailOptions"})]
	public class ES3UserType_BattleSkillEvent_DiceCheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Same self-registration as the other object handlers. DiceCheckOption is a direct nested
		// class of BattleSkillEvent, not of an option class.
		public ES3UserType_BattleSkillEvent_DiceCheckOption() : base(typeof(BattleSkillEvent.DiceCheckOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.DiceCheckOption)obj;
			
			writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
			writer.WriteProperty("DiceCheckType", instance.DiceCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("ResultCheckType", instance.ResultCheckType, ES3Type_enum.Instance);
			// DiceConfig is written through the MOD_DiceCheckConfigData handler's static Instance,
			// so that handler must already be constructed when this runs.
			writer.WriteProperty("DiceConfig", instance.DiceConfig, ES3UserType_MOD_DiceCheckConfigData.Instance);
			// The five option lists share one element type. Each WriteProperty call still repeats
			// the ES3TypeMgr lookup for List<BattleSkillBaseOption>.
			writer.WriteProperty("SuccessOptions", instance.SuccessOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
			writer.WriteProperty("DiffSuccessOptions", instance.DiffSuccessOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
			writer.WriteProperty("GreatSuccessOptions", instance.GreatSuccessOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
			writer.WriteProperty("FailOptions", instance.FailOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
			writer.WriteProperty("GreatFailOptions", instance.GreatFailOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>)));
		}

		// The three enum fields use three different MOD enum types but the one shared enum
		// handler. DiceConfig uses its nested handler, and the lists are resolved from their
		// generic type.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.DiceCheckOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DiceType":
						instance.DiceType = reader.Read<MOD.EDiceType>(ES3Type_enum.Instance);
						break;
					case "DiceCheckType":
						instance.DiceCheckType = reader.Read<MOD.EDiceCheckType>(ES3Type_enum.Instance);
						break;
					case "ResultCheckType":
						instance.ResultCheckType = reader.Read<MOD.EDiceResultCheckType>(ES3Type_enum.Instance);
						break;
					case "DiceConfig":
						instance.DiceConfig = reader.Read<MOD.DiceCheckConfigData>(ES3UserType_MOD_DiceCheckConfigData.Instance);
						break;
					case "SuccessOptions":
						// Replaces the list reference with the one read from the stream. An
						// existing list on the object is not merged into.
						instance.SuccessOptions = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "DiffSuccessOptions":
						instance.DiffSuccessOptions = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "GreatSuccessOptions":
						instance.GreatSuccessOptions = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "FailOptions":
						instance.FailOptions = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					case "GreatFailOptions":
						instance.GreatFailOptions = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a new DiceCheckOption. List fields absent from the data keep whatever the
		// parameterless constructor gave them.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.DiceCheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array handler for DiceCheckOption[]. It has the same construction-order dependency on
	/// DiceCheckOption's Instance.
	/// </summary>
	public class ES3UserType_BattleSkillEvent_DiceCheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_DiceCheckOptionArray() : base(typeof(BattleSkillEvent.DiceCheckOption[]), ES3UserType_BattleSkillEvent_DiceCheckOption.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for DirectDamageOption. ExecutionerHookEffectOption below uses this handler's
	/// Instance for its DamageOpt field.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Damage", "TargetType", "IsMaxDamage", "IsDirectDamage", "IsCritical", "DamageRatio", "IsBuffLayer", "BuffId", "HitToSevereWound", "DamageCount", "UseBuffLayerCount", "DamageCountBuffId", "UseActiveCrazyTraitCount", "IsAOEAttack", "IsAwait"})]
	public class ES3UserType_BattleSkillEvent_DirectDamageOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_DirectDamageOption() : base(typeof(BattleSkillEvent.DirectDamageOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.DirectDamageOption)obj;
			
			// Damage is a MOD.DamageData object written through its own user-type handler. Its
			// nested key layout is governed by that handler, not here.
			writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("IsMaxDamage", instance.IsMaxDamage, ES3Type_bool.Instance);
			writer.WriteProperty("IsDirectDamage", instance.IsDirectDamage, ES3Type_bool.Instance);
			writer.WriteProperty("IsCritical", instance.IsCritical, ES3Type_bool.Instance);
			// DamageRatio is the only float field in this file and uses ES3Type_float. Changing
			// its C# type would mean changing both this line and the matching read case.
			writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
			writer.WriteProperty("IsBuffLayer", instance.IsBuffLayer, ES3Type_bool.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("HitToSevereWound", instance.HitToSevereWound, ES3Type_bool.Instance);
			writer.WriteProperty("DamageCount", instance.DamageCount, ES3Type_int.Instance);
			writer.WriteProperty("UseBuffLayerCount", instance.UseBuffLayerCount, ES3Type_bool.Instance);
			writer.WriteProperty("DamageCountBuffId", instance.DamageCountBuffId, ES3Type_int.Instance);
			writer.WriteProperty("UseActiveCrazyTraitCount", instance.UseActiveCrazyTraitCount, ES3Type_bool.Instance);
			writer.WriteProperty("IsAOEAttack", instance.IsAOEAttack, ES3Type_bool.Instance);
			writer.WriteProperty("IsAwait", instance.IsAwait, ES3Type_bool.Instance);
		}

		// Each case mirrors one WriteProperty line above and uses the same handler. A case added
		// without a matching write, or a write without a case, leaves that field never restored or
		// never saved.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.DirectDamageOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Damage":
						instance.Damage = reader.Read<MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
						break;
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					case "IsMaxDamage":
						instance.IsMaxDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsDirectDamage":
						instance.IsDirectDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsCritical":
						instance.IsCritical = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageRatio":
						instance.DamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsBuffLayer":
						instance.IsBuffLayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "HitToSevereWound":
						instance.HitToSevereWound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageCount":
						instance.DamageCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UseBuffLayerCount":
						instance.UseBuffLayerCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageCountBuffId":
						instance.DamageCountBuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UseActiveCrazyTraitCount":
						instance.UseActiveCrazyTraitCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsAOEAttack":
						instance.IsAOEAttack = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsAwait":
						instance.IsAwait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a DirectDamageOption, fills it from the stream and returns it to the caller.
		// Keys absent from the data leave constructor values in place.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.DirectDamageOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array handler for DirectDamageOption[]. It takes the element handler's Instance at
	/// construction time.
	/// </summary>
	public class ES3UserType_BattleSkillEvent_DirectDamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_DirectDamageOptionArray() : base(typeof(BattleSkillEvent.DirectDamageOption[]), ES3UserType_BattleSkillEvent_DirectDamageOption.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for DisarmOption, which carries a single Id key.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Id"})]
	public class ES3UserType_BattleSkillEvent_DisarmOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_DisarmOption() : base(typeof(BattleSkillEvent.DisarmOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.DisarmOption)obj;
			
			// Id is a string here, whereas FeelPainEffectOption's Id below is an int. The two keys
			// share a name but not a stored type.
			writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
		}

		// With only one known key, every other key in the record is skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.DisarmOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a new DisarmOption and fills it. If "Id" is absent, Id keeps the constructor's
		// value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.DisarmOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array handler for DisarmOption[]. The element handler is DisarmOption's Instance as it stood
	/// when this constructor ran.
	/// </summary>
	public class ES3UserType_BattleSkillEvent_DisarmOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_DisarmOptionArray() : base(typeof(BattleSkillEvent.DisarmOption[]), ES3UserType_BattleSkillEvent_DisarmOption.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for DrawRandomEventOption, which has a single integer Count.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Count"})]
	public class ES3UserType_BattleSkillEvent_DrawRandomEventOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_DrawRandomEventOption() : base(typeof(BattleSkillEvent.DrawRandomEventOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.DrawRandomEventOption)obj;
			
			// Count is written as it is, with no range check here. Zero or negative values
			// round-trip unchanged.
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		// For example, a record with "Count" set to 3 plus one unrelated key sets Count to 3 and
		// skips the unrelated key.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.DrawRandomEventOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a DrawRandomEventOption and fills it through the overload above.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.DrawRandomEventOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_DrawRandomEventOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_DrawRandomEventOptionArray() : base(typeof(BattleSkillEvent.DrawRandomEventOption[]), ES3UserType_BattleSkillEvent_DrawRandomEventOption.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for EscapeBattleOption, which holds only a TargetType enum.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TargetType"})]
	public class ES3UserType_BattleSkillEvent_EscapeBattleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_EscapeBattleOption() : base(typeof(BattleSkillEvent.EscapeBattleOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.EscapeBattleOption)obj;
			
			// BattleSkillEvent.ETargetType is the same enum type that DiceChangeData and
			// DirectDamageOption store under their own TargetType keys.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		// Reads the value back as ETargetType through the shared enum handler. Any other key is
		// skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.EscapeBattleOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates an EscapeBattleOption and fills it. Its TargetType stays at the constructor
		// value if the key is missing.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.EscapeBattleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_EscapeBattleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_EscapeBattleOptionArray() : base(typeof(BattleSkillEvent.EscapeBattleOption[]), ES3UserType_BattleSkillEvent_EscapeBattleOption.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for ExecutionerHookEffectOption, which nests two other option objects plus an int.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"InsertPosOpt", "DamageOpt", "BuffId"})]
	public class ES3UserType_BattleSkillEvent_ExecutionerHookEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_ExecutionerHookEffectOption() : base(typeof(BattleSkillEvent.ExecutionerHookEffectOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.ExecutionerHookEffectOption)obj;
			
			// InsertPosOpt uses the InsertRoleToPositionOption handler's Instance, and DamageOpt
			// uses this file's DirectDamageOption handler. Both statics must be set before this
			// write runs.
			writer.WriteProperty("InsertPosOpt", instance.InsertPosOpt, ES3UserType_BattleSkillEvent_InsertRoleToPositionOption.Instance);
			writer.WriteProperty("DamageOpt", instance.DamageOpt, ES3UserType_BattleSkillEvent_DirectDamageOption.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		}

		// The nested options are read through the same handlers that wrote them. Their inner keys
		// are therefore matched by those handlers' own ReadObject loops.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.ExecutionerHookEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "InsertPosOpt":
						instance.InsertPosOpt = reader.Read<BattleSkillEvent.InsertRoleToPositionOption>(ES3UserType_BattleSkillEvent_InsertRoleToPositionOption.Instance);
						break;
					case "DamageOpt":
						instance.DamageOpt = reader.Read<BattleSkillEvent.DirectDamageOption>(ES3UserType_BattleSkillEvent_DirectDamageOption.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates the hook option and fills it. Nested objects are replaced by the ones the nested
		// handlers return.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.ExecutionerHookEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_ExecutionerHookEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_ExecutionerHookEffectOptionArray() : base(typeof(BattleSkillEvent.ExecutionerHookEffectOption[]), ES3UserType_BattleSkillEvent_ExecutionerHookEffectOption.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for FeelPainEffectOption, which has one integer Id.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Id"})]
	public class ES3UserType_BattleSkillEvent_FeelPainEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_FeelPainEffectOption() : base(typeof(BattleSkillEvent.FeelPainEffectOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.FeelPainEffectOption)obj;
			
			// Stored with ES3Type_int. Data written by DisarmOption's string Id handler would not
			// share this format.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
		}

		// Only "Id" is recognised, and every other key is skipped.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.FeelPainEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a FeelPainEffectOption and fills it through the two-argument overload.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.FeelPainEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_FeelPainEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_FeelPainEffectOptionArray() : base(typeof(BattleSkillEvent.FeelPainEffectOption[]), ES3UserType_BattleSkillEvent_FeelPainEffectOption.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for FilterCheck. It nests three filter objects from other handlers, a comparison
	/// enum with its value, and a list of BattleRole.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"FilterType", "RoleFilter", "SelfItemFilter", "SelfTraitFilter", "CompareType", "CompareValue", "SceneAddFilter"})]
	public class ES3UserType_BattleSkillEvent_FilterCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_FilterCheck() : base(typeof(BattleSkillEvent.FilterCheck)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.FilterCheck)obj;
			
			writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
			// The three filters are written with their own user-type handlers. The static Instance
			// of each must be initialised before this write runs.
			writer.WriteProperty("RoleFilter", instance.RoleFilter, ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
			writer.WriteProperty("SelfItemFilter", instance.SelfItemFilter, ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
			writer.WriteProperty("SelfTraitFilter", instance.SelfTraitFilter, ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			// SceneAddFilter is a List<Game.BattleRole>, and its handler is looked up by that
			// closed type. How each BattleRole is stored depends on the handler ES3TypeMgr
			// returns.
			writer.WriteProperty("SceneAddFilter", instance.SceneAddFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.BattleRole>)));
		}

		// FilterType's enum type is nested in FilterCheck itself, while CompareType comes from
		// MOD. Both are read through the shared enum handler.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.FilterCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "FilterType":
						instance.FilterType = reader.Read<BattleSkillEvent.FilterCheck.EFilterType>(ES3Type_enum.Instance);
						break;
					case "RoleFilter":
						instance.RoleFilter = reader.Read<BattleSkillEvent.BattleRoleFilter>(ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
						break;
					case "SelfItemFilter":
						instance.SelfItemFilter = reader.Read<BattleSkillEvent.BattleItemFilter>(ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
						break;
					case "SelfTraitFilter":
						instance.SelfTraitFilter = reader.Read<BattleSkillEvent.BattleTraitFilter>(ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
						break;
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SceneAddFilter":
						// The list is read with no explicit handler. The reader resolves one from
						// the generic argument, which matches the write-side lookup.
						instance.SceneAddFilter = reader.Read<System.Collections.Generic.List<Game.BattleRole>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a FilterCheck and fills it. Filters and the list absent from the data keep
		// constructor values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.FilterCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_FilterCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_FilterCheckArray() : base(typeof(BattleSkillEvent.FilterCheck[]), ES3UserType_BattleSkillEvent_FilterCheck.Instance)
		{
			Instance = this;
		}
	}


	
	/// <summary>
	/// Handler for FirstAidOption, which has three fields of three different stored types.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"RecoverHp", "RemoveBuffCount", "CanRemoveBuffList"})]
	public class ES3UserType_BattleSkillEvent_FirstAidOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_BattleSkillEvent_FirstAidOption() : base(typeof(BattleSkillEvent.FirstAidOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleSkillEvent.FirstAidOption)obj;
			
			// RecoverHp is stored as a string, not a number. Any interpretation of that text
			// happens outside this handler.
			writer.WriteProperty("RecoverHp", instance.RecoverHp, ES3Type_string.Instance);
			writer.WriteProperty("RemoveBuffCount", instance.RemoveBuffCount, ES3Type_int.Instance);
			// CanRemoveBuffList is a List<int> looked up through ES3TypeMgr. RemoveBuffCount is
			// stored separately, and nothing here ties the count to the list's length.
			writer.WriteProperty("CanRemoveBuffList", instance.CanRemoveBuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
		}

		// Restores the three fields independently, so a record may set the count without the list
		// or the list without the count.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleSkillEvent.FirstAidOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecoverHp":
						instance.RecoverHp = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RemoveBuffCount":
						instance.RemoveBuffCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CanRemoveBuffList":
						// Assigns the list read from the stream directly, replacing any list
						// already on the object.
						instance.CanRemoveBuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a FirstAidOption and fills it through the two-argument overload.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BattleSkillEvent.FirstAidOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Array handler for FirstAidOption[].
	/// </summary>
	public class ES3UserType_BattleSkillEvent_FirstAidOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// FirstAidOption's Instance is read here. It must already be set, or the array handler
		/// gets a null element handler.
		/// </summary>
		public ES3UserType_BattleSkillEvent_FirstAidOptionArray() : base(typeof(BattleSkillEvent.FirstAidOption[]), ES3UserType_BattleSkillEvent_FirstAidOption.Instance)
		{
			Instance = this;
		}
	}
}
