/*
 * Easy Save 3 serializers for a set of MOD data classes. Each ES3ObjectType subclass writes its
 * object's fields as named properties through an ES3Writer and rebuilds them from an ES3Reader.
 * Each object serializer has a matching ES3ArrayType subclass that handles arrays of that class by
 * reusing it. Every constructor stores itself in a static Instance field, which other serializers
 * pass as the explicit type for nested values, as CheckData does with the ExtraDiceValueData
 * serializer. Reading creates the object with its parameterless constructor and then fills it by
 * property name, so write keys and read labels must match exactly. Array serializers capture their
 * element serializer at construction, so the element serializer has to be constructed first.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Serializes MOD.CharGenMagicData[] by passing each element to the CharGenMagicData object
	/// serializer that is handed to the base constructor.
	/// </summary>
	public class ES3UserType_MOD_CharGenMagicDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MOD_CharGenMagicData.Instance is read once, when this object is built. If
		/// the element serializer has not been constructed by then, the base receives null, and
		/// this constructor never looks it up again.
		/// </summary>
		public ES3UserType_MOD_CharGenMagicDataArray() : base(typeof(MOD.CharGenMagicData[]), ES3UserType_MOD_CharGenMagicData.Instance)
		{
			// Publishes this serializer through the static field. If the constructor runs a second
			// time, the newer object replaces the earlier one.
			Instance = this;
		}
	}

	/// <summary>
	/// Keeps Unity's managed code stripping from removing this class in builds. The attribute
	/// beside it lists Key and TraitId, the same names that WriteObject and ReadObject use.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key", "TraitId")]
	public class ES3UserType_MOD_CharGenTraitData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Registers the handled type with the base and publishes this object as Instance. The
		/// array serializer below reads that field, so this constructor must run before that one.
		/// </summary>
		public ES3UserType_MOD_CharGenTraitData() : base(typeof(MOD.CharGenTraitData)){ Instance = this; priority = 1;}


		/// <summary>
		/// Writes Key and then TraitId, each with the serializer named here. For example, Key "a"
		/// and TraitId 3 become two properties named Key and TraitId.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast throws InvalidCastException if this is given an object that is not a
			// MOD.CharGenTraitData.
			var instance = (MOD.CharGenTraitData)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
		}

		/// <summary>
		/// Fills an existing object rather than creating one. It walks the property names in
		/// whatever order the reader yields them and assigns only the ones it recognizes.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CharGenTraitData)obj;
			// A property that is absent from the data leaves its field untouched. A freshly
			// constructed object therefore keeps its constructor defaults for that field.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Case labels must match the names passed to WriteProperty. If one side is
					// renamed alone, the saved value falls through to default and is skipped, and
					// the field keeps its previous value.
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// If TraitId appears twice in the data, the second read overwrites the first,
					// because each case simply assigns.
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					// Skip passes over the value of an unrecognized property, so the loop can
					// continue with the next name.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Creates a fresh object with the parameterless constructor and delegates to the filling
		/// overload, so both read paths share one property switch.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.CharGenTraitData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Serializes MOD.CharGenTraitData[] with the trait serializer defined above as its element
	/// type.
	/// </summary>
	public class ES3UserType_MOD_CharGenTraitDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MOD_CharGenTraitData.Instance is captured here, so that serializer must
		/// already be constructed.
		/// </summary>
		public ES3UserType_MOD_CharGenTraitDataArray() : base(typeof(MOD.CharGenTraitData[]), ES3UserType_MOD_CharGenTraitData.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Four properties: three enums written through the shared ES3Type_enum, and one nested
	/// ExtraDiceValueData object.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckAttr", "CheckSkillId", "CheckExtraId", "ExtraDiceValue")]
	public class ES3UserType_MOD_CheckData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CheckData() : base(typeof(MOD.CheckData)){ Instance = this; priority = 1;}


		/// <summary>
		/// The same ES3Type_enum.Instance handles every enum field here. The concrete enum type
		/// appears only on the read side, as the generic argument to reader.Read.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CheckData)obj;
			
			writer.WriteProperty("CheckAttr", instance.CheckAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CheckSkillId", instance.CheckSkillId, ES3Type_enum.Instance);
			writer.WriteProperty("CheckExtraId", instance.CheckExtraId, ES3Type_enum.Instance);
			// The nested value uses the ExtraDiceValueData serializer's static Instance, read at
			// the moment of this call. That serializer must therefore be constructed before any
			// CheckData is written.
			writer.WriteProperty("ExtraDiceValue", instance.ExtraDiceValue, ES3UserType_MOD_ExtraDiceValueData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CheckData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckAttr":
						// EHeroAttribute, EExploreSkill and ERoleExtraAttribute are three
						// different enum types read through one enum serializer. The type argument
						// decides which type each call returns.
						instance.CheckAttr = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckSkillId":
						instance.CheckSkillId = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CheckExtraId":
						instance.CheckExtraId = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "ExtraDiceValue":
						// The nested object is rebuilt by the ExtraDiceValueData serializer and
						// assigned whole, replacing whatever the field held before.
						instance.ExtraDiceValue = reader.Read<MOD.ExtraDiceValueData>(ES3UserType_MOD_ExtraDiceValueData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new CheckData is created for each read, so nothing carries over from earlier
			// reads.
			var instance = new MOD.CheckData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CheckDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_CheckData.Instance as the element serializer for CheckData
		/// arrays.
		/// </summary>
		public ES3UserType_MOD_CheckDataArray() : base(typeof(MOD.CheckData[]), ES3UserType_MOD_CheckData.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Checks", "Options")]
	public class ES3UserType_MOD_CheckTrigger : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Handles the nested type MOD.CheckTriggerContent.CheckTrigger, even though this class
		/// name leaves out the outer class name.
		/// </summary>
		public ES3UserType_MOD_CheckTrigger() : base(typeof(MOD.CheckTriggerContent.CheckTrigger)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CheckTriggerContent.CheckTrigger)obj;
			
			// The two List properties do not use a static Instance. Their serializers are looked
			// up from ES3TypeMgr by list type on every write.
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::BaseBranchCheck>)));
			writer.WriteProperty("Options", instance.Options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CheckTriggerContent.CheckTrigger)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Checks":
						// No ES3Type is passed when reading, so the list serializer comes from the
						// generic type argument instead of the lookup used in WriteObject. Both
						// routes must yield a serializer for the same list type for the data to
						// round-trip.
						instance.Checks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "Options":
						// The Options field is replaced by the list read from the data, not merged
						// with any entries it already held.
						instance.Options = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.CheckTriggerContent.CheckTrigger();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CheckTriggerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CheckTriggerArray() : base(typeof(MOD.CheckTriggerContent.CheckTrigger[]), ES3UserType_MOD_CheckTrigger.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckOptions")]
	public class ES3UserType_MOD_CheckTriggerContent : ES3ObjectType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// Serializes the outer class that holds a list of the CheckTrigger objects handled above.
		/// </summary>
		public ES3UserType_MOD_CheckTriggerContent() : base(typeof(MOD.CheckTriggerContent)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CheckTriggerContent)obj;
			
			// The list serializer comes from ES3TypeMgr for List<CheckTrigger>. Each element is a
			// CheckTrigger, whose own Checks and Options lists nest one level further.
			writer.WriteProperty("CheckOptions", instance.CheckOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.CheckTriggerContent.CheckTrigger>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CheckTriggerContent)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckOptions":
						// Assigns the list read from the data. Any list the field held before is
						// dropped, not extended.
						instance.CheckOptions = reader.Read<System.Collections.Generic.List<MOD.CheckTriggerContent.CheckTrigger>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The outer object is created first, and its CheckOptions list is filled in by the
			// overload above.
			var instance = new MOD.CheckTriggerContent();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CheckTriggerContentArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_CheckTriggerContent.Instance, so the content serializer must be
		/// constructed before this array serializer.
		/// </summary>
		public ES3UserType_MOD_CheckTriggerContentArray() : base(typeof(MOD.CheckTriggerContent[]), ES3UserType_MOD_CheckTriggerContent.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// The property list here, the WriteProperty keys and the case labels all use the same four
	/// strings. They must stay identical for saved data to load back.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Res", "RoleModelReference", "HeadIcon", "HeadIconReferenece")]
	public class ES3UserType_MOD_ChooseModelData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ChooseModelData() : base(typeof(MOD.ChooseModelData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ChooseModelData)obj;
			
			writer.WriteProperty("Res", instance.Res, ES3Type_string.Instance);
			// The reference fields use serializers from outside the MOD namespace,
			// PrefabResoureReference and TextureResourceReference, through their static Instance
			// fields.
			writer.WriteProperty("RoleModelReference", instance.RoleModelReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("HeadIcon", instance.HeadIcon, ES3Type_string.Instance);
			writer.WriteProperty("HeadIconReferenece", instance.HeadIconReferenece, ES3UserType_TextureResourceReference.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ChooseModelData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Res and HeadIcon are plain strings stored beside their reference objects.
					// Each value is read independently, so nothing here checks that a string
					// agrees with its reference.
					case "Res":
						instance.Res = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleModelReference":
						instance.RoleModelReference = reader.Read<global::PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "HeadIcon":
						instance.HeadIcon = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "HeadIconReferenece":
						instance.HeadIconReferenece = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Builds an empty MOD.ChooseModelData and fills only the properties present in the
			// data.
			var instance = new MOD.ChooseModelData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_ChooseModelDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_ChooseModelData.Instance as the element serializer for
		/// ChooseModelData arrays.
		/// </summary>
		public ES3UserType_MOD_ChooseModelDataArray() : base(typeof(MOD.ChooseModelData[]), ES3UserType_MOD_ChooseModelData.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Five properties: an int Id, three strings and one nested EffectShowData object.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "Key", "Comment", "EffectShow", "EditorSheetKey")]
	public class ES3UserType_MOD_CommonBattleEffectShowData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CommonBattleEffectShowData() : base(typeof(MOD.CommonBattleEffectShowData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CommonBattleEffectShowData)obj;
			
			// Id is written first and EditorSheetKey last. Reading matches properties by name, so
			// reordering these lines does not stop old data from loading.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("Comment", instance.Comment, ES3Type_string.Instance);
			// EffectShow depends on ES3UserType_MOD_EffectShowData.Instance being set when this
			// runs.
			writer.WriteProperty("EffectShow", instance.EffectShow, ES3UserType_MOD_EffectShowData.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CommonBattleEffectShowData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Comment":
						instance.Comment = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EffectShow":
						// The nested EffectShowData is rebuilt by its own serializer and assigned
						// as a whole.
						instance.EffectShow = reader.Read<MOD.EffectShowData>(ES3UserType_MOD_EffectShowData.Instance);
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
			// Creates the object and fills it through the name switch above.
			var instance = new MOD.CommonBattleEffectShowData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CommonBattleEffectShowDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_CommonBattleEffectShowData.Instance as the element serializer
		/// for arrays of this type.
		/// </summary>
		public ES3UserType_MOD_CommonBattleEffectShowDataArray() : base(typeof(MOD.CommonBattleEffectShowData[]), ES3UserType_MOD_CommonBattleEffectShowData.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Key", "Value")]
	public class ES3UserType_MOD_CommonLocalizationData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CommonLocalizationData() : base(typeof(MOD.CommonLocalizationData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CommonLocalizationData)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			// Value is a LocalizationGlobalKeyData object written by its own user type serializer,
			// not as a string.
			writer.WriteProperty("Value", instance.Value, ES3UserType_LocalizationGlobalKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CommonLocalizationData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Value":
						// Reads Value back with the same LocalizationGlobalKeyData serializer used
						// in WriteObject, keeping both directions symmetric.
						instance.Value = reader.Read<global::LocalizationGlobalKeyData>(ES3UserType_LocalizationGlobalKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates the object and fills it through the Key and Value cases.
			var instance = new MOD.CommonLocalizationData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CommonLocalizationDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_CommonLocalizationData.Instance for arrays of this type.
		/// </summary>
		public ES3UserType_MOD_CommonLocalizationDataArray() : base(typeof(MOD.CommonLocalizationData[]), ES3UserType_MOD_CommonLocalizationData.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Trigger", "ExploreSkill", "BattleSkill", "EnableTriggerInRelationBattle", "TriggerCount")]
	public class ES3UserType_MOD_ConceptTraitTriggerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ConceptTraitTriggerData() : base(typeof(MOD.ConceptTraitTriggerData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ConceptTraitTriggerData)obj;
			
			// Trigger is an enum, while ExploreSkill and BattleSkill are plain ints in this class,
			// so those two use ES3Type_int.
			writer.WriteProperty("Trigger", instance.Trigger, ES3Type_enum.Instance);
			writer.WriteProperty("ExploreSkill", instance.ExploreSkill, ES3Type_int.Instance);
			writer.WriteProperty("BattleSkill", instance.BattleSkill, ES3Type_int.Instance);
			// A bool flag and a count follow. If either is missing from the data, it keeps what
			// the MOD.ConceptTraitTriggerData constructor assigned, which is false or 0 if it
			// assigns nothing.
			writer.WriteProperty("EnableTriggerInRelationBattle", instance.EnableTriggerInRelationBattle, ES3Type_bool.Instance);
			writer.WriteProperty("TriggerCount", instance.TriggerCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ConceptTraitTriggerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Trigger":
						// The enum type MOD.EConceptTraitTrigger is given here, because the writer
						// used only the generic enum serializer.
						instance.Trigger = reader.Read<MOD.EConceptTraitTrigger>(ES3Type_enum.Instance);
						break;
					case "ExploreSkill":
						instance.ExploreSkill = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BattleSkill":
						instance.BattleSkill = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "EnableTriggerInRelationBattle":
						instance.EnableTriggerInRelationBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TriggerCount":
						instance.TriggerCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates a new MOD.ConceptTraitTriggerData and fills it from the data.
			var instance = new MOD.ConceptTraitTriggerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_ConceptTraitTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_ConceptTraitTriggerData.Instance for arrays of this type.
		/// </summary>
		public ES3UserType_MOD_ConceptTraitTriggerDataArray() : base(typeof(MOD.ConceptTraitTriggerData[]), ES3UserType_MOD_ConceptTraitTriggerData.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Six properties: one int, three enums and two localization key objects.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Times", "Skill", "RoleType", "Result", "AchievementName", "AchievementDes")]
	public class ES3UserType_MOD_ContinuityDiceAchievement : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ContinuityDiceAchievement() : base(typeof(MOD.ContinuityDiceAchievement)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ContinuityDiceAchievement)obj;
			
			// Times is an int, and Skill, RoleType and Result are three enums that share
			// ES3Type_enum.
			writer.WriteProperty("Times", instance.Times, ES3Type_int.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("RoleType", instance.RoleType, ES3Type_enum.Instance);
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			// The name and the description both use the LocalizationAchievementKeyData serializer,
			// stored under separate property names.
			writer.WriteProperty("AchievementName", instance.AchievementName, ES3UserType_LocalizationAchievementKeyData.Instance);
			writer.WriteProperty("AchievementDes", instance.AchievementDes, ES3UserType_LocalizationAchievementKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ContinuityDiceAchievement)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Times":
						instance.Times = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "RoleType":
						instance.RoleType = reader.Read<global::EDiceRecordRoleType>(ES3Type_enum.Instance);
						break;
					case "Result":
						instance.Result = reader.Read<global::EDiceResult>(ES3Type_enum.Instance);
						break;
					case "AchievementName":
						// AchievementName and AchievementDes are matched by name, so swapping the
						// two labels on one side only would swap the texts on load.
						instance.AchievementName = reader.Read<global::LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
						break;
					case "AchievementDes":
						instance.AchievementDes = reader.Read<global::LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates a new MOD.ContinuityDiceAchievement and fills it from the data.
			var instance = new MOD.ContinuityDiceAchievement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_ContinuityDiceAchievementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_ContinuityDiceAchievement.Instance for arrays of this type.
		/// </summary>
		public ES3UserType_MOD_ContinuityDiceAchievementArray() : base(typeof(MOD.ContinuityDiceAchievement[]), ES3UserType_MOD_ContinuityDiceAchievement.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Trigger", "TriggerCount")]
	public class ES3UserType_MOD_CrazyTraitTriggerData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CrazyTraitTriggerData() : base(typeof(MOD.CrazyTraitTriggerData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CrazyTraitTriggerData)obj;
			
			// Two properties: an enum Trigger and an int TriggerCount, written in that order.
			writer.WriteProperty("Trigger", instance.Trigger, ES3Type_enum.Instance);
			writer.WriteProperty("TriggerCount", instance.TriggerCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CrazyTraitTriggerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Trigger":
						// Trigger is read back as MOD.ECrazyTraitTrigger through the shared enum
						// serializer.
						instance.Trigger = reader.Read<MOD.ECrazyTraitTrigger>(ES3Type_enum.Instance);
						break;
					case "TriggerCount":
						instance.TriggerCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates a new MOD.CrazyTraitTriggerData and fills it from the data.
			var instance = new MOD.CrazyTraitTriggerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CrazyTraitTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_CrazyTraitTriggerData.Instance for arrays of this type.
		/// </summary>
		public ES3UserType_MOD_CrazyTraitTriggerDataArray() : base(typeof(MOD.CrazyTraitTriggerData[]), ES3UserType_MOD_CrazyTraitTriggerData.Instance)
		{
			Instance = this;
		}
	}

	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ParamIndex", "DataType", "ParamType")]
	public class ES3UserType_MOD_CustomLocalizationParam : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CustomLocalizationParam() : base(typeof(MOD.CustomLocalizationParam)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CustomLocalizationParam)obj;
			
			// ParamIndex is an int, and DataType and ParamType are enums.
			writer.WriteProperty("ParamIndex", instance.ParamIndex, ES3Type_int.Instance);
			writer.WriteProperty("DataType", instance.DataType, ES3Type_enum.Instance);
			writer.WriteProperty("ParamType", instance.ParamType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CustomLocalizationParam)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ParamIndex":
						instance.ParamIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DataType":
						instance.DataType = reader.Read<MOD.EDataType>(ES3Type_enum.Instance);
						break;
					case "ParamType":
						// ParamType uses the enum EParamType, which is nested inside
						// MOD.CustomLocalizationParam itself.
						instance.ParamType = reader.Read<MOD.CustomLocalizationParam.EParamType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates a new MOD.CustomLocalizationParam and fills it from the data.
			var instance = new MOD.CustomLocalizationParam();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CustomLocalizationParamArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_CustomLocalizationParam.Instance for arrays of this type.
		/// </summary>
		public ES3UserType_MOD_CustomLocalizationParamArray() : base(typeof(MOD.CustomLocalizationParam[]), ES3UserType_MOD_CustomLocalizationParam.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// A single enum property, TargetType.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("TargetType")]
	public class ES3UserType_MOD_DamageAttrInteractionBaseOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_DamageAttrInteractionBaseOption() : base(typeof(MOD.DamageAttrInteractionBaseOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DamageAttrInteractionBaseOption)obj;
			
			// TargetType is written with the shared enum serializer, like the other enum fields in
			// this namespace.
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DamageAttrInteractionBaseOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TargetType":
						// ETargetType is nested inside MOD.DamageAttrInteractionBaseOption.
						instance.TargetType = reader.Read<MOD.DamageAttrInteractionBaseOption.ETargetType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// This overload returns an instance of exactly MOD.DamageAttrInteractionBaseOption,
			// built with its parameterless constructor.
			var instance = new MOD.DamageAttrInteractionBaseOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_DamageAttrInteractionBaseOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_DamageAttrInteractionBaseOption.Instance for arrays of this
		/// type.
		/// </summary>
		public ES3UserType_MOD_DamageAttrInteractionBaseOptionArray() : base(typeof(MOD.DamageAttrInteractionBaseOption[]), ES3UserType_MOD_DamageAttrInteractionBaseOption.Instance)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Five properties: an Id, two interaction elements, a list of effects and a string key.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Id", "Element1", "Element2", "Effects", "EditorSheetKey")]
	public class ES3UserType_MOD_DamageAttrInteractionData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_DamageAttrInteractionData() : base(typeof(MOD.DamageAttrInteractionData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DamageAttrInteractionData)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// Element1 and Element2 share the InteractionElementData serializer but use separate
			// names. Swapping the two names on one side only would swap the elements on load.
			writer.WriteProperty("Element1", instance.Element1, ES3UserType_MOD_InteractionElementData.Instance);
			writer.WriteProperty("Element2", instance.Element2, ES3UserType_MOD_InteractionElementData.Instance);
			// Effects is a List of DamageAttrInteractionBaseOption, whose serializer is looked up
			// by list type on each write.
			writer.WriteProperty("Effects", instance.Effects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.DamageAttrInteractionBaseOption>)));
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DamageAttrInteractionData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Element1":
						instance.Element1 = reader.Read<MOD.InteractionElementData>(ES3UserType_MOD_InteractionElementData.Instance);
						break;
					case "Element2":
						instance.Element2 = reader.Read<MOD.InteractionElementData>(ES3UserType_MOD_InteractionElementData.Instance);
						break;
					case "Effects":
						// Read without an explicit ES3Type, like the other list properties here,
						// so the reader picks the serializer from the generic argument.
						instance.Effects = reader.Read<System.Collections.Generic.List<MOD.DamageAttrInteractionBaseOption>>();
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
			// Creates a new MOD.DamageAttrInteractionData and fills its five fields by name.
			var instance = new MOD.DamageAttrInteractionData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_DamageAttrInteractionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures ES3UserType_MOD_DamageAttrInteractionData.Instance, which must already be set
		/// when this constructor runs.
		/// </summary>
		public ES3UserType_MOD_DamageAttrInteractionDataArray() : base(typeof(MOD.DamageAttrInteractionData[]), ES3UserType_MOD_DamageAttrInteractionData.Instance)
		{
			Instance = this;
		}
	}

}
