/*
 * An Easy Save 3 serializer for MOD.WeaponConfigData, an object made of enums, bool flags, int
 * counts, localization keys, nested damage and defense records, and several lists. WriteObject
 * emits each field under a fixed string key. ReadObject assigns fields back as their keys arrive,
 * in any order. Scalars use the built-in enum, bool and int serializers. Damage, Def and the two
 * description fields delegate to other user serializers through their static Instance fields.
 * Lists are resolved by their generic type through ES3TypeMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"WeaponTypes", "CheckSkill", "UniteCheckSkill", "DiceCheckType", "ResultCheckType", "DoubleWeapon", "TargetSelect", "AttackType", "DifferentRondom", "RandomCount", "AttackCount", "ContinuousAttackCount", "Damage", "NeedReloadEffect", "ReloadEffect", "ShowConfirmEquipPopup", "ConfirmEquipDesc", "InfoDatas", "EnableOverrideDesc", "OverrideDesc", "Arrts", "Skills", "Def"})]
	public class ES3UserType_MOD_WeaponConfigData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_WeaponConfigData() : base(typeof(MOD.WeaponConfigData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.WeaponConfigData)obj;
			
			// Lists have no fixed serializer field here, so their serializer is looked up from
			// ES3TypeMgr by typeof(List<...>) each time an object is written.
			writer.WriteProperty("WeaponTypes", instance.WeaponTypes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.EWeaponType>)));
			writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("UniteCheckSkill", instance.UniteCheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("DiceCheckType", instance.DiceCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("ResultCheckType", instance.ResultCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("DoubleWeapon", instance.DoubleWeapon, ES3Type_bool.Instance);
			writer.WriteProperty("TargetSelect", instance.TargetSelect, ES3Type_enum.Instance);
			writer.WriteProperty("AttackType", instance.AttackType, ES3Type_enum.Instance);
			// "DifferentRondom" is the stored key as spelled. Data already saved uses it, so
			// changing the string would leave that value unreadable from those saves.
			writer.WriteProperty("DifferentRondom", instance.DifferentRondom, ES3Type_bool.Instance);
			writer.WriteProperty("RandomCount", instance.RandomCount, ES3Type_int.Instance);
			writer.WriteProperty("AttackCount", instance.AttackCount, ES3Type_int.Instance);
			writer.WriteProperty("ContinuousAttackCount", instance.ContinuousAttackCount, ES3Type_int.Instance);
			// Writing Damage and Def relies on ES3UserType_MOD_DamageData and
			// ES3UserType_MOD_DefenseData having already set their Instance fields.
			writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
			writer.WriteProperty("NeedReloadEffect", instance.NeedReloadEffect, ES3Type_bool.Instance);
			writer.WriteProperty("ReloadEffect", instance.ReloadEffect, ES3Type_int.Instance);
			writer.WriteProperty("ShowConfirmEquipPopup", instance.ShowConfirmEquipPopup, ES3Type_bool.Instance);
			// ConfirmEquipDesc and OverrideDesc both go through the LocalizationItemKeyData
			// serializer. The related flags ShowConfirmEquipPopup and EnableOverrideDesc are
			// stored as separate bools.
			writer.WriteProperty("ConfirmEquipDesc", instance.ConfirmEquipDesc, ES3UserType_LocalizationItemKeyData.Instance);
			writer.WriteProperty("InfoDatas", instance.InfoDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ItemConfigInfoData>)));
			writer.WriteProperty("EnableOverrideDesc", instance.EnableOverrideDesc, ES3Type_bool.Instance);
			writer.WriteProperty("OverrideDesc", instance.OverrideDesc, ES3UserType_LocalizationItemKeyData.Instance);
			// "Arrts" is the stored key as spelled. It has to stay identical in WriteObject and in
			// the read case.
			writer.WriteProperty("Arrts", instance.Arrts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ChangeAttrData>)));
			writer.WriteProperty("Skills", instance.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ChangeSkillData>)));
			writer.WriteProperty("Def", instance.Def, ES3UserType_MOD_DefenseData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.WeaponConfigData)obj;
			// Example: data holding only "Damage" and "AttackCount" assigns those two fields.
			// DoubleWeapon, the lists and every other field keep the values they had before the
			// read.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "WeaponTypes":
						// With only the generic argument given, the reader picks the list
						// serializer from the type. This mirrors the GetES3Type lookup used when
						// writing.
						instance.WeaponTypes = reader.Read<System.Collections.Generic.List<MOD.EWeaponType>>();
						break;
					case "CheckSkill":
						instance.CheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "UniteCheckSkill":
						instance.UniteCheckSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "DiceCheckType":
						instance.DiceCheckType = reader.Read<EDiceCheckType>(ES3Type_enum.Instance);
						break;
					case "ResultCheckType":
						instance.ResultCheckType = reader.Read<EDiceResultCheckType>(ES3Type_enum.Instance);
						break;
					case "DoubleWeapon":
						instance.DoubleWeapon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetSelect":
						instance.TargetSelect = reader.Read<ETargetSelect>(ES3Type_enum.Instance);
						break;
					case "AttackType":
						// The enum serializer is shared by every enum field. The generic argument,
						// here Game.SkillData.EAttackType, fixes which enum type the read returns.
						instance.AttackType = reader.Read<Game.SkillData.EAttackType>(ES3Type_enum.Instance);
						break;
					case "DifferentRondom":
						instance.DifferentRondom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RandomCount":
						instance.RandomCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AttackCount":
						instance.AttackCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ContinuousAttackCount":
						instance.ContinuousAttackCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Damage":
						// The nested DamageData is read as a whole and replaces the field rather
						// than being merged into an existing value.
						instance.Damage = reader.Read<MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
						break;
					case "NeedReloadEffect":
						instance.NeedReloadEffect = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ReloadEffect":
						instance.ReloadEffect = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ShowConfirmEquipPopup":
						instance.ShowConfirmEquipPopup = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfirmEquipDesc":
						instance.ConfirmEquipDesc = reader.Read<global::LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "InfoDatas":
						instance.InfoDatas = reader.Read<System.Collections.Generic.List<MOD.ItemConfigInfoData>>();
						break;
					case "EnableOverrideDesc":
						instance.EnableOverrideDesc = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "OverrideDesc":
						instance.OverrideDesc = reader.Read<global::LocalizationItemKeyData>(ES3UserType_LocalizationItemKeyData.Instance);
						break;
					case "Arrts":
						instance.Arrts = reader.Read<System.Collections.Generic.List<MOD.ChangeAttrData>>();
						break;
					case "Skills":
						instance.Skills = reader.Read<System.Collections.Generic.List<MOD.ChangeSkillData>>();
						break;
					case "Def":
						instance.Def = reader.Read<MOD.DefenseData>(ES3UserType_MOD_DefenseData.Instance);
						break;
					default:
						// Skipping unknown keys lets data that holds extra properties still load
						// the fields this serializer knows.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates a WeaponConfigData with its parameterless constructor, then fills it through
			// the overload above.
			var instance = new MOD.WeaponConfigData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_WeaponConfigDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from ES3UserType_MOD_WeaponConfigData.Instance at
		/// construction, so that class must already exist.
		/// </summary>
		public ES3UserType_MOD_WeaponConfigDataArray() : base(typeof(MOD.WeaponConfigData[]), ES3UserType_MOD_WeaponConfigData.Instance)
		{
			Instance = this;
		}
	}
}
