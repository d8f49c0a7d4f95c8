/*
 * Writes and reads MOD.Buff_AdditionalDamageOption for Easy Save as fourteen named properties:
 * five booleans, five enum lists, two ints and two strings. WriteObject writes all fourteen in the
 * order of the ES3Properties list. ReadObject matches each stored name to its field with a switch
 * and skips unknown names, and the one-argument ReadObject supplies a newly constructed object for
 * it to fill. The array type serializes arrays of these options through this type's Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "IsRemove", "IsGetDamage", "DamageSourceLimits", "WeaponTypeLimits", "DamageAttrLimits", "AttackTypeLimits", "DamageTypeLimits", "UseAllyCount", "RatioByBuffLayer", "RatioByCrazyTrait", "MaxRatio", "BuffId", "StrValue", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AdditionalDamageOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AdditionalDamageOption() : base(typeof(MOD.Buff_AdditionalDamageOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AdditionalDamageOption)obj;
			
			writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
			writer.WriteProperty("IsGetDamage", instance.IsGetDamage, ES3Type_bool.Instance);
			// Each of the five limit lists looks up the serializer for its own element type from
			// ES3TypeMgr.
			writer.WriteProperty("DamageSourceLimits", instance.DamageSourceLimits, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EDamageSourceType>)));
			writer.WriteProperty("WeaponTypeLimits", instance.WeaponTypeLimits, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.EWeaponType>)));
			writer.WriteProperty("DamageAttrLimits", instance.DamageAttrLimits, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EDamageAttr>)));
			writer.WriteProperty("AttackTypeLimits", instance.AttackTypeLimits, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.EAttackType>)));
			writer.WriteProperty("DamageTypeLimits", instance.DamageTypeLimits, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.EDamageType>)));
			// UseAllyCount, RatioByBuffLayer and RatioByCrazyTrait are separate booleans, each
			// stored under its own name.
			writer.WriteProperty("UseAllyCount", instance.UseAllyCount, ES3Type_bool.Instance);
			writer.WriteProperty("RatioByBuffLayer", instance.RatioByBuffLayer, ES3Type_bool.Instance);
			writer.WriteProperty("RatioByCrazyTrait", instance.RatioByCrazyTrait, ES3Type_bool.Instance);
			// MaxRatio and BuffId are stored as 32-bit ints via ES3Type_int and read back with the
			// same serializer.
			writer.WriteProperty("MaxRatio", instance.MaxRatio, ES3Type_int.Instance);
			writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
			writer.WriteProperty("StrValue", instance.StrValue, ES3Type_string.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AdditionalDamageOption)obj;
            // Assignment order follows the stream, not this switch. For example, a stream holding
            // BuffId 3 then IsRemove true sets those two fields and leaves the other twelve at
            // their constructor defaults.
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsRemove":
						instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsGetDamage":
						instance.IsGetDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageSourceLimits":
						instance.DamageSourceLimits = reader.Read<System.Collections.Generic.List<EDamageSourceType>>();
						break;
					case "WeaponTypeLimits":
						instance.WeaponTypeLimits = reader.Read<System.Collections.Generic.List<MOD.EWeaponType>>();
						break;
					case "DamageAttrLimits":
						instance.DamageAttrLimits = reader.Read<System.Collections.Generic.List<EDamageAttr>>();
						break;
					case "AttackTypeLimits":
						instance.AttackTypeLimits = reader.Read<System.Collections.Generic.List<Game.SkillData.EAttackType>>();
						break;
					case "DamageTypeLimits":
						instance.DamageTypeLimits = reader.Read<System.Collections.Generic.List<Game.SkillData.EDamageType>>();
						break;
					case "UseAllyCount":
						instance.UseAllyCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RatioByBuffLayer":
						instance.RatioByBuffLayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RatioByCrazyTrait":
						instance.RatioByCrazyTrait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxRatio":
						instance.MaxRatio = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BuffId":
						instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "StrValue":
						instance.StrValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// A value under an unrecognised name is skipped, so saves carrying extra
					// properties still load the fields this type knows.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Only the parameterless constructor is used, so any field the stream lacks keeps the
			// default that constructor sets.
			var instance = new MOD.Buff_AdditionalDamageOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AdditionalDamageOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read when this constructor runs, so the element
		/// type has to be constructed first.
		/// </summary>
		public ES3UserType_MOD_Buff_AdditionalDamageOptionArray() : base(typeof(MOD.Buff_AdditionalDamageOption[]), ES3UserType_MOD_Buff_AdditionalDamageOption.Instance)
		{
			Instance = this;
		}
	}
}
