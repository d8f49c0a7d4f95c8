/*
 * Serializes and deserializes a set of MOD game data classes with Easy Save 3, giving each class a
 * custom ES3ObjectType plus an ES3ArrayType for arrays of it. Each object type's constructor
 * stores the new serializer in its own static Instance field. The array types and some sibling
 * serializers read that field, for example ScenarioConfig passing the ScenarioData serializer for
 * its Data property. Writing emits named properties in a fixed order. Reading walks whatever
 * property names the stored data holds, assigns the matching field and skips the rest, and the
 * overload without a target first builds a new object and then fills it the same way.
 */
using System;
using System.Collections.Generic;
using MOD;

namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this class, which is found by
	/// type lookup rather than called directly. The attribute's list names RoleKey and Records, the
	/// same two keys WriteObject emits and ReadObject matches.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"RoleKey",
		"Records"
	})]
	public class ES3UserType_MOD_RoleGameRecordData : ES3ObjectType
	{
		// Assigned by the constructor and read by ES3UserType_MOD_RoleGameRecordDataArray; it is
		// null until this constructor has run once, and a later construction replaces it.
		public static ES3Type Instance;
		// The base constructor binds this serializer to the exact runtime type RoleGameRecordData.
		public ES3UserType_MOD_RoleGameRecordData() : base(typeof(MOD.RoleGameRecordData))
		{
			Instance = this;
			// priority is an inherited ES3Type field; every object type in this file sets it to 1.
			priority = 1;
		}
		// The cast is unchecked, so passing anything but a RoleGameRecordData throws
		// InvalidCastException before anything is written.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RoleGameRecordData data = (MOD.RoleGameRecordData)obj;
			
			writer.WriteProperty("RoleKey", data.RoleKey, ES3Type_string.Instance);
			// The list serializer is fetched from ES3TypeMgr on every write instead of being
			// cached, and the type manager resolves how MapRecordValue elements are stored.
			writer.WriteProperty("Records", data.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));
		}

		// Fills an existing object, so property order in the stored data does not matter. A
		// property absent from the data leaves its field unchanged. A name that appears twice is
		// assigned twice, and the later value wins.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RoleGameRecordData data = (MOD.RoleGameRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleKey":
						data.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Records":
						// No ES3Type argument is given here, unlike RoleKey, so the reader chooses
						// the serializer for List<MapRecordValue> itself.
						data.Records = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					// Any name not handled above, such as a key written by another shape of this
					// class, is skipped so the reader moves on to the next property instead of
					// stopping.
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		// Creates a fresh RoleGameRecordData and delegates to the populate overload. Fields
		// missing from the data keep whatever the parameterless constructor gave them.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.RoleGameRecordData data = new MOD.RoleGameRecordData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	/// <summary>
	/// Handles RoleGameRecordData[] by delegating each element to the object serializer above.
	/// </summary>
	public class ES3UserType_MOD_RoleGameRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance at construction time, so
		/// ES3UserType_MOD_RoleGameRecordData must already have been constructed; otherwise the
		/// base receives null.
		/// </summary>
		public ES3UserType_MOD_RoleGameRecordDataArray() : base(typeof(MOD.RoleGameRecordData[]), ES3UserType_MOD_RoleGameRecordData.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Type",
		"ReduceValue"
	})]
	public class ES3UserType_MOD_RoleReductionData : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RoleReductionData() : base(typeof(MOD.RoleReductionData))
		{
			Instance = this;
			priority = 1;
		}
		// Writes two properties. For example, a value with ReduceValue = 5 is stored as an enum
		// property Type followed by an int property ReduceValue holding 5.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RoleReductionData data = (MOD.RoleReductionData)obj;
			
			writer.WriteProperty("Type", data.Type, ES3Type_enum.Instance);
			writer.WriteProperty("ReduceValue", data.ReduceValue, ES3Type_int.Instance);
		}

		// Trace with stored properties ReduceValue = 5 and an unknown Extra: ReduceValue becomes
		// 5, Extra is skipped, and Type keeps its previous value.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RoleReductionData data = (MOD.RoleReductionData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Type":
						// One shared enum serializer handles every enum. The generic argument
						// ERoleType decides which enum the stored value becomes, so it must match
						// the field's declared type.
						data.Type = reader.Read<ERoleType>(ES3Type_enum.Instance);
						break;
					case "ReduceValue":
						data.ReduceValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields absent from the data keep the defaults of RoleReductionData's parameterless
			// constructor.
			MOD.RoleReductionData data = new MOD.RoleReductionData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RoleReductionDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Same construction-order rule as the other array types:
		/// ES3UserType_MOD_RoleReductionData.Instance must be set before this runs.
		/// </summary>
		public ES3UserType_MOD_RoleReductionDataArray() : base(typeof(MOD.RoleReductionData[]), ES3UserType_MOD_RoleReductionData.Instance)
		{
			Instance = this;
		}
	}
	
	/// <summary>
	/// Targets the nested class Buff_SetRoleToValueOption.RoleTargetValueData; the serializer's
	/// name leaves out the enclosing class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"TrackSource",
		"Attribute",
		"Skill",
		"ExtraAttr",
		"TargetValue",
		"ChangeByRatio",
		"Ratio"
	})]
	public class ES3UserType_MOD_RoleTargetValueData : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RoleTargetValueData() : base(typeof(MOD.Buff_SetRoleToValueOption.RoleTargetValueData))
		{
			Instance = this;
			priority = 1;
		}
		// All seven fields are written every time, in attribute order, whatever the TrackSource
		// and ChangeByRatio flags hold. Ratio is therefore stored even when ChangeByRatio is
		// false.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.Buff_SetRoleToValueOption.RoleTargetValueData data = (MOD.Buff_SetRoleToValueOption.RoleTargetValueData)obj;
			
			writer.WriteProperty("TrackSource", data.TrackSource, ES3Type_bool.Instance);
			writer.WriteProperty("Attribute", data.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", data.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", data.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("TargetValue", data.TargetValue, ES3Type_int.Instance);
			writer.WriteProperty("ChangeByRatio", data.ChangeByRatio, ES3Type_bool.Instance);
			writer.WriteProperty("Ratio", data.Ratio, ES3Type_float.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.Buff_SetRoleToValueOption.RoleTargetValueData data = (MOD.Buff_SetRoleToValueOption.RoleTargetValueData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TrackSource":
						data.TrackSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Attribute":
						// Attribute, Skill and ExtraAttr are three different enum types read
						// through the same enum serializer. Each case's generic argument is what
						// keeps them apart.
						data.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						data.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						data.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "TargetValue":
						data.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ChangeByRatio":
						data.ChangeByRatio = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Ratio":
						// Ratio is a single-precision float on both write and read, so it
						// round-trips at float precision.
						data.Ratio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new RoleTargetValueData is built with its parameterless constructor, so that
			// constructor must exist for this serializer to load anything.
			MOD.Buff_SetRoleToValueOption.RoleTargetValueData data = new MOD.Buff_SetRoleToValueOption.RoleTargetValueData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RoleTargetValueDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_RoleTargetValueData to have been constructed first, because its
		/// Instance is read here.
		/// </summary>
		public ES3UserType_MOD_RoleTargetValueDataArray() : base(typeof(MOD.Buff_SetRoleToValueOption.RoleTargetValueData[]), ES3UserType_MOD_RoleTargetValueData.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"EncounterTrait",
		"PersonalityTrait",
		"ConceptTrait",
		"ExperienceTrait",
		"ExperienceTraitB"
	})]
	public class ES3UserType_MOD_RoleTraitConfig : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RoleTraitConfig() : base(typeof(MOD.RoleTraitConfig))
		{
			Instance = this;
			priority = 1;
		}
		// All five trait fields are plain ints. For example, EncounterTrait = 3 is stored as
		// property EncounterTrait with value 3.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RoleTraitConfig data = (MOD.RoleTraitConfig)obj;
			
			writer.WriteProperty("EncounterTrait", data.EncounterTrait, ES3Type_int.Instance);
			writer.WriteProperty("PersonalityTrait", data.PersonalityTrait, ES3Type_int.Instance);
			writer.WriteProperty("ConceptTrait", data.ConceptTrait, ES3Type_int.Instance);
			writer.WriteProperty("ExperienceTrait", data.ExperienceTrait, ES3Type_int.Instance);
			writer.WriteProperty("ExperienceTraitB", data.ExperienceTraitB, ES3Type_int.Instance);
		}

		// Data that lacks ExperienceTraitB never reaches that case, so the field keeps its current
		// value: the constructor default when called from the overload below.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RoleTraitConfig data = (MOD.RoleTraitConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EncounterTrait":
						data.EncounterTrait = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "PersonalityTrait":
						data.PersonalityTrait = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ConceptTrait":
						data.ConceptTrait = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ExperienceTrait":
						data.ExperienceTrait = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ExperienceTraitB":
						data.ExperienceTraitB = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.RoleTraitConfig data = new MOD.RoleTraitConfig();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RoleTraitConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from ES3UserType_MOD_RoleTraitConfig.Instance as it
		/// stands when this constructor runs.
		/// </summary>
		public ES3UserType_MOD_RoleTraitConfigArray() : base(typeof(MOD.RoleTraitConfig[]), ES3UserType_MOD_RoleTraitConfig.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"BranchId",
		"BranchSceneKey"
	})]
	public class ES3UserType_MOD_RoomArtBranchData : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RoomArtBranchData() : base(typeof(MOD.RoomArtBranchData))
		{
			Instance = this;
			priority = 1;
		}
		// Stores the int BranchId and the string BranchSceneKey, in that order.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RoomArtBranchData data = (MOD.RoomArtBranchData)obj;
			
			writer.WriteProperty("BranchId", data.BranchId, ES3Type_int.Instance);
			writer.WriteProperty("BranchSceneKey", data.BranchSceneKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// Both fields are matched by exact, case-sensitive name through the switch. A key
			// spelled differently in the data falls to Skip and leaves the field untouched.
			MOD.RoomArtBranchData data = (MOD.RoomArtBranchData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BranchId":
						data.BranchId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BranchSceneKey":
						data.BranchSceneKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.RoomArtBranchData data = new MOD.RoomArtBranchData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RoomArtBranchDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs the RoomArtBranchData serializer to be constructed before this one.
		/// </summary>
		public ES3UserType_MOD_RoomArtBranchDataArray() : base(typeof(MOD.RoomArtBranchData[]), ES3UserType_MOD_RoomArtBranchData.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"ConfigChecks",
		"RoomCoverRes",
		"IconRes",
		"Checks"
	})]
	public class ES3UserType_MOD_RoomRuleModuleTriggerData : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RoomRuleModuleTriggerData() : base(typeof(MOD.RoomRuleModuleTriggerData))
		{
			Instance = this;
			priority = 1;
		}
		// Only three properties are written: the ConfigChecks list and two texture references.
		// Both texture references use ES3UserType_TextureResourceReference.Instance as it stands
		// at write time.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RoomRuleModuleTriggerData data = (MOD.RoomRuleModuleTriggerData)obj;
			
			writer.WriteProperty("ConfigChecks", data.ConfigChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("RoomCoverRes", data.RoomCoverRes, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("IconRes", data.IconRes, ES3UserType_TextureResourceReference.Instance);
		}

		// Four names are handled when reading. Checks is loaded into a List<IBranchCheck> whenever
		// the stored data carries a property with that name.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RoomRuleModuleTriggerData data = (MOD.RoomRuleModuleTriggerData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigChecks":
						// The reader chooses the serializer for List<BaseBranchCheck> itself, as
						// with every list in this file.
						data.ConfigChecks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "RoomCoverRes":
						// RoomCoverRes and IconRes share one TextureResourceReference serializer,
						// and each key fills only its own field.
						data.RoomCoverRes = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "IconRes":
						data.IconRes = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Checks":
						data.Checks = reader.Read<System.Collections.Generic.List<IBranchCheck>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.RoomRuleModuleTriggerData data = new MOD.RoomRuleModuleTriggerData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RoomRuleModuleTriggerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Element serialization goes through ES3UserType_MOD_RoomRuleModuleTriggerData.Instance,
		/// which must be set first.
		/// </summary>
		public ES3UserType_MOD_RoomRuleModuleTriggerDataArray() : base(typeof(MOD.RoomRuleModuleTriggerData[]), ES3UserType_MOD_RoomRuleModuleTriggerData.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Id",
		"Name",
		"Des",
		"StartDate",
		"EndDate",
		"PlayerDatas",
		"JudgesList",
		"EditorSheetKey"
	})]
	public class ES3UserType_MOD_RTEPlayerModData : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RTEPlayerModData() : base(typeof(MOD.RTEPlayerModData))
		{
			Instance = this;
			priority = 1;
		}
		// Writes eight properties. Name and Des use the LocalizationRTEDataKeyKeyData serializer,
		// not the LocalizationKeyData one used elsewhere in this file. StartDate and EndDate are
		// plain strings with no date parsing or format check.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RTEPlayerModData data = (MOD.RTEPlayerModData)obj;
			
			writer.WriteProperty("Id", data.Id, ES3Type_int.Instance);
			writer.WriteProperty("Name", data.Name, ES3UserType_LocalizationRTEDataKeyKeyData.Instance);
			writer.WriteProperty("Des", data.Des, ES3UserType_LocalizationRTEDataKeyKeyData.Instance);
			writer.WriteProperty("StartDate", data.StartDate, ES3Type_string.Instance);
			writer.WriteProperty("EndDate", data.EndDate, ES3Type_string.Instance);
			// PlayerDatas and JudgesList each get their list serializer from ES3TypeMgr at write
			// time.
			writer.WriteProperty("PlayerDatas", data.PlayerDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<PlayerWorksData>)));
			writer.WriteProperty("JudgesList", data.JudgesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("EditorSheetKey", data.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RTEPlayerModData data = (MOD.RTEPlayerModData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						data.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Name":
						data.Name = reader.Read<LocalizationRTEDataKeyKeyData>(ES3UserType_LocalizationRTEDataKeyKeyData.Instance);
						break;
					case "Des":
						data.Des = reader.Read<LocalizationRTEDataKeyKeyData>(ES3UserType_LocalizationRTEDataKeyKeyData.Instance);
						break;
					case "StartDate":
						// StartDate and EndDate come back as the raw stored strings; no conversion
						// to a date type happens in this reader.
						data.StartDate = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EndDate":
						data.EndDate = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PlayerDatas":
						data.PlayerDatas = reader.Read<System.Collections.Generic.List<PlayerWorksData>>();
						break;
					case "JudgesList":
						// JudgesList is read as List<System.String>, the same type that was looked
						// up on write.
						data.JudgesList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "EditorSheetKey":
						data.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.RTEPlayerModData data = new MOD.RTEPlayerModData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RTEPlayerModDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Construction-order rule as above: the RTEPlayerModData serializer's Instance must
		/// already be assigned.
		/// </summary>
		public ES3UserType_MOD_RTEPlayerModDataArray() : base(typeof(MOD.RTEPlayerModData[]), ES3UserType_MOD_RTEPlayerModData.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"ClassifyKey",
		"Name"
	})]
	public class ES3UserType_MOD_RuleModuleClueClassify : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RuleModuleClueClassify() : base(typeof(MOD.RuleModuleClueClassify))
		{
			Instance = this;
			priority = 1;
		}
		// ClassifyKey is a plain string. Name goes through ES3UserType_LocalizationKeyData, whose
		// static Instance must already be assigned when this runs.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RuleModuleClueClassify data = (MOD.RuleModuleClueClassify)obj;
			
			writer.WriteProperty("ClassifyKey", data.ClassifyKey, ES3Type_string.Instance);
			writer.WriteProperty("Name", data.Name, ES3UserType_LocalizationKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RuleModuleClueClassify data = (MOD.RuleModuleClueClassify)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ClassifyKey":
						data.ClassifyKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Name":
						// The generic argument LocalizationKeyData and the serializer passed must
						// agree, or the stored value cannot be read into the Name field.
						data.Name = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.RuleModuleClueClassify data = new MOD.RuleModuleClueClassify();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RuleModuleClueClassifyArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on ES3UserType_MOD_RuleModuleClueClassify.Instance having been set already.
		/// </summary>
		public ES3UserType_MOD_RuleModuleClueClassifyArray() : base(typeof(MOD.RuleModuleClueClassify[]), ES3UserType_MOD_RuleModuleClueClassify.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Key",
		"Active",
		"State",
		"ModuleKey"
	})]
	public class ES3UserType_MOD_RuleModuleClueRecord : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RuleModuleClueRecord() : base(typeof(MOD.RuleModuleClueRecord))
		{
			Instance = this;
			priority = 1;
		}
		// Writes the string Key, the bool Active, the State enum and the string ModuleKey, in that
		// order.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RuleModuleClueRecord data = (MOD.RuleModuleClueRecord)obj;
			
			writer.WriteProperty("Key", data.Key, ES3Type_string.Instance);
			writer.WriteProperty("Active", data.Active, ES3Type_bool.Instance);
			writer.WriteProperty("State", data.State, ES3Type_enum.Instance);
			writer.WriteProperty("ModuleKey", data.ModuleKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RuleModuleClueRecord data = (MOD.RuleModuleClueRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						data.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Active":
						data.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "State":
						// State is read as EModuleProgressEventState through the shared enum
						// serializer.
						data.State = reader.Read<EModuleProgressEventState>(ES3Type_enum.Instance);
						break;
					case "ModuleKey":
						data.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields missing from the data, such as State, keep RuleModuleClueRecord's constructor
			// defaults.
			MOD.RuleModuleClueRecord data = new MOD.RuleModuleClueRecord();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RuleModuleClueRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_RuleModuleClueRecordArray() : base(typeof(MOD.RuleModuleClueRecord[]), ES3UserType_MOD_RuleModuleClueRecord.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"DefaultRoomCover",
		"CoverYOffest",
		"DefaultIcon",
		"TriggerDatas"
	})]
	public class ES3UserType_MOD_RuleModuleTrigger : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_RuleModuleTrigger() : base(typeof(MOD.RuleModuleTrigger))
		{
			Instance = this;
			priority = 1;
		}
		// The key "CoverYOffest" is the name stored in saved data. Write and read use the
		// identical string, so changing it in only one place would make the reader skip the value.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.RuleModuleTrigger data = (MOD.RuleModuleTrigger)obj;
			
			writer.WriteProperty("DefaultRoomCover", data.DefaultRoomCover, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("CoverYOffest", data.CoverYOffest, ES3Type_float.Instance);
			writer.WriteProperty("DefaultIcon", data.DefaultIcon, ES3UserType_TextureResourceReference.Instance);
			// TriggerDatas nests a list of RoomRuleModuleTriggerData, the class handled by another
			// serializer in this file, and the list serializer comes from ES3TypeMgr.
			writer.WriteProperty("TriggerDatas", data.TriggerDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoomRuleModuleTriggerData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.RuleModuleTrigger data = (MOD.RuleModuleTrigger)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DefaultRoomCover":
						data.DefaultRoomCover = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "CoverYOffest":
						// CoverYOffest is read as a single-precision float to match the float
						// serializer used on write.
						data.CoverYOffest = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "DefaultIcon":
						data.DefaultIcon = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "TriggerDatas":
						data.TriggerDatas = reader.Read<System.Collections.Generic.List<RoomRuleModuleTriggerData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.RuleModuleTrigger data = new MOD.RuleModuleTrigger();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_RuleModuleTriggerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs the RuleModuleTrigger serializer constructed first so its Instance is not null.
		/// </summary>
		public ES3UserType_MOD_RuleModuleTriggerArray() : base(typeof(MOD.RuleModuleTrigger[]), ES3UserType_MOD_RuleModuleTrigger.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"IsRoomScenario",
		"Data"
	})]
	public class ES3UserType_MOD_ScenarioConfig : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_ScenarioConfig() : base(typeof(MOD.ScenarioConfig))
		{
			Instance = this;
			priority = 1;
		}
		// Data is written with ES3UserType_MOD_ScenarioData.Instance, declared further down this
		// file. Declaration order does not matter; what matters is whether that constructor has
		// run before this write.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.ScenarioConfig data = (MOD.ScenarioConfig)obj;
			
			writer.WriteProperty("IsRoomScenario", data.IsRoomScenario, ES3Type_bool.Instance);
			writer.WriteProperty("Data", data.Data, ES3UserType_MOD_ScenarioData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.ScenarioConfig data = (MOD.ScenarioConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsRoomScenario":
						data.IsRoomScenario = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Data":
						// Data is read through the ScenarioData serializer passed explicitly,
						// which builds a new ScenarioData through its parameterless-constructor
						// overload.
						data.Data = reader.Read<MOD.ScenarioConfig.ScenarioData>(ES3UserType_MOD_ScenarioData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.ScenarioConfig data = new MOD.ScenarioConfig();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_ScenarioConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_ScenarioConfig.Instance to be set first.
		/// </summary>
		public ES3UserType_MOD_ScenarioConfigArray() : base(typeof(MOD.ScenarioConfig[]), ES3UserType_MOD_ScenarioConfig.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"Key",
		"Checks",
		"Value"
	})]
	public class ES3UserType_MOD_ScenarioContentData : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_ScenarioContentData() : base(typeof(MOD.ScenarioConfig.ScenarioContentData))
		{
			Instance = this;
			priority = 1;
		}
		// A content entry holds the string Key, the Checks list of BaseBranchCheck and a localized
		// Value. It is the innermost level of ScenarioConfig, then ScenarioData, then
		// ScenarioContentData.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.ScenarioConfig.ScenarioContentData data = (MOD.ScenarioConfig.ScenarioContentData)obj;
			
			writer.WriteProperty("Key", data.Key, ES3Type_string.Instance);
			writer.WriteProperty("Checks", data.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
			writer.WriteProperty("Value", data.Value, ES3UserType_LocalizationKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.ScenarioConfig.ScenarioContentData data = (MOD.ScenarioConfig.ScenarioContentData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						data.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Checks":
						// Checks is read without an explicit serializer, so the reader resolves
						// List<BaseBranchCheck> itself.
						data.Checks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
						break;
					case "Value":
						data.Value = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			MOD.ScenarioConfig.ScenarioContentData data = new MOD.ScenarioConfig.ScenarioContentData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_ScenarioContentDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_MOD_ScenarioContentData.Instance already being assigned.
		/// </summary>
		public ES3UserType_MOD_ScenarioContentDataArray() : base(typeof(MOD.ScenarioConfig.ScenarioContentData[]), ES3UserType_MOD_ScenarioContentData.Instance)
		{
			Instance = this;
		}
	}
	
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]
	{
		"ScenarioTitle",
		"ScenarioDescriptions"
	})]
	public class ES3UserType_MOD_ScenarioData : ES3ObjectType
	{
		public static ES3Type Instance;
		public ES3UserType_MOD_ScenarioData() : base(typeof(MOD.ScenarioConfig.ScenarioData))
		{
			Instance = this;
			priority = 1;
		}
		// Writes the localized ScenarioTitle and then ScenarioDescriptions, a list of
		// ScenarioContentData entries whose serializer ES3TypeMgr supplies.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			MOD.ScenarioConfig.ScenarioData data = (MOD.ScenarioConfig.ScenarioData)obj;
			
			writer.WriteProperty("ScenarioTitle", data.ScenarioTitle, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("ScenarioDescriptions", data.ScenarioDescriptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ScenarioConfig.ScenarioContentData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			MOD.ScenarioConfig.ScenarioData data = (MOD.ScenarioConfig.ScenarioData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ScenarioTitle":
						data.ScenarioTitle = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "ScenarioDescriptions":
						// The list type named here matches the one looked up in WriteObject, so
						// written descriptions read back as ScenarioContentData entries.
						data.ScenarioDescriptions = reader.Read<System.Collections.Generic.List<ScenarioConfig.ScenarioContentData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
			
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// ScenarioConfig's Data property also reaches this overload, so each loaded
			// ScenarioConfig gets its own new ScenarioData instance.
			MOD.ScenarioConfig.ScenarioData data = new MOD.ScenarioConfig.ScenarioData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}


	public class ES3UserType_MOD_ScenarioDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Last array type in the file; like the others, it needs ES3UserType_MOD_ScenarioData
		/// constructed first.
		/// </summary>
		public ES3UserType_MOD_ScenarioDataArray() : base(typeof(MOD.ScenarioConfig.ScenarioData[]), ES3UserType_MOD_ScenarioData.Instance)
		{
			Instance = this;
		}
	}
}
