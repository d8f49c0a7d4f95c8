/*
 * Lets Easy Save write and read MOD.AdditionalDamageData as twelve named properties: two strings,
 * five lists of enum values, three booleans and two ints. The handler for each list is fetched
 * from ES3TypeMgr by list type on every write. Reads pass no handler and let the reader resolve
 * one for the same list type. Reading assigns each known name it finds and skips the others. The
 * array handler reuses this one's Instance for AdditionalDamageData[].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;
using Game.SkillData;

namespace ES3Types
{
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[] { "SourceKey", "SourceLimits", "WeaponTypeLimits", "DamageAttrLimits", "AttackTypeLimits", "DamageTypeLimits", "UseAllyCount", "UseBuffLayer", "UseCrazyTraitCount", "MaxRatio", "BuffId", "StrValue" })]
public class ES3UserType_MOD_AdditionalDamageData : ES3ObjectType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AdditionalDamageData() : base(typeof(MOD.AdditionalDamageData))
	{
		Instance = this;
		priority = 1;
	}

	
	protected override void WriteObject(object obj, ES3Writer writer)
	{
		var instance = (MOD.AdditionalDamageData)obj;
		writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		// The five list properties are written in the order of the attribute list, and a null list
		// is passed to its handler unchanged.
		writer.WriteProperty("SourceLimits", instance.SourceLimits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::EDamageSourceType>)));
		writer.WriteProperty("WeaponTypeLimits", instance.WeaponTypeLimits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.EWeaponType>)));
		writer.WriteProperty("DamageAttrLimits", instance.DamageAttrLimits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::EDamageAttr>)));
		writer.WriteProperty("AttackTypeLimits", instance.AttackTypeLimits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EAttackType>)));
		writer.WriteProperty("DamageTypeLimits", instance.DamageTypeLimits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<EDamageType>)));
		writer.WriteProperty("UseAllyCount", instance.UseAllyCount, ES3Type_bool.Instance);
		writer.WriteProperty("UseBuffLayer", instance.UseBuffLayer, ES3Type_bool.Instance);
		writer.WriteProperty("UseCrazyTraitCount", instance.UseCrazyTraitCount, ES3Type_bool.Instance);
		// MaxRatio and BuffId are stored and restored as plain ints with whatever value they hold.
		writer.WriteProperty("MaxRatio", instance.MaxRatio, ES3Type_int.Instance);
		writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
		writer.WriteProperty("StrValue", instance.StrValue, ES3Type_string.Instance);
	}

	// Each list case assigns the whole list read from the stream, so it replaces the instance's
	// existing list rather than merging into it.
	protected override void ReadObject<T>(ES3Reader reader, object obj)
	{
		var instance = (MOD.AdditionalDamageData)obj;
		foreach(var propertyName in reader.Properties)
		{
			switch(propertyName)
			{
				case "SourceKey":
					instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
					break;
				case "SourceLimits":
					instance.SourceLimits = reader.Read<System.Collections.Generic.List<global::EDamageSourceType>>();
					break;
				case "WeaponTypeLimits":
					instance.WeaponTypeLimits = reader.Read<System.Collections.Generic.List<MOD.EWeaponType>>();
					break;
				case "DamageAttrLimits":
					instance.DamageAttrLimits = reader.Read<System.Collections.Generic.List<global::EDamageAttr>>();
					break;
				case "AttackTypeLimits":
					// EAttackType is named without a qualifier here, so it resolves through C#'s
					// usual lookup of the enclosing namespaces and this file's using directives.
					instance.AttackTypeLimits = reader.Read<System.Collections.Generic.List<EAttackType>>();
					break;
				case "DamageTypeLimits":
					instance.DamageTypeLimits = reader.Read<System.Collections.Generic.List<EDamageType>>();
					break;
				case "UseAllyCount":
					instance.UseAllyCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "UseBuffLayer":
					instance.UseBuffLayer = reader.Read<System.Boolean>(ES3Type_bool.Instance);
					break;
				case "UseCrazyTraitCount":
					instance.UseCrazyTraitCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
				default:
					reader.Skip();
					break;
			}
		}
	}

	protected override object ReadObject<T>(ES3Reader reader)
	{
		// Properties that older data lacks keep the values set by AdditionalDamageData's
		// parameterless constructor.
		var instance = new MOD.AdditionalDamageData();
		ReadObject<T>(reader, instance);
		return instance;
	}
}

/// <summary>
/// Takes ES3UserType_MOD_AdditionalDamageData.Instance when constructed, so that handler must
/// already exist.
/// </summary>
public class ES3UserType_MOD_AdditionalDamageDataArray : ES3ArrayType
{
	public static ES3Type Instance;

	public ES3UserType_MOD_AdditionalDamageDataArray() : base(typeof(MOD.AdditionalDamageData[]), ES3UserType_MOD_AdditionalDamageData.Instance)
	{
		Instance = this;
	}
}
}
