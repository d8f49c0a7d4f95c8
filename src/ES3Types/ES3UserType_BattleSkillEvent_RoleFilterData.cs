/*
 * Converts BattleSkillEvent.BattleRoleFilter.RoleFilterData to and from Easy Save 3 data as 26
 * named properties, and registers an array converter for it. WriteObject stores every field under
 * its own string key. Most fields use a fixed ES3Type for int, bool, float or enum, and the two
 * lists use a converter looked up at run time. ReadObject matches each key read from the stream
 * against a case label, assigns that field and skips unmatched keys. The parameterless ReadObject
 * builds a fresh instance and fills it through the two-argument overload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class. The property list
	/// names the same 26 keys, in the same order, that WriteObject emits, so a field added to one
	/// belongs in the other and in ReadObject as well.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("FilterType", "RoleSide", "RoleTypes", "BuffId", "BuffType", "CompareType", "CompareValue", "TraitId", "RoleId", "TraitType", "LifeState", "RoleTag", "CanRemoveBuffs", "Attribute", "Skill", "ExtraAttr", "ValueCompareType", "ValueCompareValue", "CompareWithMaxValue", "MaxValueRatio", "CompareWithSelf", "CompareAttribute", "CompareSkill", "CompareExtraAttr", "EquipItemId", "Not")]
	public class ES3UserType_BattleSkillEvent_RoleFilterData : ES3ObjectType
	{
		/// <summary>
		/// Holds the most recently constructed converter, because each constructor call overwrites
		/// it; the array converter below reads it when that converter is built.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_BattleSkillEvent_RoleFilterData() : base(typeof(BattleSkillEvent.BattleRoleFilter.RoleFilterData))
		{ Instance = this; priority = 1;}

		/// <summary>
		/// The cast throws InvalidCastException if obj is any other type. Every field is written on
		/// each call whatever its value, so a saved object carries all 26 keys.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (BattleSkillEvent.BattleRoleFilter.RoleFilterData)obj;
			
			writer.WriteProperty("FilterType", instance.FilterType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleSide", instance.RoleSide, ES3Type_int.Instance);
			// The list goes through the converter that ES3TypeMgr resolves for List<ERoleType>,
			// not through a fixed Instance field, so the element type's handling comes from the
			// type manager.
			writer.WriteProperty("RoleTypes", instance.RoleTypes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleType>)));
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("BuffType", instance.BuffType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WriteProperty("TraitId", instance.TraitId, ES3Type_int.Instance);
			writer.WriteProperty("RoleId", instance.RoleId, ES3Type_int.Instance);
			writer.WriteProperty("TraitType", instance.TraitType, ES3Type_enum.Instance);
			writer.WriteProperty("LifeState", instance.LifeState, ES3Type_enum.Instance);
			writer.WriteProperty("RoleTag", instance.RoleTag, ES3Type_enum.Instance);
			// CanRemoveBuffs is resolved the same way as RoleTypes, here for List<int>; on read it
			// comes back through the generic path without an explicit converter.
			writer.WriteProperty("CanRemoveBuffs", instance.CanRemoveBuffs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("ValueCompareType", instance.ValueCompareType, ES3Type_enum.Instance);
			writer.WriteProperty("ValueCompareValue", instance.ValueCompareValue, ES3Type_int.Instance);
			writer.WriteProperty("CompareWithMaxValue", instance.CompareWithMaxValue, ES3Type_bool.Instance);
			writer.WriteProperty("MaxValueRatio", instance.MaxValueRatio, ES3Type_float.Instance);
			writer.WriteProperty("CompareWithSelf", instance.CompareWithSelf, ES3Type_bool.Instance);
			writer.WriteProperty("CompareAttribute", instance.CompareAttribute, ES3Type_enum.Instance);
			writer.WriteProperty("CompareSkill", instance.CompareSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CompareExtraAttr", instance.CompareExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("EquipItemId", instance.EquipItemId, ES3Type_int.Instance);
			writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
		}

		/// <summary>
		/// Fills an existing object, so only fields whose keys appear in the stream are assigned
		/// and any other field keeps the value it had before the call. For example, a stream
		/// holding only FilterType and Not changes those two fields and leaves the other 24 as they
		/// were.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (BattleSkillEvent.BattleRoleFilter.RoleFilterData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "FilterType":
						instance.FilterType = reader.Read<BattleSkillEvent.BattleRoleFilter.ERoleFilterType>(ES3Type_enum.Instance);
						break;
					case "RoleSide":
						instance.RoleSide = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoleTypes":
						// No explicit converter is passed, so the reader resolves one from the
						// generic type argument. That argument must stay List<ERoleType> to match
						// what WriteObject stored.
						instance.RoleTypes = reader.Read<System.Collections.Generic.List<ERoleType>>();
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BuffType":
						instance.BuffType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
						break;
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TraitId":
						instance.TraitId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoleId":
						instance.RoleId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "TraitType":
						instance.TraitType = reader.Read<MOD.ETraitType>(ES3Type_enum.Instance);
						break;
					case "LifeState":
						instance.LifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "RoleTag":
						instance.RoleTag = reader.Read<ERoleTag>(ES3Type_enum.Instance);
						break;
					case "CanRemoveBuffs":
						instance.CanRemoveBuffs = reader.Read<System.Collections.Generic.List<System.Int32>>();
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
					case "ValueCompareType":
						// ValueCompareType uses the same MOD.ECompareType as CompareType but is a
						// separate key and field, so each case label has to keep assigning its own
						// field.
						instance.ValueCompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "ValueCompareValue":
						instance.ValueCompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareWithMaxValue":
						instance.CompareWithMaxValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxValueRatio":
						instance.MaxValueRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "CompareWithSelf":
						instance.CompareWithSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CompareAttribute":
						instance.CompareAttribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CompareSkill":
						instance.CompareSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CompareExtraAttr":
						instance.CompareExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "EquipItemId":
						instance.EquipItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Not":
						instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// A key without a case label is skipped, which advances the reader past its
					// value so the loop can continue with the next key.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Builds a new RoleFilterData with its parameterless constructor and fills it, so fields
		/// absent from the stream keep that constructor's values.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new BattleSkillEvent.BattleRoleFilter.RoleFilterData();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BattleSkillEvent_RoleFilterDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element converter's static Instance when this constructor runs; it is null
		/// if the RoleFilterData converter has not been constructed yet.
		/// </summary>
		public ES3UserType_BattleSkillEvent_RoleFilterDataArray() : base(typeof(BattleSkillEvent.BattleRoleFilter.RoleFilterData[]), ES3UserType_BattleSkillEvent_RoleFilterData.Instance)
		{
			Instance = this;
		}
	}
}
