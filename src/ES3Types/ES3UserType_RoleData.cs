/*
 * Saves and loads RoleData objects for Easy Save 3 by writing each field as a named property and
 * reading fields back by name. WriteObject emits the properties in one fixed order, each with a
 * chosen serializer. ReadObject walks whatever property names the stored data holds, assigns each
 * to its matching field and skips names it doesn't know, so stored order doesn't matter and absent
 * entries leave a field untouched. The parameterless ReadObject creates a new RoleData and hands
 * it to the in-place overload. The array type at the end reuses the RoleData serializer for
 * RoleData[] elements, so the RoleData serializer must be constructed first.
 */
using System;
using System.Collections.Generic;
using ES3Types;
using ES3Internal;
using UnityEngine;
namespace ES3Types
{
	// Preserve tells Unity's managed code stripping to keep this class even where nothing refers
	// to it directly. The properties attribute below lists the RoleData member names this
	// serializer is declared to handle.
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Id", "IsCustomRole", "HideState", "AI", "Custom_ModelRes", "Custom_HeadIcon", "Custom_RoleModelName", "Custom_ModelReference", "Custom_IconReference", "OverrideAvatarReference", "DefaultAvatarReference", "Custom_Name", "Custom_Name_Key", "Custom_Name_KeyData", "RandomNameKey", "_cacheNameKeyData", "RoleMythicalItemDatas", "CareerUnlockRecord", "Custom_CareerName", "Custom_CareerNameKeyData", "Custom_ProfessionId", "RoleType", "RoleTags", "Gold", "Luck", "Hp", "Mp", "San", "AutoRecoverHp", "AutoRecoverMp", "Bullet", "Armor", "Parts", "AlertDis", "ActionSpeed", "MoonLightStone", "ExtraDodgeValue", "MaxDodgeValue", "ExtraSpeed", "AbnormalState", "_lifeState", "AdditionalExperienceTraitLimit", "Attribute", "SystemAttribute", "BuffList", "ImmuneBuffData", "ImmuneDamageData", "SwitchCostData", "RelationPassList", "ProfessionIds", "RoleSkills", "BattleSkills", "MagicSkills", "StrikeBackSkill", "DamageBonus", "BaseWeapon", "Weapons", "Equips", "BagItems", "Traits", "TraitSwitch", "FixedDiceResults", "BeDamageChangePercentData", "CauseDamageChangePercentData", "DisableBuffsData", "DisableOverlayBuffData", "NoConsumeLuckCount", "MagicUnlockRecord", "MagicSkipCostCount", "MaxSanLimit", "NeedUnlockAllOption", "AttackExtraDice", "ExtraDamageData", "BattleSkillFixedResultData", "ExploreSkillFixedResultData", "BattleSkillSkipDiceCheckData", "OverrideConceptTraitEffect", "CanReduceSanInExplore", "DiceBorderDataList", "HpBottomLimit", "SanBottomLimit", "FixedDamageTypeData", "DisableRewardAndPunishDiceDatas", "AdditionalBattleSuccessGetItemData", "CommonExDice", "CurrentSanExDice", "DodgeExDice", "RoleLibraryKey", "RoleSaveStr"})]
	public class ES3UserType_RoleData : ES3ObjectType
	{
		// Shared handle to the RoleData serializer. It is null until the constructor has run once,
		// and each later construction overwrites it with the newest object. The array type below
		// reads it when that type is built.
		public static ES3Type Instance = null;

		// Registers RoleData as the handled type through the base constructor, publishes this
		// object through Instance and sets priority to 1. Nothing in this file reads priority; it
		// is left to the Easy Save base classes.
		public ES3UserType_RoleData() : base(typeof(RoleData))
		{ Instance = this; priority = 1;}

		// Writes every field as a name/value pair. Each name string must match its case label in
		// ReadObject exactly. A value saved under a name ReadObject doesn't know falls into the
		// default branch on load and is skipped, which leaves that field at its constructor value.
		// Write order only shapes the layout of the saved data and has no effect on loading.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// A direct cast: any object that isn't a RoleData throws InvalidCastException before
			// anything is written. A null obj passes the cast but fails at the first member access
			// below.
			var instance = (RoleData)obj;
			
