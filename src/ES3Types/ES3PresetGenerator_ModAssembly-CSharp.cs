/*
 * Registers Easy Save 3 serializers for a set of game data classes so that their fields are saved
 * and loaded by name. Each object serializer has two halves. WriteObject emits every listed field
 * as a named property, each with an explicit serializer. ReadObject walks the stored property
 * names, assigns the fields it recognises and skips any other name. Loading a fresh object goes
 * through the one-argument ReadObject, which constructs the target with its parameterless
 * constructor and then fills it. Each class publishes itself through a static Instance field set
 * in its constructor, and each array type reads its element type's Instance when it is
 * constructed.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Serializer for MOD.TraitEvent.Trait_FilterCheck. The names in ES3PropertiesAttribute match
	/// the keys written in WriteObject and the cases in ReadObject. If a key is renamed in only one
	/// of those places, it is still written but falls into the default branch on load, so the field
	/// keeps its constructor value. PreserveAttribute stops Unity's managed code stripping from
	/// removing the class, since nothing shown here calls its constructor directly.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"FilterType", "RoleFilter", "SelfItemFilter", "SelfTraitFilter", "CompareType", "CompareValue", "SceneAddFilter"})]
	public class ES3UserType_MOD_TraitEvent_Trait_FilterCheck : ES3ObjectType
	{
		// Handle that other serializers use to reach this one, as the Trait_FilterCheck array type
		// does in its base call. It stays null until the constructor below has run.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_Trait_FilterCheck() : base(typeof(MOD.TraitEvent.Trait_FilterCheck))
		{
			// Assigned on every construction, so a second instance would replace the first one in
			// Instance.
			Instance = this;
			priority = 1;
		}

		
		// Writes seven properties in a fixed order. The two enums go through the shared
		// ES3Type_enum serializer, and the three filter objects go through their own user types.
		// The BattleRole list uses whatever serializer ES3TypeMgr returns for that closed generic
		// type, looked up again on each call.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.Trait_FilterCheck)obj;
			
			writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleFilter", instance.RoleFilter, ES3UserType_BattleSkillEvent_BattleRoleFilter.Instance);
			writer.WriteProperty("SelfItemFilter", instance.SelfItemFilter, ES3UserType_BattleSkillEvent_BattleItemFilter.Instance);
			writer.WriteProperty("SelfTraitFilter", instance.SelfTraitFilter, ES3UserType_BattleSkillEvent_BattleTraitFilter.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WriteProperty("SceneAddFilter", instance.SceneAddFilter, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.BattleRole>)));
		}

		// Fills an existing object rather than creating one. Properties are matched by name, so
		// the stored order does not have to follow WriteObject. For example, data holding
		// CompareValue then FilterType sets both fields. A property with any other name goes to
		// reader.Skip, and the loop moves on to the next name.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.Trait_FilterCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "FilterType":
						// The generic argument supplies the concrete enum type, because the
						// serializer passed here is the same ES3Type_enum used for CompareType.
						instance.FilterType = reader.Read<MOD.TraitEvent.Trait_FilterCheck.EFilterType>(ES3Type_enum.Instance);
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
						// No serializer is passed, so the reader resolves one from the List of
						// BattleRole type argument, matching the ES3TypeMgr lookup in WriteObject.
						instance.SceneAddFilter = reader.Read<System.Collections.Generic.List<Game.BattleRole>>();
						break;
					// An unmatched name still has a stored value; Skip consumes it so the next
					// name can be read.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates the object with its parameterless constructor and delegates to the two-argument
		// overload. Any field absent from the stored data keeps the value that constructor gives
		// it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.Trait_FilterCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer whose elements are handled by the Trait_FilterCheck serializer passed to
	/// ES3ArrayType.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_Trait_FilterCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read from the static Instance at this moment. If the
		/// Trait_FilterCheck serializer has not been constructed yet, null is passed instead.
		/// </summary>
		public ES3UserType_MOD_TraitEvent_Trait_FilterCheckArray() : base(typeof(MOD.TraitEvent.Trait_FilterCheck[]), ES3UserType_MOD_TraitEvent_Trait_FilterCheck.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for Trait_ImmuneBuffOption, which stores one nested object under the key Data.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Data"})]
	public class ES3UserType_MOD_TraitEvent_Trait_ImmuneBuffOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_Trait_ImmuneBuffOption() : base(typeof(MOD.TraitEvent.Trait_ImmuneBuffOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.Trait_ImmuneBuffOption)obj;
			
			// The nested ImmunBuffData is written by its own user type, so its inner fields follow
			// that serializer's key list, not this one's.
			writer.WriteProperty("Data", instance.Data, ES3UserType_MOD_ImmunBuffData.Instance);
		}

		// With only one known key, every other stored property is skipped. Data with no Data entry
		// leaves the field on the passed object untouched.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.Trait_ImmuneBuffOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Data":
						instance.Data = reader.Read<MOD.ImmunBuffData>(ES3UserType_MOD_ImmunBuffData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Whatever this constructor puts in Data remains when the stored object lacks that
			// key.
			var instance = new MOD.TraitEvent.Trait_ImmuneBuffOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer built on the Trait_ImmuneBuffOption element serializer.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_Trait_ImmuneBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_Trait_ImmuneBuffOptionArray() : base(typeof(MOD.TraitEvent.Trait_ImmuneBuffOption[]), ES3UserType_MOD_TraitEvent_Trait_ImmuneBuffOption.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for Trait_ItemChargeChangeOption, holding seven flat fields: two enums, two ints
	/// and three bools.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TargetType", "ItemId", "ChangeRandomItemCharge", "CalculateType", "Value", "ChangeEquipItem", "EnableReplaceConfig"})]
	public class ES3UserType_MOD_TraitEvent_Trait_ItemChargeChangeOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_Trait_ItemChargeChangeOption() : base(typeof(MOD.TraitEvent.Trait_ItemChargeChangeOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.Trait_ItemChargeChangeOption)obj;
			
			// TargetType, an enum nested in BaseTraitOption, and CalculateType, a
			// MOD.ECalculationType, both go through ES3Type_enum. The reads below recover each
			// concrete type from their generic arguments.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
			writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
			writer.WriteProperty("ChangeRandomItemCharge", instance.ChangeRandomItemCharge, ES3Type_bool.Instance);
			writer.WriteProperty("CalculateType", instance.CalculateType, ES3Type_enum.Instance);
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("ChangeEquipItem", instance.ChangeEquipItem, ES3Type_bool.Instance);
			writer.WriteProperty("EnableReplaceConfig", instance.EnableReplaceConfig, ES3Type_bool.Instance);
		}

		// Each case reads with the same serializer that wrote that key in WriteObject. The
		// pairings must stay in step, or the stored value would not be read in the form it was
		// written.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.Trait_ItemChargeChangeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						instance.TargetType = reader.Read<MOD.TraitEvent.BaseTraitOption.ETraitTargetType>(ES3Type_enum.Instance);
						break;
					case "ItemId":
						instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChangeRandomItemCharge":
						instance.ChangeRandomItemCharge = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CalculateType":
						instance.CalculateType = reader.Read<MOD.ECalculationType>(ES3Type_enum.Instance);
						break;
					// Value is stored as a plain int; how it combines with CalculateType is not
					// decided by this serializer.
					case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChangeEquipItem":
						instance.ChangeEquipItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EnableReplaceConfig":
						instance.EnableReplaceConfig = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Starts from a fresh object, so the three bools read false and the ints read 0 unless
			// the constructor or an initializer sets them.
			var instance = new MOD.TraitEvent.Trait_ItemChargeChangeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for Trait_ItemChargeChangeOption elements.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_Trait_ItemChargeChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_Trait_ItemChargeChangeOptionArray() : base(typeof(MOD.TraitEvent.Trait_ItemChargeChangeOption[]), ES3UserType_MOD_TraitEvent_Trait_ItemChargeChangeOption.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for Trait_TriggerSpecificBuffsOption: a list of int buff ids plus an
	/// EBuffTriggerType enum.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"BuffIds", "BuffTrigger"})]
	public class ES3UserType_MOD_TraitEvent_Trait_TriggerSpecificBuffsOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_Trait_TriggerSpecificBuffsOption() : base(typeof(MOD.TraitEvent.Trait_TriggerSpecificBuffsOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.Trait_TriggerSpecificBuffsOption)obj;
			
			// The List of Int32 serializer is fetched from ES3TypeMgr on each write, and the
			// BuffIds reference is handed to it as held by the object.
			writer.WriteProperty("BuffIds", instance.BuffIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("BuffTrigger", instance.BuffTrigger, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.Trait_TriggerSpecificBuffsOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BuffIds":
						// Assigns the list the reader produces, replacing any list the object
						// already held rather than adding to it.
						instance.BuffIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "BuffTrigger":
						// EBuffTriggerType is read through the shared enum serializer, with its
						// type taken from the generic argument.
						instance.BuffTrigger = reader.Read<EBuffTriggerType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.Trait_TriggerSpecificBuffsOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for Trait_TriggerSpecificBuffsOption elements.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_Trait_TriggerSpecificBuffsOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_Trait_TriggerSpecificBuffsOptionArray() : base(typeof(MOD.TraitEvent.Trait_TriggerSpecificBuffsOption[]), ES3UserType_MOD_TraitEvent_Trait_TriggerSpecificBuffsOption.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for TransforLibRoleOption, whose only stored field, Change, is a
	/// MOD.ChangeAttrData written by that type's serializer.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Change"})]
	public class ES3UserType_MOD_TraitEvent_TransforLibRoleOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_TransforLibRoleOption() : base(typeof(MOD.TraitEvent.TransforLibRoleOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.TransforLibRoleOption)obj;
			
			writer.WriteProperty("Change", instance.Change, ES3UserType_MOD_ChangeAttrData.Instance);
		}

		// Change is reassigned from stored data whenever the key is present, so a ChangeAttrData
		// made by the constructor is replaced rather than updated in place.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.TransforLibRoleOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Change":
						instance.Change = reader.Read<MOD.ChangeAttrData>(ES3UserType_MOD_ChangeAttrData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.TransforLibRoleOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for TransforLibRoleOption elements.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_TransforLibRoleOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_TransforLibRoleOptionArray() : base(typeof(MOD.TraitEvent.TransforLibRoleOption[]), ES3UserType_MOD_TraitEvent_TransforLibRoleOption.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for TriggerCrazyTraitEffectOption, storing a single int under TraitId.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TraitId"})]
	public class ES3UserType_MOD_TraitEvent_TriggerCrazyTraitEffectOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_TriggerCrazyTraitEffectOption() : base(typeof(MOD.TraitEvent.TriggerCrazyTraitEffectOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.TriggerCrazyTraitEffectOption)obj;
			
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.TriggerCrazyTraitEffectOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// If the stored object has no TraitId, the result keeps the constructor's value. That
		// value is 0 unless the constructor or an initializer sets something else.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.TriggerCrazyTraitEffectOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for TriggerCrazyTraitEffectOption elements.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_TriggerCrazyTraitEffectOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_TriggerCrazyTraitEffectOptionArray() : base(typeof(MOD.TraitEvent.TriggerCrazyTraitEffectOption[]), ES3UserType_MOD_TraitEvent_TriggerCrazyTraitEffectOption.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for UnequipItemOption, which stores only a list of EItemAttr values.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"ItemAttrs"})]
	public class ES3UserType_MOD_TraitEvent_UnequipItemOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_UnequipItemOption() : base(typeof(MOD.TraitEvent.UnequipItemOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.UnequipItemOption)obj;
			
			// The list goes through the list serializer for EItemAttr rather than ES3Type_enum,
			// which this file uses only for single enum fields.
			writer.WriteProperty("ItemAttrs", instance.ItemAttrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EItemAttr>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.UnequipItemOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ItemAttrs":
						// The reader infers the list serializer from the type argument and returns
						// a new list that replaces the field.
						instance.ItemAttrs = reader.Read<System.Collections.Generic.List<EItemAttr>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.UnequipItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for UnequipItemOption elements.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_UnequipItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_UnequipItemOptionArray() : base(typeof(MOD.TraitEvent.UnequipItemOption[]), ES3UserType_MOD_TraitEvent_UnequipItemOption.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for WakeOrSleepOption, with seven fields: three bools, three ints, and a
	/// MOD.ETraitType enum stored under the key Type.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"RandomSwitchNoCostTrait", "RandomSwitchCrazyTrait", "CrazyTraitSwitchCount", "IsSleep", "Type", "Id", "Count"})]
	public class ES3UserType_MOD_TraitEvent_WakeOrSleepOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TraitEvent_WakeOrSleepOption() : base(typeof(MOD.TraitEvent.WakeOrSleepOption))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEvent.WakeOrSleepOption)obj;
			
			writer.WriteProperty("RandomSwitchNoCostTrait", instance.RandomSwitchNoCostTrait, ES3Type_bool.Instance);
			writer.WriteProperty("RandomSwitchCrazyTrait", instance.RandomSwitchCrazyTrait, ES3Type_bool.Instance);
			writer.WriteProperty("CrazyTraitSwitchCount", instance.CrazyTraitSwitchCount, ES3Type_int.Instance);
			writer.WriteProperty("IsSleep", instance.IsSleep, ES3Type_bool.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
		}

		// For example, stored properties IsSleep = true and Count = 3 set only those two fields.
		// The other five keep whatever the target object already held, which on a fresh load means
		// constructor values.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEvent.WakeOrSleepOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RandomSwitchNoCostTrait":
						instance.RandomSwitchNoCostTrait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RandomSwitchCrazyTrait":
						instance.RandomSwitchCrazyTrait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CrazyTraitSwitchCount":
						instance.CrazyTraitSwitchCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsSleep":
						instance.IsSleep = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Type":
						// The key is the short name Type, but the value must be a MOD.ETraitType
						// for the enum read to match.
						instance.Type = reader.Read<MOD.ETraitType>(ES3Type_enum.Instance);
						break;
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEvent.WakeOrSleepOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for WakeOrSleepOption elements.
	/// </summary>
	public class ES3UserType_MOD_TraitEvent_WakeOrSleepOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TraitEvent_WakeOrSleepOptionArray() : base(typeof(MOD.TraitEvent.WakeOrSleepOption[]), ES3UserType_MOD_TraitEvent_WakeOrSleepOption.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializes MOD.TraitEventData.TriggerFunctionData, though the serializer's own name leaves
	/// out TraitEventData; other code refers to it by that shorter name.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"TriggerType", "RoleTriggerType", "TimeTriggerType", "Options", "NotTriggerCountAdd"})]
	public class ES3UserType_MOD_TriggerFunctionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TriggerFunctionData() : base(typeof(MOD.TraitEventData.TriggerFunctionData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TraitEventData.TriggerFunctionData)obj;
			
			// The three trigger enums, EGameEvent_GamePlay, EGameEvent_Role and EGameEvent_Time,
			// are stored under separate keys, so each is restored independently.
			writer.WriteProperty("TriggerType", instance.TriggerType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleTriggerType", instance.RoleTriggerType, ES3Type_enum.Instance);
			writer.WriteProperty("TimeTriggerType", instance.TimeTriggerType, ES3Type_enum.Instance);
			// Options is declared as a list of BaseTraitOption, and the serializer is looked up
			// for that declared list type.
			writer.WriteProperty("Options", instance.Options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>)));
			writer.WriteProperty("NotTriggerCountAdd", instance.NotTriggerCountAdd, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TraitEventData.TriggerFunctionData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TriggerType":
						instance.TriggerType = reader.Read<EGameEvent_GamePlay>(ES3Type_enum.Instance);
						break;
					case "RoleTriggerType":
						instance.RoleTriggerType = reader.Read<EGameEvent_Role>(ES3Type_enum.Instance);
						break;
					case "TimeTriggerType":
						instance.TimeTriggerType = reader.Read<EGameEvent_Time>(ES3Type_enum.Instance);
						break;
					case "Options":
						// Reads using the same declared list type that WriteObject looked up, and
						// replaces the whole Options list.
						instance.Options = reader.Read<System.Collections.Generic.List<MOD.TraitEvent.BaseTraitOption>>();
						break;
					case "NotTriggerCountAdd":
						instance.NotTriggerCountAdd = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TraitEventData.TriggerFunctionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for TriggerFunctionData elements.
	/// </summary>
	public class ES3UserType_MOD_TriggerFunctionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TriggerFunctionDataArray() : base(typeof(MOD.TraitEventData.TriggerFunctionData[]), ES3UserType_MOD_TriggerFunctionData.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for MOD.TriggerRoleConceptTraitEffect, storing the SourceKey string.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"SourceKey"})]
	public class ES3UserType_MOD_TriggerRoleConceptTraitEffect : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TriggerRoleConceptTraitEffect() : base(typeof(MOD.TriggerRoleConceptTraitEffect))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TriggerRoleConceptTraitEffect)obj;
			
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TriggerRoleConceptTraitEffect)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						// The string is read back through ES3Type_string, the same serializer that
						// wrote it.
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
			var instance = new MOD.TriggerRoleConceptTraitEffect();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for TriggerRoleConceptTraitEffect elements.
	/// </summary>
	public class ES3UserType_MOD_TriggerRoleConceptTraitEffectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TriggerRoleConceptTraitEffectArray() : base(typeof(MOD.TriggerRoleConceptTraitEffect[]), ES3UserType_MOD_TriggerRoleConceptTraitEffect.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for MOD.TutorialData: an int Id, two plain strings, and localisation key data for
	/// the title, the description and each point.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Id", "RoomKey", "Title", "Des", "Points", "EditorSheetKey"})]
	public class ES3UserType_MOD_TutorialData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_TutorialData() : base(typeof(MOD.TutorialData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.TutorialData)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// Title and Des share the LocalizationTutorialKeyData serializer. Points, a list of
			// that same type, is written through the list serializer from ES3TypeMgr.
			writer.WriteProperty("Title", instance.Title, ES3UserType_LocalizationTutorialKeyData.Instance);
			writer.WriteProperty("Des", instance.Des, ES3UserType_LocalizationTutorialKeyData.Instance);
			writer.WriteProperty("Points", instance.Points, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<LocalizationTutorialKeyData>)));
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.TutorialData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Title":
						instance.Title = reader.Read<LocalizationTutorialKeyData>(ES3UserType_LocalizationTutorialKeyData.Instance);
						break;
					case "Des":
						instance.Des = reader.Read<LocalizationTutorialKeyData>(ES3UserType_LocalizationTutorialKeyData.Instance);
						break;
					case "Points":
						// The reader resolves the list serializer from the
						// LocalizationTutorialKeyData type argument, matching the lookup in
						// WriteObject.
						instance.Points = reader.Read<System.Collections.Generic.List<LocalizationTutorialKeyData>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.TutorialData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Array serializer for TutorialData elements.
	/// </summary>
	public class ES3UserType_MOD_TutorialDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_TutorialDataArray() : base(typeof(MOD.TutorialData[]), ES3UserType_MOD_TutorialData.Instance)
		{
			Instance = this;
		}
	}


	/// <summary>
	/// Serializer for MOD.UniteDiceOptionData, pairing an EDiceResult value with a list of
	/// MOD.ItemBaseOption objects.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"Result", "Opts"})]
	public class ES3UserType_MOD_UniteDiceOptionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_UniteDiceOptionData() : base(typeof(MOD.UniteDiceOptionData))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.UniteDiceOptionData)obj;
			
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			// Opts is written through the serializer for a list of the declared ItemBaseOption
			// type.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemBaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.UniteDiceOptionData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Result":
						instance.Result = reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					case "Opts":
						// Replaces Opts with the list the reader builds; if the key is absent, the
						// list from the constructor is kept.
						instance.Opts = reader.Read<System.Collections.Generic.List<MOD.ItemBaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.UniteDiceOptionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_UniteDiceOptionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This array serializer, like the others here, relies on the UniteDiceOptionData
		/// serializer having been constructed first, or its element serializer is null.
		/// </summary>
		public ES3UserType_MOD_UniteDiceOptionDataArray() : base(typeof(MOD.UniteDiceOptionData[]), ES3UserType_MOD_UniteDiceOptionData.Instance)
		{
			Instance = this;
		}
	}
}
