/*
 * Converts NpcRoleData to and from Easy Save 3 data as a set of named properties. WriteObject
 * writes each member under a string key, choosing a serializer either from another type's static
 * Instance or by asking ES3TypeMgr for the member's declared type. The two ReadObject overloads
 * work as a pair: the parameterless one builds an empty NpcRoleData and hands it to the other,
 * which fills fields by matching each stored key against a switch. The array type at the bottom
 * takes its element serializer from ES3UserType_NpcRoleData.Instance, so the element type must be
 * constructed before the array type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;

namespace ES3Types
{
// Tells Unity's managed code stripping to keep this class even though nothing may reference it
// directly in code.
[UnityEngine.Scripting.Preserve]
[ES3PropertiesAttribute(new string[]{"Id", "IsCustomRole", "HideState", "AI", "Custom_ModelRes", "Custom_HeadIcon", "Custom_RoleModelName", "Custom_ModelReference", "Custom_IconReference", "OverrideAvatarReference", "DefaultAvatarReference", "Custom_Name", "Custom_Name_Key", "Custom_Name_KeyData", "RandomNameKey", "_cacheNameKeyData", "RoleMythicalItemDatas", "CareerUnlockRecord", "Custom_CareerName", "Custom_CareerNameKeyData", "Custom_ProfessionId", "RoleType", "RoleTags", "Gold", "Luck", "Hp", "Mp", "San", "AutoRecoverHp", "AutoRecoverMp", "Bullet", "Armor", "Parts", "AlertDis", "ActionSpeed", "MoonLightStone", "ExtraDodgeValue", "MaxDodgeValue", "ExtraSpeed", "AbnormalState", "_lifeState", "AdditionalExperienceTraitLimit", "Attribute", "SystemAttribute", "BuffList", "ImmuneBuffData", "ImmuneDamageData", "SwitchCostData", "RelationPassList", "ProfessionIds", "RoleSkills", "BattleSkills", "MagicSkills", "StrikeBackSkill", "DamageBonus", "BaseWeapon", "Weapons", "Equips", "BagItems", "Traits", "TraitSwitch", "FixedDiceResults", "BeDamageChangePercentData", "CauseDamageChangePercentData", "DisableBuffsData", "DisableOverlayBuffData", "NoConsumeLuckCount", "MagicUnlockRecord", "MagicSkipCostCount", "MaxSanLimit", "NeedUnlockAllOption", "AttackExtraDice", "ExtraDamageData", "BattleSkillFixedResultData", "ExploreSkillFixedResultData", "BattleSkillSkipDiceCheckData", "OverrideConceptTraitEffect", "CanReduceSanInExplore", "DiceBorderDataList", "HpBottomLimit", "SanBottomLimit", "FixedDamageTypeData", "DisableRewardAndPunishDiceDatas", "AdditionalBattleSuccessGetItemData", "CommonExDice", "CurrentSanExDice", "DodgeExDice", "RoleLibraryKey", "RoleSaveStr"})]
	public class ES3UserType_NpcRoleData : ES3ObjectType
	{
		// Shared handle to this serializer, null until the constructor below runs. The array type
		// reads it in its constructor, and each new construction replaces the stored reference, so
		// the most recently built object is the one seen afterwards.
		public static ES3Type Instance = null;

		// Registers this object as the shared Instance as soon as it exists and sets the inherited
		// priority field to 1; the type handled is fixed to NpcRoleData through the base
		// constructor.
		public ES3UserType_NpcRoleData() : base(typeof(NpcRoleData)){ Instance = this; priority = 1;}


		// Emits every serialized member of one NpcRoleData, one WriteProperty call each, in a
		// fixed order. The key strings here must match the case labels in ReadObject exactly,
		// because reading matches by name: a key written here with no matching case is skipped on
		// load, and its value is lost. The cast below throws InvalidCastException if obj is not an
		// NpcRoleData.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (NpcRoleData)obj;
			
			// Simple values (int, bool, enum, string, float) use the library's built-in
			// serializers through their static Instance fields.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IsCustomRole", instance.IsCustomRole, ES3Type_bool.Instance);
			writer.WriteProperty("HideState", instance.HideState, ES3Type_enum.Instance);
			// AI has no dedicated static serializer, so ES3TypeMgr is asked for one keyed on the
			// declared type BattleBaseAI. The lookup happens on every write.
			writer.WriteProperty("AI", instance.AI, ES3Internal.ES3TypeMgr.GetES3Type(typeof(global::Game.Role.AI.BattleBaseAI)));
			writer.WriteProperty("Custom_ModelRes", instance.Custom_ModelRes, ES3Type_string.Instance);
			writer.WriteProperty("Custom_HeadIcon", instance.Custom_HeadIcon, ES3Type_string.Instance);
			writer.WriteProperty("Custom_RoleModelName", instance.Custom_RoleModelName, ES3Type_string.Instance);
			// Resource references use their own user-type serializers; these calls depend on those
			// classes having set their static Instance before a save runs.
			writer.WriteProperty("Custom_ModelReference", instance.Custom_ModelReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("Custom_IconReference", instance.Custom_IconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("OverrideAvatarReference", instance.OverrideAvatarReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("DefaultAvatarReference", instance.DefaultAvatarReference, ES3UserType_TextureResourceReference.Instance);
			// The custom name is stored three ways, as a plain string, a key string and a
			// LocalizationKeyData. Each is written under its own key and read back on its own.
			writer.WriteProperty("Custom_Name", instance.Custom_Name, ES3Type_string.Instance);
			writer.WriteProperty("Custom_Name_Key", instance.Custom_Name_Key, ES3Type_string.Instance);
			writer.WriteProperty("Custom_Name_KeyData", instance.Custom_Name_KeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("RandomNameKey", instance.RandomNameKey, ES3Type_string.Instance);
			// Generic lists have no static serializer here, so each list type is looked up through
			// ES3TypeMgr by its closed generic type, for example List<MythicalGradeData>.
			writer.WriteProperty("RoleMythicalItemDatas", instance.RoleMythicalItemDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MythicalGradeData>)));
			writer.WriteProperty("CareerUnlockRecord", instance.CareerUnlockRecord, ES3UserType_MOD_CareerUnlockRecord.Instance);
			writer.WriteProperty("Custom_CareerName", instance.Custom_CareerName, ES3Type_string.Instance);
			writer.WriteProperty("Custom_CareerNameKeyData", instance.Custom_CareerNameKeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Custom_ProfessionId", instance.Custom_ProfessionId, ES3Type_int.Instance);
			writer.WriteProperty("RoleType", instance.RoleType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleTags", instance.RoleTags, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ERoleTag>)));
			writer.WriteProperty("Gold", instance.Gold, ES3Type_float.Instance);
			// Every VariableData<int> member (Luck, Hp, Mp, San, the auto-recover values, Armor,
			// the dodge and speed values and AdditionalExperienceTraitLimit) goes through the same
			// manager lookup, one lookup per property.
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
			// Enums share the generic ES3Type_enum serializer; on read, the concrete enum type
			// comes from the generic argument of Read.
			writer.WriteProperty("AbnormalState", instance.AbnormalState, ES3Type_enum.Instance);
			// The key keeps the field's leading underscore. The read switch uses the identical
			// string, so changing one side alone would leave _lifeState unread.
			writer.WriteProperty("_lifeState", instance._lifeState, ES3Type_enum.Instance);
			writer.WriteProperty("AdditionalExperienceTraitLimit", instance.AdditionalExperienceTraitLimit, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<int>)));
			// Attribute and SystemAttribute are nested objects written through their own user
			// types, so their contents follow whatever layout those types use.
			writer.WriteProperty("Attribute", instance.Attribute, ES3UserType_BaseAttribute.Instance);
			writer.WriteProperty("SystemAttribute", instance.SystemAttribute, ES3UserType_SystemAttribute.Instance);
			writer.WriteProperty("BuffList", instance.BuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BuffData>)));
			writer.WriteProperty("ImmuneBuffData", instance.ImmuneBuffData, ES3UserType_ImmuneBuffsData.Instance);
			writer.WriteProperty("ImmuneDamageData", instance.ImmuneDamageData, ES3UserType_ImmuneDamageTypesData.Instance);
			writer.WriteProperty("SwitchCostData", instance.SwitchCostData, ES3UserType_SwitchCostTypesData.Instance);
			writer.WriteProperty("RelationPassList", instance.RelationPassList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<string>)));
			writer.WriteProperty("ProfessionIds", instance.ProfessionIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<int>)));
			writer.WriteProperty("RoleSkills", instance.RoleSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<RoleSkill>)));
			writer.WriteProperty("BattleSkills", instance.BattleSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.BattleSkillData>)));
			writer.WriteProperty("MagicSkills", instance.MagicSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.MagicSkillData>)));
			// The single StrikeBackSkill uses the BattleSkillData user type directly, while the
			// BattleSkills list above goes through a manager lookup for List<BattleSkillData>.
			writer.WriteProperty("StrikeBackSkill", instance.StrikeBackSkill, ES3UserType_Game_SkillData_BattleSkillData.Instance);
			// DamageBonus is looked up by type through the manager like the lists, not taken from
			// a static Instance.
			writer.WriteProperty("DamageBonus", instance.DamageBonus, ES3Internal.ES3TypeMgr.GetES3Type(typeof(DiceValueData)));
			// BaseWeapon is one item written with the item serializer, while Weapons, Equips and
			// BagItems below are lists of the same item type.
			writer.WriteProperty("BaseWeapon", instance.BaseWeapon, ES3UserType_MOD_Dynamic_Item.Instance);
			writer.WriteProperty("Weapons", instance.Weapons, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Item>)));
			writer.WriteProperty("Equips", instance.Equips, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Item>)));
			writer.WriteProperty("BagItems", instance.BagItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Item>)));
			writer.WriteProperty("Traits", instance.Traits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Trait>)));
			writer.WriteProperty("TraitSwitch", instance.TraitSwitch, ES3UserType_TraitSwitchRecord.Instance);
			writer.WriteProperty("FixedDiceResults", instance.FixedDiceResults, ES3UserType_MOD_FixedDiceResultData.Instance);
			// Both damage-percent members share one serializer; only their keys tell them apart in
			// the saved data.
			writer.WriteProperty("BeDamageChangePercentData", instance.BeDamageChangePercentData, ES3UserType_DamageChangePercentData.Instance);
			writer.WriteProperty("CauseDamageChangePercentData", instance.CauseDamageChangePercentData, ES3UserType_DamageChangePercentData.Instance);
			writer.WriteProperty("DisableBuffsData", instance.DisableBuffsData, ES3UserType_DisableBuffsData.Instance);
			writer.WriteProperty("DisableOverlayBuffData", instance.DisableOverlayBuffData, ES3UserType_DisableOverlayBuffData.Instance);
			writer.WriteProperty("NoConsumeLuckCount", instance.NoConsumeLuckCount, ES3Type_int.Instance);
			writer.WriteProperty("MagicUnlockRecord", instance.MagicUnlockRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.MagicUnlockData>)));
			writer.WriteProperty("MagicSkipCostCount", instance.MagicSkipCostCount, ES3Type_int.Instance);
			writer.WriteProperty("MaxSanLimit", instance.MaxSanLimit, ES3Type_int.Instance);
			writer.WriteProperty("NeedUnlockAllOption", instance.NeedUnlockAllOption, ES3Type_bool.Instance);
			// AttackExtraDice and the three ExDice members further down all use the
			// DiceVariableData serializer under separate keys.
			writer.WriteProperty("AttackExtraDice", instance.AttackExtraDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("ExtraDamageData", instance.ExtraDamageData, ES3UserType_CommonDamageExtraData.Instance);
			writer.WriteProperty("BattleSkillFixedResultData", instance.BattleSkillFixedResultData, ES3UserType_BattleSkillFixedResultData.Instance);
			writer.WriteProperty("ExploreSkillFixedResultData", instance.ExploreSkillFixedResultData, ES3UserType_ExploreSkillFixedResultData.Instance);
			writer.WriteProperty("BattleSkillSkipDiceCheckData", instance.BattleSkillSkipDiceCheckData, ES3UserType_BattleSkillSkipDiceCheckData.Instance);
			writer.WriteProperty("OverrideConceptTraitEffect", instance.OverrideConceptTraitEffect, ES3UserType_OverrideConceptTraitEffectData.Instance);
			writer.WriteProperty("CanReduceSanInExplore", instance.CanReduceSanInExplore, ES3UserType_VariableBool.Instance);
			writer.WriteProperty("DiceBorderDataList", instance.DiceBorderDataList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<DiceBorderChangeData>)));
			// HP and SAN bottom limits share the AttributeBottomLimitData serializer and are told
			// apart only by key.
			writer.WriteProperty("HpBottomLimit", instance.HpBottomLimit, ES3UserType_AttributeBottomLimitData.Instance);
			writer.WriteProperty("SanBottomLimit", instance.SanBottomLimit, ES3UserType_AttributeBottomLimitData.Instance);
			writer.WriteProperty("FixedDamageTypeData", instance.FixedDamageTypeData, ES3UserType_FixedDamageTypeData.Instance);
			writer.WriteProperty("DisableRewardAndPunishDiceDatas", instance.DisableRewardAndPunishDiceDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<DisableRewardAndPunishDiceData>)));
			writer.WriteProperty("AdditionalBattleSuccessGetItemData", instance.AdditionalBattleSuccessGetItemData, ES3UserType_AdditionalBattleSuccessGetItemData.Instance);
			writer.WriteProperty("CommonExDice", instance.CommonExDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("CurrentSanExDice", instance.CurrentSanExDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("DodgeExDice", instance.DodgeExDice, ES3UserType_DiceVariableData.Instance);
			// The two strings that identify the role's library entry and saved string come last;
			// order makes no difference on read because loading matches by key.
			writer.WriteProperty("RoleLibraryKey", instance.RoleLibraryKey, ES3Type_string.Instance);
			writer.WriteProperty("RoleSaveStr", instance.RoleSaveStr, ES3Type_string.Instance);
		}

		// Fills an existing NpcRoleData from the reader. Members whose key is absent from the data
		// keep whatever value obj already holds; when called from the overload below that is the
		// NpcRoleData constructor's value. If a key appears twice, the later value overwrites the
		// earlier one.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (NpcRoleData)obj;
			// Stored keys are processed in stored order, so the order of writes in WriteObject
			// does not matter. Each branch either reads or skips the value belonging to the
			// current key before the loop moves on to the next name.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						// Reads with an explicit serializer mirror the ones used in WriteObject,
						// so each value is decoded the same way it was encoded.
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsCustomRole":
						instance.IsCustomRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "HideState":
						// The enum serializer is shared, so the generic argument ERoleHideState is
						// what fixes the result type.
						instance.HideState = reader.Read<global::ERoleHideState>(ES3Type_enum.Instance);
						break;
					case "AI":
						// No serializer is passed here, so the reader resolves one for
						// BattleBaseAI itself, matching the manager lookup used when writing.
						instance.AI = reader.Read<global::Game.Role.AI.BattleBaseAI>();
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
						instance.Custom_ModelReference = reader.Read<global::PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "Custom_IconReference":
						instance.Custom_IconReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "OverrideAvatarReference":
						instance.OverrideAvatarReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "DefaultAvatarReference":
						instance.DefaultAvatarReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "Custom_Name":
						instance.Custom_Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_Name_Key":
						instance.Custom_Name_Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_Name_KeyData":
						instance.Custom_Name_KeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "RandomNameKey":
						instance.RandomNameKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleMythicalItemDatas":
						// Lists are read without an explicit serializer; the reader resolves the
						// list type from the generic argument, in step with the GetES3Type lookups
						// on the write side.
						instance.RoleMythicalItemDatas = reader.Read<System.Collections.Generic.List<MythicalGradeData>>();
						break;
					case "CareerUnlockRecord":
						instance.CareerUnlockRecord = reader.Read<global::MOD.CareerUnlockRecord>(ES3UserType_MOD_CareerUnlockRecord.Instance);
						break;
					case "Custom_CareerName":
						instance.Custom_CareerName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Custom_CareerNameKeyData":
						instance.Custom_CareerNameKeyData = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Custom_ProfessionId":
						instance.Custom_ProfessionId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RoleType":
						instance.RoleType = reader.Read<global::ERoleType>(ES3Type_enum.Instance);
						break;
					case "RoleTags":
						instance.RoleTags = reader.Read<System.Collections.Generic.List<ERoleTag>>();
						break;
					case "Gold":
						instance.Gold = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Luck":
						// VariableData<int> members are read without a serializer argument, the
						// counterpart of the per-property manager lookup used for them in
						// WriteObject.
						instance.Luck = reader.Read<VariableData<int>>();
						break;
					case "Hp":
						instance.Hp = reader.Read<VariableData<int>>();
						break;
					case "Mp":
						instance.Mp = reader.Read<VariableData<int>>();
						break;
					case "San":
						instance.San = reader.Read<VariableData<int>>();
						break;
					case "AutoRecoverHp":
						instance.AutoRecoverHp = reader.Read<VariableData<int>>();
						break;
					case "AutoRecoverMp":
						instance.AutoRecoverMp = reader.Read<VariableData<int>>();
						break;
					case "Bullet":
						instance.Bullet = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Armor":
						instance.Armor = reader.Read<VariableData<int>>();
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
						instance.ExtraDodgeValue = reader.Read<VariableData<int>>();
						break;
					case "MaxDodgeValue":
						instance.MaxDodgeValue = reader.Read<VariableData<int>>();
						break;
					case "ExtraSpeed":
						instance.ExtraSpeed = reader.Read<VariableData<int>>();
						break;
					case "AbnormalState":
						instance.AbnormalState = reader.Read<global::EAbnormalState>(ES3Type_enum.Instance);
						break;
					case "_lifeState":
						// Matches the underscored key written for _lifeState; the value is decoded
						// as ELifeState.
						instance._lifeState = reader.Read<global::ELifeState>(ES3Type_enum.Instance);
						break;
					case "AdditionalExperienceTraitLimit":
						instance.AdditionalExperienceTraitLimit = reader.Read<VariableData<int>>();
						break;
					case "Attribute":
						// Nested attribute objects are decoded by their own user types and replace
						// the instance's current Attribute object.
						instance.Attribute = reader.Read<global::BaseAttribute>(ES3UserType_BaseAttribute.Instance);
						break;
					case "SystemAttribute":
						instance.SystemAttribute = reader.Read<global::SystemAttribute>(ES3UserType_SystemAttribute.Instance);
						break;
					case "BuffList":
						instance.BuffList = reader.Read<System.Collections.Generic.List<global::BuffData>>();
						break;
					case "ImmuneBuffData":
						instance.ImmuneBuffData = reader.Read<global::ImmuneBuffsData>(ES3UserType_ImmuneBuffsData.Instance);
						break;
					case "ImmuneDamageData":
						instance.ImmuneDamageData = reader.Read<global::ImmuneDamageTypesData>(ES3UserType_ImmuneDamageTypesData.Instance);
						break;
					case "SwitchCostData":
						instance.SwitchCostData = reader.Read<global::SwitchCostTypesData>(ES3UserType_SwitchCostTypesData.Instance);
						break;
					case "RelationPassList":
						instance.RelationPassList = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "ProfessionIds":
						instance.ProfessionIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "RoleSkills":
						instance.RoleSkills = reader.Read<System.Collections.Generic.List<global::RoleSkill>>();
						break;
					case "BattleSkills":
						instance.BattleSkills = reader.Read<System.Collections.Generic.List<Game.SkillData.BattleSkillData>>();
						break;
					case "MagicSkills":
						instance.MagicSkills = reader.Read<System.Collections.Generic.List<Game.SkillData.MagicSkillData>>();
						break;
					case "StrikeBackSkill":
						// StrikeBackSkill is read with the same BattleSkillData user type used to
						// write it, not through a list lookup.
						instance.StrikeBackSkill = reader.Read<Game.SkillData.BattleSkillData>(ES3UserType_Game_SkillData_BattleSkillData.Instance);
						break;
					case "DamageBonus":
						// DamageBonus is resolved by type, matching the manager lookup used when
						// it was written.
						instance.DamageBonus = reader.Read<global::DiceValueData>();
						break;
					case "BaseWeapon":
						// BaseWeapon uses the single-item serializer; the three item lists that
						// follow are resolved as List<MOD_Dynamic_Item>.
						instance.BaseWeapon = reader.Read<global::MOD_Dynamic_Item>(ES3UserType_MOD_Dynamic_Item.Instance);
						break;
					case "Weapons":
						instance.Weapons = reader.Read<System.Collections.Generic.List<global::MOD_Dynamic_Item>>();
						break;
					case "Equips":
						instance.Equips = reader.Read<System.Collections.Generic.List<global::MOD_Dynamic_Item>>();
						break;
					case "BagItems":
						instance.BagItems = reader.Read<System.Collections.Generic.List<global::MOD_Dynamic_Item>>();
						break;
					case "Traits":
						instance.Traits = reader.Read<System.Collections.Generic.List<global::MOD_Dynamic_Trait>>();
						break;
					case "TraitSwitch":
						instance.TraitSwitch = reader.Read<global::TraitSwitchRecord>(ES3UserType_TraitSwitchRecord.Instance);
						break;
					case "FixedDiceResults":
						instance.FixedDiceResults = reader.Read<global::MOD.FixedDiceResultData>(ES3UserType_MOD_FixedDiceResultData.Instance);
						break;
					case "BeDamageChangePercentData":
						// The two damage-percent members decode through the same serializer, and
						// the case label alone decides which field receives the value.
						instance.BeDamageChangePercentData = reader.Read<global::DamageChangePercentData>(ES3UserType_DamageChangePercentData.Instance);
						break;
					case "CauseDamageChangePercentData":
						instance.CauseDamageChangePercentData = reader.Read<global::DamageChangePercentData>(ES3UserType_DamageChangePercentData.Instance);
						break;
					case "DisableBuffsData":
						instance.DisableBuffsData = reader.Read<global::DisableBuffsData>(ES3UserType_DisableBuffsData.Instance);
						break;
					case "DisableOverlayBuffData":
						instance.DisableOverlayBuffData = reader.Read<global::DisableOverlayBuffData>(ES3UserType_DisableOverlayBuffData.Instance);
						break;
					case "NoConsumeLuckCount":
						instance.NoConsumeLuckCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MagicUnlockRecord":
						instance.MagicUnlockRecord = reader.Read<System.Collections.Generic.List<global::MOD.MagicUnlockData>>();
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
						instance.AttackExtraDice = reader.Read<global::DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "ExtraDamageData":
						instance.ExtraDamageData = reader.Read<global::CommonDamageExtraData>(ES3UserType_CommonDamageExtraData.Instance);
						break;
					case "BattleSkillFixedResultData":
						instance.BattleSkillFixedResultData = reader.Read<global::BattleSkillFixedResultData>(ES3UserType_BattleSkillFixedResultData.Instance);
						break;
					case "ExploreSkillFixedResultData":
						instance.ExploreSkillFixedResultData = reader.Read<global::ExploreSkillFixedResultData>(ES3UserType_ExploreSkillFixedResultData.Instance);
						break;
					case "BattleSkillSkipDiceCheckData":
						instance.BattleSkillSkipDiceCheckData = reader.Read<global::BattleSkillSkipDiceCheckData>(ES3UserType_BattleSkillSkipDiceCheckData.Instance);
						break;
					case "OverrideConceptTraitEffect":
						instance.OverrideConceptTraitEffect = reader.Read<global::OverrideConceptTraitEffectData>(ES3UserType_OverrideConceptTraitEffectData.Instance);
						break;
					case "CanReduceSanInExplore":
						// CanReduceSanInExplore is a VariableBool object rather than a plain bool,
						// so it is read through its own user type.
						instance.CanReduceSanInExplore = reader.Read<global::VariableBool>(ES3UserType_VariableBool.Instance);
						break;
					case "DiceBorderDataList":
						instance.DiceBorderDataList = reader.Read<System.Collections.Generic.List<global::DiceBorderChangeData>>();
						break;
					case "HpBottomLimit":
						// HP and SAN bottom limits are both decoded as AttributeBottomLimitData;
						// only the case label routes each to its field.
						instance.HpBottomLimit = reader.Read<global::AttributeBottomLimitData>(ES3UserType_AttributeBottomLimitData.Instance);
						break;
					case "SanBottomLimit":
						instance.SanBottomLimit = reader.Read<global::AttributeBottomLimitData>(ES3UserType_AttributeBottomLimitData.Instance);
						break;
					case "FixedDamageTypeData":
						instance.FixedDamageTypeData = reader.Read<global::FixedDamageTypeData>(ES3UserType_FixedDamageTypeData.Instance);
						break;
					case "DisableRewardAndPunishDiceDatas":
						instance.DisableRewardAndPunishDiceDatas = reader.Read<System.Collections.Generic.List<global::DisableRewardAndPunishDiceData>>();
						break;
					case "AdditionalBattleSuccessGetItemData":
						instance.AdditionalBattleSuccessGetItemData = reader.Read<global::AdditionalBattleSuccessGetItemData>(ES3UserType_AdditionalBattleSuccessGetItemData.Instance);
						break;
					case "CommonExDice":
						// The three ExDice values and AttackExtraDice share the DiceVariableData
						// serializer, as on the write side.
						instance.CommonExDice = reader.Read<global::DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "CurrentSanExDice":
						instance.CurrentSanExDice = reader.Read<global::DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "DodgeExDice":
						instance.DodgeExDice = reader.Read<global::DiceVariableData>(ES3UserType_DiceVariableData.Instance);
						break;
					case "RoleLibraryKey":
						instance.RoleLibraryKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleSaveStr":
						instance.RoleSaveStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any key with no case, such as a member that WriteObject no longer emits,
						// is skipped so that the reader stays positioned at the next property and
						// loading can go on.
						reader.Skip();
						break;
				}
			}
		}
		// Entry point when no existing object is supplied. It builds a fresh NpcRoleData with its
		// parameterless constructor, fills it through the overload above, and returns it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The new object's constructor values stay in place for every key the saved data
			// lacks.
			var instance = new NpcRoleData();
			// Filling is delegated so that both overloads share a single property-matching switch.
			ReadObject<T>(reader, instance);
			return instance;
		}
	}



	/// <summary>
	/// Serializer for NpcRoleData[] that handles each element with the NpcRoleData serializer.
	/// </summary>
	public class ES3UserType_NpcRoleDataArray : ES3ArrayType
	{
		/// <summary>
		/// Shared handle to the array serializer; it stays null until the constructor runs and is
		/// replaced by each later construction.
		/// </summary>
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is whatever ES3UserType_NpcRoleData.Instance holds at this
		/// moment, so the NpcRoleData serializer has to be constructed first or the base receives
		/// null.
		/// </summary>
		public ES3UserType_NpcRoleDataArray() : base(typeof(NpcRoleData[]), ES3UserType_NpcRoleData.Instance)
		{
			// Publishes this array serializer through the static field once the base has been set
			// up with its element type.
			Instance = this;
		}
	}
}