			// Primitive fields use shared static serializers such as ES3Type_int.Instance, so no
			// type lookup happens for them.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IsCustomRole", instance.IsCustomRole, ES3Type_bool.Instance);
			// Every enum field (HideState here, and RoleType, AbnormalState and _lifeState further
			// down) goes through the single ES3Type_enum serializer. On load, the concrete enum
			// type comes from the generic argument given to reader.Read.
			writer.WriteProperty("HideState", instance.HideState, ES3Type_enum.Instance);
			// Fields with no dedicated static serializer get one from ES3TypeMgr.GetES3Type, which
			// looks up the serializer by runtime type on every write. This covers this AI object
			// and the generic lists and VariableData fields below.
			writer.WriteProperty("AI", instance.AI, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Game.Role.AI.BattleBaseAI)));
			writer.WriteProperty("Custom_ModelRes", instance.Custom_ModelRes, ES3Type_string.Instance);
			writer.WriteProperty("Custom_HeadIcon", instance.Custom_HeadIcon, ES3Type_string.Instance);
			writer.WriteProperty("Custom_RoleModelName", instance.Custom_RoleModelName, ES3Type_string.Instance);
			// Project types such as resource references use generated ES3UserType serializers
			// through their static Instance fields. This line reads that field at the moment of
			// writing, so it relies on the matching serializer having been constructed already.
			writer.WriteProperty("Custom_ModelReference", instance.Custom_ModelReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("Custom_IconReference", instance.Custom_IconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("OverrideAvatarReference", instance.OverrideAvatarReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("DefaultAvatarReference", instance.DefaultAvatarReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("Custom_Name", instance.Custom_Name, ES3Type_string.Instance);
			writer.WriteProperty("Custom_Name_Key", instance.Custom_Name_Key, ES3Type_string.Instance);
			// Custom_Name_KeyData and Custom_CareerNameKeyData both use the LocalizationKeyData
			// serializer but have distinct keys, so each loads back into its own field.
			writer.WriteProperty("Custom_Name_KeyData", instance.Custom_Name_KeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("RandomNameKey", instance.RandomNameKey, ES3Type_string.Instance);
			// A list is serialized as one value. The element type is part of the closed type
			// passed to GetES3Type, so this line gets a serializer for lists of MythicalGradeData
			// specifically.
			writer.WriteProperty("RoleMythicalItemDatas", instance.RoleMythicalItemDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MythicalGradeData>)));
			writer.WriteProperty("CareerUnlockRecord", instance.CareerUnlockRecord, ES3UserType_MOD_CareerUnlockRecord.Instance);
			writer.WriteProperty("Custom_CareerName", instance.Custom_CareerName, ES3Type_string.Instance);
			writer.WriteProperty("Custom_CareerNameKeyData", instance.Custom_CareerNameKeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Custom_ProfessionId", instance.Custom_ProfessionId, ES3Type_int.Instance);
			writer.WriteProperty("RoleType", instance.RoleType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleTags", instance.RoleTags, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ERoleTag>)));
			// Gold is stored as a float, while counters such as Bullet, Parts and MoonLightStone
			// are stored as int.
			writer.WriteProperty("Gold", instance.Gold, ES3Type_float.Instance);
			// Luck, Hp, Mp, San and the other VariableData<int> fields are each written as a whole
			// object. Their serializer is resolved for the closed generic type VariableData<int>,
			// so the same lookup result serves all of them.
			writer.WriteProperty("Luck", instance.Luck, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("Hp", instance.Hp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("Mp", instance.Mp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("San", instance.San, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("AutoRecoverHp", instance.AutoRecoverHp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("AutoRecoverMp", instance.AutoRecoverMp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("Bullet", instance.Bullet, ES3Type_int.Instance);
			writer.WriteProperty("Armor", instance.Armor, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("Parts", instance.Parts, ES3Type_int.Instance);
			writer.WriteProperty("AlertDis", instance.AlertDis, ES3Type_float.Instance);
			writer.WriteProperty("ActionSpeed", instance.ActionSpeed, ES3Type_float.Instance);
			writer.WriteProperty("MoonLightStone", instance.MoonLightStone, ES3Type_int.Instance);
			writer.WriteProperty("ExtraDodgeValue", instance.ExtraDodgeValue, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("MaxDodgeValue", instance.MaxDodgeValue, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("ExtraSpeed", instance.ExtraSpeed, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			writer.WriteProperty("AbnormalState", instance.AbnormalState, ES3Type_enum.Instance);
			// The saved key keeps the leading underscore of the field name, and ReadObject must
			// match it verbatim.
			writer.WriteProperty("_lifeState", instance._lifeState, ES3Type_enum.Instance);
			writer.WriteProperty("AdditionalExperienceTraitLimit", instance.AdditionalExperienceTraitLimit, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			// Attribute and SystemAttribute are nested objects with their own user-type
			// serializers, so their inner fields are written by those serializers, not here.
			writer.WriteProperty("Attribute", instance.Attribute, ES3UserType_BaseAttribute.Instance);
			writer.WriteProperty("SystemAttribute", instance.SystemAttribute, ES3UserType_SystemAttribute.Instance);
			writer.WriteProperty("BuffList", instance.BuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BuffData>)));
			writer.WriteProperty("ImmuneBuffData", instance.ImmuneBuffData, ES3UserType_ImmuneBuffsData.Instance);
			writer.WriteProperty("ImmuneDamageData", instance.ImmuneDamageData, ES3UserType_ImmuneDamageTypesData.Instance);
			writer.WriteProperty("SwitchCostData", instance.SwitchCostData, ES3UserType_SwitchCostTypesData.Instance);
			writer.WriteProperty("RelationPassList", instance.RelationPassList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("ProfessionIds", instance.ProfessionIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("RoleSkills", instance.RoleSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoleSkill>)));
			writer.WriteProperty("BattleSkills", instance.BattleSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<Game.SkillData.BattleSkillData>)));
			writer.WriteProperty("MagicSkills", instance.MagicSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<Game.SkillData.MagicSkillData>)));
			// StrikeBackSkill is a single BattleSkillData and passes the element serializer
			// directly. BattleSkills above is the list form and is resolved through GetES3Type.
			writer.WriteProperty("StrikeBackSkill", instance.StrikeBackSkill, ES3UserType_Game_SkillData_BattleSkillData.Instance);
			writer.WriteProperty("DamageBonus", instance.DamageBonus, ES3Internal.ES3TypeMgr.GetES3Type(typeof(DiceValueData)));
			// BaseWeapon is one item. Weapons, Equips and BagItems below are separate lists of the
			// same item type, each under its own key, so they load back into distinct lists.
			writer.WriteProperty("BaseWeapon", instance.BaseWeapon, ES3UserType_MOD_Dynamic_Item.Instance);
			writer.WriteProperty("Weapons", instance.Weapons, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD_Dynamic_Item>)));
			writer.WriteProperty("Equips", instance.Equips, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD_Dynamic_Item>)));
			writer.WriteProperty("BagItems", instance.BagItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD_Dynamic_Item>)));
			writer.WriteProperty("Traits", instance.Traits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD_Dynamic_Trait>)));
			writer.WriteProperty("TraitSwitch", instance.TraitSwitch, ES3UserType_TraitSwitchRecord.Instance);
			writer.WriteProperty("FixedDiceResults", instance.FixedDiceResults, ES3UserType_MOD_FixedDiceResultData.Instance);
			// The taken-damage and caused-damage percent data share one serializer type. Only the
			// key tells them apart, so swapping these names would swap the two values on load.
			writer.WriteProperty("BeDamageChangePercentData", instance.BeDamageChangePercentData, ES3UserType_DamageChangePercentData.Instance);
			writer.WriteProperty("CauseDamageChangePercentData", instance.CauseDamageChangePercentData, ES3UserType_DamageChangePercentData.Instance);
			writer.WriteProperty("DisableBuffsData", instance.DisableBuffsData, ES3UserType_DisableBuffsData.Instance);
			writer.WriteProperty("DisableOverlayBuffData", instance.DisableOverlayBuffData, ES3UserType_DisableOverlayBuffData.Instance);
			writer.WriteProperty("NoConsumeLuckCount", instance.NoConsumeLuckCount, ES3Type_int.Instance);
			writer.WriteProperty("MagicUnlockRecord", instance.MagicUnlockRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.MagicUnlockData>)));
			writer.WriteProperty("MagicSkipCostCount", instance.MagicSkipCostCount, ES3Type_int.Instance);
			writer.WriteProperty("MaxSanLimit", instance.MaxSanLimit, ES3Type_int.Instance);
			writer.WriteProperty("NeedUnlockAllOption", instance.NeedUnlockAllOption, ES3Type_bool.Instance);
			// AttackExtraDice, CommonExDice, CurrentSanExDice and DodgeExDice all go through the
			// DiceVariableData serializer and differ only by key.
			writer.WriteProperty("AttackExtraDice", instance.AttackExtraDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("ExtraDamageData", instance.ExtraDamageData, ES3UserType_CommonDamageExtraData.Instance);
			writer.WriteProperty("BattleSkillFixedResultData", instance.BattleSkillFixedResultData, ES3UserType_BattleSkillFixedResultData.Instance);
			writer.WriteProperty("ExploreSkillFixedResultData", instance.ExploreSkillFixedResultData, ES3UserType_ExploreSkillFixedResultData.Instance);
			writer.WriteProperty("BattleSkillSkipDiceCheckData", instance.BattleSkillSkipDiceCheckData, ES3UserType_BattleSkillSkipDiceCheckData.Instance);
			writer.WriteProperty("OverrideConceptTraitEffect", instance.OverrideConceptTraitEffect, ES3UserType_OverrideConceptTraitEffectData.Instance);
			// CanReduceSanInExplore is a VariableBool object rather than a plain bool, so it uses
			// its own user-type serializer.
			writer.WriteProperty("CanReduceSanInExplore", instance.CanReduceSanInExplore, ES3UserType_VariableBool.Instance);
			writer.WriteProperty("DiceBorderDataList", instance.DiceBorderDataList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<DiceBorderChangeData>)));
			// HpBottomLimit and SanBottomLimit share the AttributeBottomLimitData serializer,
			// again kept apart only by their keys.
			writer.WriteProperty("HpBottomLimit", instance.HpBottomLimit, ES3UserType_AttributeBottomLimitData.Instance);
			writer.WriteProperty("SanBottomLimit", instance.SanBottomLimit, ES3UserType_AttributeBottomLimitData.Instance);
			writer.WriteProperty("FixedDamageTypeData", instance.FixedDamageTypeData, ES3UserType_FixedDamageTypeData.Instance);
			writer.WriteProperty("DisableRewardAndPunishDiceDatas", instance.DisableRewardAndPunishDiceDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<DisableRewardAndPunishDiceData>)));
			writer.WriteProperty("AdditionalBattleSuccessGetItemData", instance.AdditionalBattleSuccessGetItemData, ES3UserType_AdditionalBattleSuccessGetItemData.Instance);
			writer.WriteProperty("CommonExDice", instance.CommonExDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("CurrentSanExDice", instance.CurrentSanExDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("DodgeExDice", instance.DodgeExDice, ES3UserType_DiceVariableData.Instance);
			// These two strings are the last properties written. A new field needs both a
			// WriteProperty call here and a matching case in ReadObject to survive a save and
			// load.
			writer.WriteProperty("RoleLibraryKey", instance.RoleLibraryKey, ES3Type_string.Instance);
			writer.WriteProperty("RoleSaveStr", instance.RoleSaveStr, ES3Type_string.Instance);
		}

		// Fills an existing RoleData in place, reading stored properties in the order they appear
		// in the data. A property missing from the data leaves its field holding whatever the
		// object already had. A name that appears twice is assigned twice, and the last value
		// wins.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// Same cast rule as WriteObject: obj must be a RoleData. The generic T is not used
			// inside this overload.
			var instance = (RoleData)obj;
			// Yields the stored property names one at a time. Every branch consumes that
			// property's value through Read or Skip, which leaves the reader positioned at the
			// next name.
			foreach(string propertyName in reader.Properties)
			{
				// Matching uses exact, case-sensitive string comparison, so the labels must stay
				// identical to the names passed to WriteProperty.
				switch(propertyName)
				{
					
					case "Id":
						// Value fields are read with the same explicit serializer used on write,
						// and the result is assigned straight to the field.
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsCustomRole":
						instance.IsCustomRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "HideState":
						// The shared enum serializer needs the concrete enum type as the generic
						// argument; that argument is how an ERoleHideState value comes back, not a
						// plain integer.
						instance.HideState = reader.Read<ERoleHideState>(ES3Type_enum.Instance);
						break;
					case "AI":
						// A read without an explicit serializer lets the reader resolve one from
						// the generic argument, mirroring the GetES3Type lookup used for this
						// field on write.
						instance.AI = reader.Read<Game.Role.AI.BattleBaseAI>();
						break;
					case "Custom_ModelRes":
						instance.Custom_ModelRes = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_HeadIcon":
						instance.Custom_HeadIcon = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_RoleModelName":
						instance.Custom_RoleModelName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_ModelReference":
						// Reference fields are reassigned with the objects the read returns.
						// Whatever the field referenced before loading is dropped, not updated.
						instance.Custom_ModelReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "Custom_IconReference":
						instance.Custom_IconReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "OverrideAvatarReference":
						instance.OverrideAvatarReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "DefaultAvatarReference":
						instance.DefaultAvatarReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Custom_Name":
						instance.Custom_Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_Name_Key":
						instance.Custom_Name_Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_Name_KeyData":
						instance.Custom_Name_KeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "RandomNameKey":
						instance.RandomNameKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleMythicalItemDatas":
						// Lists are replaced, not merged: the field receives the list returned by
						// the read, so entries the RoleData held before are no longer reachable
						// through it.
						instance.RoleMythicalItemDatas = reader.Read<System.Collections.Generic.List<MythicalGradeData>>();
						break;
					case "CareerUnlockRecord":
						// The read names the MOD namespace type explicitly, and the MOD_ prefix on
						// the serializer name matches that namespace.
						instance.CareerUnlockRecord = reader.Read<MOD.CareerUnlockRecord>(ES3UserType_MOD_CareerUnlockRecord.Instance);
						break;
					case "Custom_CareerName":
						instance.Custom_CareerName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_CareerNameKeyData":
						instance.Custom_CareerNameKeyData = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Custom_ProfessionId":
						instance.Custom_ProfessionId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoleType":
						instance.RoleType = reader.Read<ERoleType>(ES3Type_enum.Instance);
						break;
					case "RoleTags":
						instance.RoleTags = reader.Read<System.Collections.Generic.List<ERoleTag>>();
						break;
					case "Gold":
						instance.Gold = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Luck":
						// Each VariableData<int> field is reassigned with a newly read object.
						// Code holding the old object keeps the old values.
						instance.Luck = reader.Read<VariableData<System.Int32>>();
						break;
					case "Hp":
						instance.Hp = reader.Read<VariableData<System.Int32>>();
						break;
					case "Mp":
						instance.Mp = reader.Read<VariableData<System.Int32>>();
						break;
					case "San":
						instance.San = reader.Read<VariableData<System.Int32>>();
						break;
					case "AutoRecoverHp":
						instance.AutoRecoverHp = reader.Read<VariableData<System.Int32>>();
						break;
					case "AutoRecoverMp":
						instance.AutoRecoverMp = reader.Read<VariableData<System.Int32>>();
						break;
					case "Bullet":
						instance.Bullet = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Armor":
						instance.Armor = reader.Read<VariableData<System.Int32>>();
						break;
					case "Parts":
						instance.Parts = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AlertDis":
						instance.AlertDis = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "ActionSpeed":
						instance.ActionSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "MoonLightStone":
						instance.MoonLightStone = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ExtraDodgeValue":
						instance.ExtraDodgeValue = reader.Read<VariableData<System.Int32>>();
						break;
					case "MaxDodgeValue":
						instance.MaxDodgeValue = reader.Read<VariableData<System.Int32>>();
						break;
					case "ExtraSpeed":
						instance.ExtraSpeed = reader.Read<VariableData<System.Int32>>();
						break;
					case "AbnormalState":
						instance.AbnormalState = reader.Read<EAbnormalState>(ES3Type_enum.Instance);
						break;
					case "_lifeState":
						// Assigns the underscored field directly, matching the key written in
						// WriteObject.
						instance._lifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "AdditionalExperienceTraitLimit":
						instance.AdditionalExperienceTraitLimit = reader.Read<VariableData<System.Int32>>();
						break;
					case "Attribute":
						// Nested attribute objects are read whole by their own serializers, so
						// their inner values arrive already filled.
						instance.Attribute = reader.Read<BaseAttribute>(ES3UserType_BaseAttribute.Instance);
						break;
					case "SystemAttribute":
						instance.SystemAttribute = reader.Read<SystemAttribute>(ES3UserType_SystemAttribute.Instance);
						break;
					case "BuffList":
						instance.BuffList = reader.Read<System.Collections.Generic.List<BuffData>>();
						break;
					case "ImmuneBuffData":
						instance.ImmuneBuffData = reader.Read<ImmuneBuffsData>(ES3UserType_ImmuneBuffsData.Instance);
						break;
					case "ImmuneDamageData":
						instance.ImmuneDamageData = reader.Read<ImmuneDamageTypesData>(ES3UserType_ImmuneDamageTypesData.Instance);
						break;
					case "SwitchCostData":
						instance.SwitchCostData = reader.Read<SwitchCostTypesData>(ES3UserType_SwitchCostTypesData.Instance);
						break;
					case "RelationPassList":
						instance.RelationPassList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "ProfessionIds":
						instance.ProfessionIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "RoleSkills":
						instance.RoleSkills = reader.Read<System.Collections.Generic.List<RoleSkill>>();
						break;
					case "BattleSkills":
						instance.BattleSkills = reader.Read<System.Collections.Generic.List<Game.SkillData.BattleSkillData>>();
						break;
					case "MagicSkills":
						instance.MagicSkills = reader.Read<System.Collections.Generic.List<Game.SkillData.MagicSkillData>>();
						break;
					case "StrikeBackSkill":
						// Read with the BattleSkillData serializer named explicitly, the same one
						// passed on write.
						instance.StrikeBackSkill = reader.Read<Game.SkillData.BattleSkillData>(ES3UserType_Game_SkillData_BattleSkillData.Instance);
						break;
					case "DamageBonus":
						instance.DamageBonus = reader.Read<DiceValueData>();
						break;
					case "BaseWeapon":
						instance.BaseWeapon = reader.Read<MOD_Dynamic_Item>(ES3UserType_MOD_Dynamic_Item.Instance);
						break;
					case "Weapons":
						// Weapons, Equips and BagItems each resolve the list serializer from the
						// generic argument; an item moved between lists before saving stays in its
						// new list after loading.
						instance.Weapons = reader.Read<System.Collections.Generic.List<MOD_Dynamic_Item>>();
						break;
					case "Equips":
						instance.Equips = reader.Read<System.Collections.Generic.List<MOD_Dynamic_Item>>();
						break;
					case "BagItems":
						instance.BagItems = reader.Read<System.Collections.Generic.List<MOD_Dynamic_Item>>();
						break;
					case "Traits":
						instance.Traits = reader.Read<System.Collections.Generic.List<MOD_Dynamic_Trait>>();
						break;
					case "TraitSwitch":
						instance.TraitSwitch = reader.Read<TraitSwitchRecord>(ES3UserType_TraitSwitchRecord.Instance);
						break;
					case "FixedDiceResults":
						instance.FixedDiceResults = reader.Read<MOD.FixedDiceResultData>(ES3UserType_MOD_FixedDiceResultData.Instance);
						break;
					case "BeDamageChangePercentData":
						// Both damage percent fields read through the same serializer type; only
						// the case label decides which field receives the value.
						instance.BeDamageChangePercentData = reader.Read<DamageChangePercentData>(ES3UserType_DamageChangePercentData.Instance);
						break;
					case "CauseDamageChangePercentData":
						instance.CauseDamageChangePercentData = reader.Read<DamageChangePercentData>(ES3UserType_DamageChangePercentData.Instance);
						break;
					case "DisableBuffsData":
						instance.DisableBuffsData = reader.Read<DisableBuffsData>(ES3UserType_DisableBuffsData.Instance);
						break;
					case "DisableOverlayBuffData":
						instance.DisableOverlayBuffData = reader.Read<DisableOverlayBuffData>(ES3UserType_DisableOverlayBuffData.Instance);
						break;
					case "NoConsumeLuckCount":
						instance.NoConsumeLuckCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MagicUnlockRecord":
						instance.MagicUnlockRecord = reader.Read<System.Collections.Generic.List<MOD.MagicUnlockData>>();
						break;
					case "MagicSkipCostCount":
						instance.MagicSkipCostCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MaxSanLimit":
						instance.MaxSanLimit = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NeedUnlockAllOption":
						instance.NeedUnlockAllOption = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AttackExtraDice":
						instance.AttackExtraDice = reader.Read<DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "ExtraDamageData":
						instance.ExtraDamageData = reader.Read<CommonDamageExtraData>(ES3UserType_CommonDamageExtraData.Instance);
						break;
					case "BattleSkillFixedResultData":
						instance.BattleSkillFixedResultData = reader.Read<BattleSkillFixedResultData>(ES3UserType_BattleSkillFixedResultData.Instance);
						break;
					case "ExploreSkillFixedResultData":
						instance.ExploreSkillFixedResultData = reader.Read<ExploreSkillFixedResultData>(ES3UserType_ExploreSkillFixedResultData.Instance);
						break;
					case "BattleSkillSkipDiceCheckData":
						instance.BattleSkillSkipDiceCheckData = reader.Read<BattleSkillSkipDiceCheckData>(ES3UserType_BattleSkillSkipDiceCheckData.Instance);
						break;
					case "OverrideConceptTraitEffect":
						instance.OverrideConceptTraitEffect = reader.Read<OverrideConceptTraitEffectData>(ES3UserType_OverrideConceptTraitEffectData.Instance);
						break;
					case "CanReduceSanInExplore":
						// Read back as a VariableBool object with the serializer used on write.
						instance.CanReduceSanInExplore = reader.Read<VariableBool>(ES3UserType_VariableBool.Instance);
						break;
					case "DiceBorderDataList":
						instance.DiceBorderDataList = reader.Read<System.Collections.Generic.List<DiceBorderChangeData>>();
						break;
					case "HpBottomLimit":
						instance.HpBottomLimit = reader.Read<AttributeBottomLimitData>(ES3UserType_AttributeBottomLimitData.Instance);
						break;
					case "SanBottomLimit":
						instance.SanBottomLimit = reader.Read<AttributeBottomLimitData>(ES3UserType_AttributeBottomLimitData.Instance);
						break;
					case "FixedDamageTypeData":
						instance.FixedDamageTypeData = reader.Read<FixedDamageTypeData>(ES3UserType_FixedDamageTypeData.Instance);
						break;
					case "DisableRewardAndPunishDiceDatas":
						instance.DisableRewardAndPunishDiceDatas = reader.Read<System.Collections.Generic.List<DisableRewardAndPunishDiceData>>();
						break;
					case "AdditionalBattleSuccessGetItemData":
						instance.AdditionalBattleSuccessGetItemData = reader.Read<AdditionalBattleSuccessGetItemData>(ES3UserType_AdditionalBattleSuccessGetItemData.Instance);
						break;
					case "CommonExDice":
						// The three extra-dice fields are filled independently; a save that lacks
						// one of them leaves that field as it was.
						instance.CommonExDice = reader.Read<DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "CurrentSanExDice":
						instance.CurrentSanExDice = reader.Read<DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "DodgeExDice":
						instance.DodgeExDice = reader.Read<DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "RoleLibraryKey":
						instance.RoleLibraryKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleSaveStr":
						// Last known property. Any case added above must use the exact name string
						// given to WriteProperty.
						instance.RoleSaveStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names fall through to here, including names of fields later renamed
					// or removed from this class. Skip moves past the stored value so the
					// remaining properties still load; the skipped value itself is discarded.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds a new RoleData with its parameterless constructor and fills it, so any property
		// absent from the data keeps the value that constructor sets.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoleData();
			// Delegates to the in-place overload, so both read paths share one property switch.
			ReadObject<T>(reader, instance);
			// Returned as object; T plays no part in choosing what gets constructed.
			return instance;
		}
	}


	/// <summary>
	/// Serializes RoleData[] by pairing Easy Save's array handling with the RoleData element
	/// serializer.
	/// </summary>
	public class ES3UserType_RoleDataArray : ES3ArrayType
	{
		/// <summary>
		/// Set by the constructor, like its counterpart above; null until one array serializer
		/// exists.
		/// </summary>
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_RoleData.Instance is read once, at this point. The RoleData serializer
		/// therefore has to be constructed before this array type, or the array type holds a null
		/// element serializer.
		/// </summary>
		public ES3UserType_RoleDataArray() : base(typeof(RoleData[]), ES3UserType_RoleData.Instance)
		{
			// Publishes this array serializer; a later construction replaces the stored value.
			Instance = this;
		}
	}
}
