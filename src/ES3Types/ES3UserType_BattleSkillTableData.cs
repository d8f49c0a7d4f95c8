/*
 * Converts MOD.BattleSkillTableData to and from ES3 save data, storing each field as one named
 * property. WriteObject writes every field under a fixed key with a matching ES3Type. The two
 * ReadObject overloads read those keys back: one fills an existing instance, and the other creates
 * a fresh one and hands it to the first. The static Instance fields of this class and its array
 * companion are set by their constructors, and the array constructor reads the element class's
 * Instance, so the element serializer must be constructed first. Keys are the only link between
 * writer and reader, so a key renamed on one side only is skipped on load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.Scripting;
using MOD;
using Game;
using UnityWeld.Binding;
using GamePlayEvent;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// PreserveAttribute keeps Unity's code stripping from removing this class. The
	/// ES3PropertiesAttribute list names the same keys that WriteObject writes, in the same order.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Id", "Name", "IsOverrideName", "OverrideNames", "Description", "EffectDesc", "Comment", "IsMonster", "ShowPriority", "SkillType", "ActionType", "TriggerWeaponType", "IsMachiningSkill", "IsUseItem", "CannotBeCancelled", "HideInSkillSelectList", "CanShowInUnselectSkillList", "UseCustomIcon", "BattleSkillIcon", "BattleSkillIconReference", "MonsterSkillIcon", "MonsterSkillIconReference", "UseCustomSkillElementIcon", "CustomSkillElementIconPath", "CustomSkillElementIconReference", "ShowCheck", "AnyCheckReach", "UseItemTargetType", "TargetSelectDatas", "UseWeaponSelectCount", "MaxSelectCount", "NeedDice", "UseWeaponDiceConfig", "DiceType", "DiceCheckType", "ResultCheckType", "UseWeaponAttackEffectType", "UseCustomAttackEffectType", "UseThrowItemEffectType", "AttackEffectType", "IgnoreSelfDice", "IgnoreTargetDice", "DiceConfig", "SkillValue", "NeedDamage", "DirectDamage", "UseWeaponDamage", "CustomDamage", "DamageValueType", "IsCritical", "DamageRatio", "DisableOffhandWeapon", "EffectList", "BindingCharacter", "BindingHero", "BindingCharacterId", "BindingCharacters", "BindingDataList", "EditorSheetKey" })]
	public class ES3UserType_MOD_BattleSkillTableData : ES3ObjectType
	{
		// Holds the most recently constructed serializer for BattleSkillTableData. It stays null
		// until the constructor runs, and the array type below reads it when the array type is
		// built.
		public static ES3Type Instance = null;

		// Passes the handled type to ES3ObjectType, then stores itself as the shared Instance and
		// sets priority to 1.
		public ES3UserType_MOD_BattleSkillTableData() : base(typeof(MOD.BattleSkillTableData)){ Instance = this; priority = 1;}

		
		// Writes every field, 59 in all, as a name-value pair, each with the ES3Type for its
		// declared type. No write is conditional, so flags such as UseCustomIcon or NeedDice do
		// not stop the fields that depend on them from being saved as well.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast assumes only BattleSkillTableData objects reach this serializer; any other
			// object type would throw InvalidCastException here.
			var instance = (MOD.BattleSkillTableData)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// Name, Description and EffectDesc go through the localization key serializer rather
			// than ES3Type_string, so their stored shape is decided by that type's own serializer.
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationBattleSkillKeyData.Instance);
			writer.WriteProperty("IsOverrideName", instance.IsOverrideName, ES3Type_bool.Instance);
			// Lists are not given a static Instance here, so ES3TypeMgr.GetES3Type looks one up by
			// the closed List type on every write. ShowCheck, TargetSelectDatas, EffectList and
			// BindingDataList follow the same pattern.
			writer.WriteProperty("OverrideNames", instance.OverrideNames, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.OverrideBattleSkillNameData>)));
			writer.WriteProperty("Description", instance.Description, ES3UserType_LocalizationBattleSkillKeyData.Instance);
			writer.WriteProperty("EffectDesc", instance.EffectDesc, ES3UserType_LocalizationBattleSkillKeyData.Instance);
			writer.WriteProperty("Comment", instance.Comment, ES3Type_string.Instance);
			writer.WriteProperty("IsMonster", instance.IsMonster, ES3Type_bool.Instance);
			writer.WriteProperty("ShowPriority", instance.ShowPriority, ES3Type_int.Instance);
			// All enum fields share ES3Type_enum.Instance on write. The concrete enum type is
			// supplied only on read, through the generic argument of reader.Read.
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("ActionType", instance.ActionType, ES3Type_enum.Instance);
			writer.WriteProperty("TriggerWeaponType", instance.TriggerWeaponType, ES3Type_enum.Instance);
			writer.WriteProperty("IsMachiningSkill", instance.IsMachiningSkill, ES3Type_bool.Instance);
			writer.WriteProperty("IsUseItem", instance.IsUseItem, ES3Type_bool.Instance);
			writer.WriteProperty("CannotBeCancelled", instance.CannotBeCancelled, ES3Type_bool.Instance);
			writer.WriteProperty("HideInSkillSelectList", instance.HideInSkillSelectList, ES3Type_bool.Instance);
			writer.WriteProperty("CanShowInUnselectSkillList", instance.CanShowInUnselectSkillList, ES3Type_bool.Instance);
			writer.WriteProperty("UseCustomIcon", instance.UseCustomIcon, ES3Type_bool.Instance);
			writer.WriteProperty("BattleSkillIcon", instance.BattleSkillIcon, ES3Type_string.Instance);
			// Each icon is stored twice, as a string and as a TextureResourceReference, and both
			// are written whatever UseCustomIcon holds.
			writer.WriteProperty("BattleSkillIconReference", instance.BattleSkillIconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("MonsterSkillIcon", instance.MonsterSkillIcon, ES3Type_string.Instance);
			writer.WriteProperty("MonsterSkillIconReference", instance.MonsterSkillIconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("UseCustomSkillElementIcon", instance.UseCustomSkillElementIcon, ES3Type_bool.Instance);
			writer.WriteProperty("CustomSkillElementIconPath", instance.CustomSkillElementIconPath, ES3Type_string.Instance);
			writer.WriteProperty("CustomSkillElementIconReference", instance.CustomSkillElementIconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("ShowCheck", instance.ShowCheck, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck>)));
			writer.WriteProperty("AnyCheckReach", instance.AnyCheckReach, ES3Type_bool.Instance);
			writer.WriteProperty("UseItemTargetType", instance.UseItemTargetType, ES3Type_bool.Instance);
			writer.WriteProperty("TargetSelectDatas", instance.TargetSelectDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.TargetSelectData>)));
			writer.WriteProperty("UseWeaponSelectCount", instance.UseWeaponSelectCount, ES3Type_bool.Instance);
			writer.WriteProperty("MaxSelectCount", instance.MaxSelectCount, ES3Type_int.Instance);
			writer.WriteProperty("NeedDice", instance.NeedDice, ES3Type_bool.Instance);
			writer.WriteProperty("UseWeaponDiceConfig", instance.UseWeaponDiceConfig, ES3Type_bool.Instance);
			writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
			writer.WriteProperty("DiceCheckType", instance.DiceCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("ResultCheckType", instance.ResultCheckType, ES3Type_enum.Instance);
			writer.WriteProperty("UseWeaponAttackEffectType", instance.UseWeaponAttackEffectType, ES3Type_bool.Instance);
			writer.WriteProperty("UseCustomAttackEffectType", instance.UseCustomAttackEffectType, ES3Type_bool.Instance);
			writer.WriteProperty("UseThrowItemEffectType", instance.UseThrowItemEffectType, ES3Type_bool.Instance);
			writer.WriteProperty("AttackEffectType", instance.AttackEffectType, ES3Type_enum.Instance);
			writer.WriteProperty("IgnoreSelfDice", instance.IgnoreSelfDice, ES3Type_bool.Instance);
			writer.WriteProperty("IgnoreTargetDice", instance.IgnoreTargetDice, ES3Type_bool.Instance);
			// DiceConfig and CustomDamage are nested objects written through their own ES3UserType
			// serializers, so changes to those types' key lists also change how this record is
			// saved.
			writer.WriteProperty("DiceConfig", instance.DiceConfig, ES3UserType_MOD_DiceCheckConfigData.Instance);
			writer.WriteProperty("SkillValue", instance.SkillValue, ES3Type_int.Instance);
			writer.WriteProperty("NeedDamage", instance.NeedDamage, ES3Type_bool.Instance);
			writer.WriteProperty("DirectDamage", instance.DirectDamage, ES3Type_bool.Instance);
			writer.WriteProperty("UseWeaponDamage", instance.UseWeaponDamage, ES3Type_bool.Instance);
			writer.WriteProperty("CustomDamage", instance.CustomDamage, ES3UserType_MOD_DamageData.Instance);
			writer.WriteProperty("DamageValueType", instance.DamageValueType, ES3Type_enum.Instance);
			writer.WriteProperty("IsCritical", instance.IsCritical, ES3Type_bool.Instance);
			// DamageRatio is the only float field and uses ES3Type_float. Changing its type means
			// changing both this line and the matching read case.
			writer.WriteProperty("DamageRatio", instance.DamageRatio, ES3Type_float.Instance);
			writer.WriteProperty("DisableOffhandWeapon", instance.DisableOffhandWeapon, ES3Type_bool.Instance);
			writer.WriteProperty("EffectList", instance.EffectList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BattleSkillEffectData>)));
			writer.WriteProperty("BindingCharacter", instance.BindingCharacter, ES3Type_bool.Instance);
			writer.WriteProperty("BindingHero", instance.BindingHero, ES3Type_bool.Instance);
			writer.WriteProperty("BindingCharacterId", instance.BindingCharacterId, ES3Type_int.Instance);
			writer.WriteProperty("BindingCharacters", instance.BindingCharacters, ES3Type_bool.Instance);
			writer.WriteProperty("BindingDataList", instance.BindingDataList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BattleSkillBindingCharacterData>)));
			// Any key added after EditorSheetKey needs a matching case in ReadObject, or it is
			// written but skipped on load. It should also be added to the ES3PropertiesAttribute
			// list to keep the two in step.
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		// Fills an existing object from the properties the reader finds, so fields whose keys are
		// absent from the data keep whatever values obj already had. The generic T is not used in
		// the body.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BattleSkillTableData)obj;
			// Properties are matched by name, not by position, so data with keys in another order
			// or with some keys missing still loads. If a key appears twice, the later value
			// overwrites the earlier one.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Name":
						// Reads with the same serializer WriteObject used for this key, so the
						// stored data must be in the form the LocalizationBattleSkillKeyData
						// serializer expects.
						instance.Name = reader.Read<LocalizationBattleSkillKeyData>(ES3UserType_LocalizationBattleSkillKeyData.Instance);
						break;
					case "IsOverrideName":
						instance.IsOverrideName = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "OverrideNames":
						// List reads pass no ES3Type, leaving the reader to resolve one from the
						// generic list type, whereas the write side looks one up explicitly
						// through ES3TypeMgr.
						instance.OverrideNames = reader.Read<System.Collections.Generic.List<MOD.OverrideBattleSkillNameData>>();
						break;
					case "Description":
						instance.Description = reader.Read<LocalizationBattleSkillKeyData>(ES3UserType_LocalizationBattleSkillKeyData.Instance);
						break;
					case "EffectDesc":
						instance.EffectDesc = reader.Read<LocalizationBattleSkillKeyData>(ES3UserType_LocalizationBattleSkillKeyData.Instance);
						break;
					case "Comment":
						instance.Comment = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsMonster":
						instance.IsMonster = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ShowPriority":
						instance.ShowPriority = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SkillType":
						// The generic argument here must be the field's declared enum type,
						// because ES3Type_enum is the same shared instance for every enum field
						// and does not carry the type itself.
						instance.SkillType = reader.Read<Game.SkillData.ESkillType>(ES3Type_enum.Instance);
						break;
					case "ActionType":
						instance.ActionType = reader.Read<EBattleActionType>(ES3Type_enum.Instance);
						break;
					case "TriggerWeaponType":
						instance.TriggerWeaponType = reader.Read<Game.SkillData.EAttackType>(ES3Type_enum.Instance);
						break;
					case "IsMachiningSkill":
						instance.IsMachiningSkill = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUseItem":
						instance.IsUseItem = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CannotBeCancelled":
						instance.CannotBeCancelled = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "HideInSkillSelectList":
						instance.HideInSkillSelectList = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CanShowInUnselectSkillList":
						instance.CanShowInUnselectSkillList = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseCustomIcon":
						instance.UseCustomIcon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BattleSkillIcon":
						instance.BattleSkillIcon = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BattleSkillIconReference":
						instance.BattleSkillIconReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "MonsterSkillIcon":
						instance.MonsterSkillIcon = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "MonsterSkillIconReference":
						instance.MonsterSkillIconReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "UseCustomSkillElementIcon":
						instance.UseCustomSkillElementIcon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CustomSkillElementIconPath":
						instance.CustomSkillElementIconPath = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CustomSkillElementIconReference":
						instance.CustomSkillElementIconReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "ShowCheck":
						instance.ShowCheck = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck>>();
						break;
					case "AnyCheckReach":
						instance.AnyCheckReach = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseItemTargetType":
						instance.UseItemTargetType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "TargetSelectDatas":
						instance.TargetSelectDatas = reader.Read<System.Collections.Generic.List<MOD.TargetSelectData>>();
						break;
					case "UseWeaponSelectCount":
						instance.UseWeaponSelectCount = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxSelectCount":
						instance.MaxSelectCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NeedDice":
						instance.NeedDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseWeaponDiceConfig":
						instance.UseWeaponDiceConfig = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DiceType":
						instance.DiceType = reader.Read<EDiceType>(ES3Type_enum.Instance);
						break;
					case "DiceCheckType":
						instance.DiceCheckType = reader.Read<EDiceCheckType>(ES3Type_enum.Instance);
						break;
					case "ResultCheckType":
						instance.ResultCheckType = reader.Read<EDiceResultCheckType>(ES3Type_enum.Instance);
						break;
					case "UseWeaponAttackEffectType":
						instance.UseWeaponAttackEffectType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseCustomAttackEffectType":
						instance.UseCustomAttackEffectType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseThrowItemEffectType":
						instance.UseThrowItemEffectType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AttackEffectType":
						instance.AttackEffectType = reader.Read<Game.SkillData.EAttackEffectType>(ES3Type_enum.Instance);
						break;
					case "IgnoreSelfDice":
						instance.IgnoreSelfDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IgnoreTargetDice":
						instance.IgnoreTargetDice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DiceConfig":
						instance.DiceConfig = reader.Read<MOD.DiceCheckConfigData>(ES3UserType_MOD_DiceCheckConfigData.Instance);
						break;
					case "SkillValue":
						instance.SkillValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NeedDamage":
						instance.NeedDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DirectDamage":
						instance.DirectDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "UseWeaponDamage":
						instance.UseWeaponDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CustomDamage":
						instance.CustomDamage = reader.Read<DamageData>(ES3UserType_MOD_DamageData.Instance);
						break;
					case "DamageValueType":
						instance.DamageValueType = reader.Read<EDamageValueType>(ES3Type_enum.Instance);
						break;
					case "IsCritical":
						instance.IsCritical = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "DamageRatio":
						instance.DamageRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "DisableOffhandWeapon":
						instance.DisableOffhandWeapon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EffectList":
						instance.EffectList = reader.Read<System.Collections.Generic.List<MOD.BattleSkillEffectData>>();
						break;
					case "BindingCharacter":
						instance.BindingCharacter = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BindingHero":
						instance.BindingHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BindingCharacterId":
						instance.BindingCharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BindingCharacters":
						instance.BindingCharacters = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "BindingDataList":
						instance.BindingDataList = reader.Read<System.Collections.Generic.List<MOD.BattleSkillBindingCharacterData>>();
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// An unknown key, such as one renamed in WriteObject or written for a field
					// since removed, has its value consumed by reader.Skip(), so reading continues
					// with the next property instead of stopping.
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		// Creates a BattleSkillTableData with its constructor defaults and fills it through the
		// overload above, so any key missing from the data leaves that field's default in place.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BattleSkillTableData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Serializer for BattleSkillTableData[] that uses the element serializer passed to its base
	/// constructor for the array's items.
	/// </summary>
	public class ES3UserType_MOD_BattleSkillTableDataArray : ES3ArrayType
	{
		/// <summary>
		/// Set by the constructor below; null until an instance of this array serializer exists.
		/// </summary>
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MOD_BattleSkillTableData.Instance is read at this moment, so the element
		/// serializer must already have been constructed; otherwise null is passed to the base
		/// class.
		/// </summary>
		public ES3UserType_MOD_BattleSkillTableDataArray() : base(typeof(MOD.BattleSkillTableData[]), ES3UserType_MOD_BattleSkillTableData.Instance)
		{
			Instance = this;
		}
	}
}
