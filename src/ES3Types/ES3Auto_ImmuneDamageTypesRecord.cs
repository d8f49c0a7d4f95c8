/*
 * Converts one ImmuneDamageTypesRecord, nested in ImmuneDamageTypesData, to and from ten named
 * properties: a string key, four bools, three lists and two ints. WriteObject and the keyed
 * ReadObject must stay paired name by name. ReadObject<T>(reader) creates a record with its
 * parameterless constructor and fills it, so absent keys leave constructor defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SourceKey", "OnlyImmuEnemyDamage", "DamageTypes", "ReduceTypes", "ReduceRoleTypes", "ImmuneMaxDamage", "ImmuneFall", "IsRangeLimit", "MaxRangeValue", "RangeResult")]
	public class ES3UserType_ImmuneDamageTypesRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ImmuneDamageTypesRecord() : base(typeof(ImmuneDamageTypesData.ImmuneDamageTypesRecord))
		{ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ImmuneDamageTypesData.ImmuneDamageTypesRecord)obj;
			
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
			writer.WriteProperty("OnlyImmuEnemyDamage", instance.OnlyImmuEnemyDamage, ES3Type_bool.Instance);
			// DamageTypes is a list of enums, so it goes through a list serializer resolved from
			// the closed type rather than through ES3Type_enum directly.
			writer.WriteProperty("DamageTypes", instance.DamageTypes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.EDamageType>)));
			writer.WriteProperty("ReduceTypes", instance.ReduceTypes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.DamageReductionData>)));
			writer.WriteProperty("ReduceRoleTypes", instance.ReduceRoleTypes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.RoleReductionData>)));
			writer.WriteProperty("ImmuneMaxDamage", instance.ImmuneMaxDamage, ES3Type_bool.Instance);
			writer.WriteProperty("ImmuneFall", instance.ImmuneFall, ES3Type_bool.Instance);
			writer.WriteProperty("IsRangeLimit", instance.IsRangeLimit, ES3Type_bool.Instance);
			// MaxRangeValue and RangeResult are stored as 32-bit ints and read back with
			// Read<Int32>. Changing either member's type means changing the write serializer and
			// the read call together.
			writer.WriteProperty("MaxRangeValue", instance.MaxRangeValue, ES3Type_int.Instance);
			writer.WriteProperty("RangeResult", instance.RangeResult, ES3Type_int.Instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ImmuneDamageTypesData.ImmuneDamageTypesRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OnlyImmuEnemyDamage":
						instance.OnlyImmuEnemyDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageTypes":
						// The three list reads pass no serializer; the reader derives one from the
						// generic argument, which must match the type used on write.
						instance.DamageTypes = reader.Read<System.Collections.Generic.List<Game.SkillData.EDamageType>>();
						break;
					case "ReduceTypes":
						instance.ReduceTypes = reader.Read<System.Collections.Generic.List<MOD.DamageReductionData>>();
						break;
					case "ReduceRoleTypes":
						instance.ReduceRoleTypes = reader.Read<System.Collections.Generic.List<MOD.RoleReductionData>>();
						break;
					case "ImmuneMaxDamage":
						instance.ImmuneMaxDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ImmuneFall":
						instance.ImmuneFall = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsRangeLimit":
						instance.IsRangeLimit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxRangeValue":
						instance.MaxRangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RangeResult":
						instance.RangeResult = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// An unknown key's value is consumed, so the remaining keys still read
						// correctly.
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The record is created empty and then filled, so data holding only SourceKey leaves
			// the other nine members at their constructor values.
			var instance = new ImmuneDamageTypesData.ImmuneDamageTypesRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ImmuneDamageTypesRecordArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// ES3UserType_ImmuneDamageTypesRecord.Instance must be set before this array serializer is
		/// built.
		/// </summary>
		public ES3UserType_ImmuneDamageTypesRecordArray() : base(typeof(ImmuneDamageTypesData.ImmuneDamageTypesRecord[]), ES3UserType_ImmuneDamageTypesRecord.Instance)
		{
			Instance = this;
		}
	}
}
