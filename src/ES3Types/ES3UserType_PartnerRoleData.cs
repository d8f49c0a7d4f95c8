/*
 * Saves and loads a PartnerRoleData object through Easy Save 3, keyed by property name.
 * WriteObject emits the object's fields one after another as name/value pairs, pairing each with
 * the ES3Type that encodes it. The populating ReadObject walks the names found in the stream and
 * assigns each matching field on an instance it is given, skipping names it has no case for. The
 * parameterless ReadObject overload builds a fresh PartnerRoleData and passes it to the populating
 * overload, so both load paths share one switch. A saved value comes back only while its string
 * key in WriteObject and its case label in the switch stay identical.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ES3Types;
using UnityEngine.Scripting;

#pragma warning disable
namespace ES3Types
{
    // Preserve tells Unity's managed code stripping to keep this class even when no code names it
    // directly. The ES3Properties attribute lists member names by string. Renaming a field on
    // PartnerRoleData without keeping its string here, in WriteObject and in the switch below in
    // step leaves the three out of agreement.
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"PartnerId","Info","TeamMate","BackupTeamMate","TeamPosTable","InterludeTimePoint","ProcessDatas","ProcessDataIds","NotFinishedRuleModule","Id","IsCustomRole","HideState","AI","Custom_ModelRes","Custom_HeadIcon","Custom_RoleModelName","Custom_ModelReference","Custom_IconReference","OverrideAvatarReference","DefaultAvatarReference","Custom_Name","Custom_Name_Key","Custom_Name_KeyData","RandomNameKey","_cacheNameKeyData","RoleMythicalItemDatas","CareerUnlockRecord","Custom_CareerName","Custom_CareerNameKeyData","Custom_ProfessionId","RoleType","RoleTags","Gold","Luck","Hp","Mp","San","AutoRecoverHp","AutoRecoverMp","Bullet","Armor","Parts","AlertDis","ActionSpeed","MoonLightStone","ExtraDodgeValue","MaxDodgeValue","ExtraSpeed","AbnormalState","_lifeState","AdditionalExperienceTraitLimit","Attribute","SystemAttribute","BuffList","ImmuneBuffData","ImmuneDamageData","SwitchCostData","RelationPassList","ProfessionIds","RoleSkills","BattleSkills","MagicSkills","StrikeBackSkill","DamageBonus","BaseWeapon","Weapons","Equips","BagItems","Traits","TraitSwitch","FixedDiceResults","BeDamageChangePercentData","CauseDamageChangePercentData","DisableBuffsData","DisableOverlayBuffData","NoConsumeLuckCount","MagicUnlockRecord","MagicSkipCostCount","MaxSanLimit","NeedUnlockAllOption","AttackExtraDice","ExtraDamageData","BattleSkillFixedResultData","ExploreSkillFixedResultData","BattleSkillSkipDiceCheckData","OverrideConceptTraitEffect","CanReduceSanInExplore","DiceBorderDataList","HpBottomLimit","SanBottomLimit","FixedDamageTypeData","DisableRewardAndPunishDiceDatas","AdditionalBattleSuccessGetItemData","CommonExDice","CurrentSanExDice","DodgeExDice","RoleLibraryKey","RoleSaveStr"})]
	public class ES3UserType_PartnerRoleData : ES3ObjectType
	{
		// Holds the serializer for PartnerRoleData, following the same pattern this class uses to
		// reach other user types, such as ES3UserType_HeroInfoData.Instance. It stays null until
		// the constructor runs, and each construction overwrites it, so code reading it gets the
		// most recently created object.
		public static ES3Type Instance = null;

		// The base call binds this ES3Type to typeof(PartnerRoleData), so it handles that exact
		// type. The constructor also publishes itself through the static Instance field and sets
		// the inherited priority to 1.
		public ES3UserType_PartnerRoleData() : base(typeof(PartnerRoleData)){ Instance = this; priority = 1;}


		// Writes every saved field of one PartnerRoleData as a named property. The order of the
		// calls sets the order in the output. Reading matches by name, not by position, so
		// reordering these lines does not break loading, but changing a key string does. A value
		// saved under the old string falls into the reader's default case and is skipped.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The direct cast throws InvalidCastException if obj is any type other than
			// PartnerRoleData or a subclass of it.
			var instance = (PartnerRoleData)obj;
			
			// Plain ints, bools, floats and strings use the fixed built-in ES3Type singletons, so
			// no type lookup happens for them.
			writer.WriteProperty("PartnerId", instance.PartnerId, ES3Type_int.Instance);
			// Nested game types with their own serializer are passed that serializer's static
			// Instance, the same pattern this class exposes through its own Instance field.
			writer.WriteProperty("Info", instance.Info, ES3UserType_HeroInfoData.Instance);
			// Generic containers have no fixed serializer field here, so ES3TypeMgr.GetES3Type
			// looks one up from the runtime Type on every write. The matching read calls
			// reader.Read<T>() with no ES3Type and lets the reader resolve it from T. Both
			// TeamMate and BackupTeamMate resolve the same List<string> type.
			writer.WriteProperty("TeamMate", instance.TeamMate, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("BackupTeamMate", instance.BackupTeamMate, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// The whole Dictionary<string, int> is written as one property, so keys and values are
			// saved together under the single name TeamPosTable.
			writer.WriteProperty("TeamPosTable", instance.TeamPosTable, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.String, System.Int32>)));
			writer.WriteProperty("InterludeTimePoint", instance.InterludeTimePoint, ES3Type_int.Instance);
			// ItemProcessData is qualified by the MOD namespace. The read case uses the same
			// qualified type, so the element type written and read agree.
			writer.WriteProperty("ProcessDatas", instance.ProcessDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ItemProcessData>)));
			writer.WriteProperty("ProcessDataIds", instance.ProcessDataIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("NotFinishedRuleModule", instance.NotFinishedRuleModule, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("IsCustomRole", instance.IsCustomRole, ES3Type_bool.Instance);
			// Enums go through the general ES3Type_enum on write. On read, the concrete enum type,
			// here ERoleHideState, is supplied as the type argument instead.
			writer.WriteProperty("HideState", instance.HideState, ES3Type_enum.Instance);
			// The serializer is looked up for the declared base type BattleBaseAI, and the read
			// case asks for that same base type.
			writer.WriteProperty("AI", instance.AI, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Game.Role.AI.BattleBaseAI)));
			writer.WriteProperty("Custom_ModelRes", instance.Custom_ModelRes, ES3Type_string.Instance);
			writer.WriteProperty("Custom_HeadIcon", instance.Custom_HeadIcon, ES3Type_string.Instance);
			writer.WriteProperty("Custom_RoleModelName", instance.Custom_RoleModelName, ES3Type_string.Instance);
			// Unlike the TextureResourceReference fields below, the model reference uses its own
			// PrefabResoureReference serializer. The key keeps the property's exact spelling.
			writer.WriteProperty("Custom_ModelReference", instance.Custom_ModelReference, ES3UserType_PrefabResoureReference.Instance);
			// Custom_IconReference, OverrideAvatarReference and DefaultAvatarReference all share
			// the one ES3UserType_TextureResourceReference instance. Each is still written under
			// its own key, so they load independently.
			writer.WriteProperty("Custom_IconReference", instance.Custom_IconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("OverrideAvatarReference", instance.OverrideAvatarReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("DefaultAvatarReference", instance.DefaultAvatarReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("Custom_Name", instance.Custom_Name, ES3Type_string.Instance);
			writer.WriteProperty("Custom_Name_Key", instance.Custom_Name_Key, ES3Type_string.Instance);
			// Custom_Name_KeyData and Custom_CareerNameKeyData both go through
			// ES3UserType_LocalizationKeyData.Instance, next to the plain string keys saved beside
			// them.
			writer.WriteProperty("Custom_Name_KeyData", instance.Custom_Name_KeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("RandomNameKey", instance.RandomNameKey, ES3Type_string.Instance);
			writer.WriteProperty("RoleMythicalItemDatas", instance.RoleMythicalItemDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MythicalGradeData>)));
			writer.WriteProperty("CareerUnlockRecord", instance.CareerUnlockRecord, ES3UserType_MOD_CareerUnlockRecord.Instance);
			writer.WriteProperty("Custom_CareerName", instance.Custom_CareerName, ES3Type_string.Instance);
			writer.WriteProperty("Custom_CareerNameKeyData", instance.Custom_CareerNameKeyData, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Custom_ProfessionId", instance.Custom_ProfessionId, ES3Type_int.Instance);
			writer.WriteProperty("RoleType", instance.RoleType, ES3Type_enum.Instance);
			writer.WriteProperty("RoleTags", instance.RoleTags, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleTag>)));
			// Gold is saved as a float, not an int, so the read case must keep System.Single with
			// ES3Type_float. Changing one side alone would read the stored value with the wrong
			// encoding.
			writer.WriteProperty("Gold", instance.Gold, ES3Type_float.Instance);
			// Luck, Hp, Mp, San, the two auto-recover values, Armor and the dodge and speed values
			// are all VariableData<int>. For each of them the serializer is resolved through
			// GetES3Type at write time, and reader.Read<VariableData<int>>() resolves it again on
			// load.
			writer.WriteProperty("Luck", instance.Luck, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("Hp", instance.Hp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("Mp", instance.Mp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("San", instance.San, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("AutoRecoverHp", instance.AutoRecoverHp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("AutoRecoverMp", instance.AutoRecoverMp, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			// Bullet, Parts and MoonLightStone are plain ints here, unlike the VariableData<int>
			// values beside them.
			writer.WriteProperty("Bullet", instance.Bullet, ES3Type_int.Instance);
			writer.WriteProperty("Armor", instance.Armor, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("Parts", instance.Parts, ES3Type_int.Instance);
			writer.WriteProperty("AlertDis", instance.AlertDis, ES3Type_float.Instance);
			writer.WriteProperty("ActionSpeed", instance.ActionSpeed, ES3Type_float.Instance);
			writer.WriteProperty("MoonLightStone", instance.MoonLightStone, ES3Type_int.Instance);
			writer.WriteProperty("ExtraDodgeValue", instance.ExtraDodgeValue, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("MaxDodgeValue", instance.MaxDodgeValue, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("ExtraSpeed", instance.ExtraSpeed, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			writer.WriteProperty("AbnormalState", instance.AbnormalState, ES3Type_enum.Instance);
			// The key keeps the leading underscore of the field name, and the read case uses the
			// same "_lifeState" string, so the two must stay matched character for character.
			writer.WriteProperty("_lifeState", instance._lifeState, ES3Type_enum.Instance);
			writer.WriteProperty("AdditionalExperienceTraitLimit", instance.AdditionalExperienceTraitLimit, ES3Internal.ES3TypeMgr.GetES3Type(typeof(VariableData<System.Int32>)));
			// Attribute and SystemAttribute each use a dedicated serializer rather than a type
			// lookup.
			writer.WriteProperty("Attribute", instance.Attribute, ES3UserType_BaseAttribute.Instance);
			writer.WriteProperty("SystemAttribute", instance.SystemAttribute, ES3UserType_SystemAttribute.Instance);
			// BuffList is a List<BuffData> resolved through GetES3Type. ImmuneBuffData,
			// ImmuneDamageData and SwitchCostData that follow are single objects with their own
			// serializers.
			writer.WriteProperty("BuffList", instance.BuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BuffData>)));
			writer.WriteProperty("ImmuneBuffData", instance.ImmuneBuffData, ES3UserType_ImmuneBuffsData.Instance);
			writer.WriteProperty("ImmuneDamageData", instance.ImmuneDamageData, ES3UserType_ImmuneDamageTypesData.Instance);
			writer.WriteProperty("SwitchCostData", instance.SwitchCostData, ES3UserType_SwitchCostTypesData.Instance);
			writer.WriteProperty("RelationPassList", instance.RelationPassList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("ProfessionIds", instance.ProfessionIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("RoleSkills", instance.RoleSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<RoleSkill>)));
			writer.WriteProperty("BattleSkills", instance.BattleSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.BattleSkillData>)));
			writer.WriteProperty("MagicSkills", instance.MagicSkills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<Game.SkillData.MagicSkillData>)));
			// StrikeBackSkill is a single BattleSkillData using the dedicated
			// ES3UserType_Game_SkillData_BattleSkillData serializer. The BattleSkills list just
			// above goes through a GetES3Type lookup for the list type instead.
			writer.WriteProperty("StrikeBackSkill", instance.StrikeBackSkill, ES3UserType_Game_SkillData_BattleSkillData.Instance);
			// DiceValueData is resolved through GetES3Type rather than a dedicated Instance, and
			// the read case calls Read<DiceValueData>() with no serializer to match.
			writer.WriteProperty("DamageBonus", instance.DamageBonus, ES3Internal.ES3TypeMgr.GetES3Type(typeof(DiceValueData)));
			// BaseWeapon is one MOD_Dynamic_Item with its own serializer. Weapons, Equips and
			// BagItems are three separate lists of the same item type, each saved under its own
			// key.
			writer.WriteProperty("BaseWeapon", instance.BaseWeapon, ES3UserType_MOD_Dynamic_Item.Instance);
			writer.WriteProperty("Weapons", instance.Weapons, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Item>)));
			writer.WriteProperty("Equips", instance.Equips, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Item>)));
			writer.WriteProperty("BagItems", instance.BagItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Item>)));
			writer.WriteProperty("Traits", instance.Traits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Dynamic_Trait>)));
			writer.WriteProperty("TraitSwitch", instance.TraitSwitch, ES3UserType_TraitSwitchRecord.Instance);
			writer.WriteProperty("FixedDiceResults", instance.FixedDiceResults, ES3UserType_MOD_FixedDiceResultData.Instance);
			// Damage taken and damage dealt share ES3UserType_DamageChangePercentData.Instance but
			// are stored under two different keys.
			writer.WriteProperty("BeDamageChangePercentData", instance.BeDamageChangePercentData, ES3UserType_DamageChangePercentData.Instance);
			writer.WriteProperty("CauseDamageChangePercentData", instance.CauseDamageChangePercentData, ES3UserType_DamageChangePercentData.Instance);
			writer.WriteProperty("DisableBuffsData", instance.DisableBuffsData, ES3UserType_DisableBuffsData.Instance);
			writer.WriteProperty("DisableOverlayBuffData", instance.DisableOverlayBuffData, ES3UserType_DisableOverlayBuffData.Instance);
			writer.WriteProperty("NoConsumeLuckCount", instance.NoConsumeLuckCount, ES3Type_int.Instance);
			// MagicUnlockRecord is a list of MOD.MagicUnlockData, not a single record object like
			// CareerUnlockRecord.
			writer.WriteProperty("MagicUnlockRecord", instance.MagicUnlockRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.MagicUnlockData>)));
			writer.WriteProperty("MagicSkipCostCount", instance.MagicSkipCostCount, ES3Type_int.Instance);
			writer.WriteProperty("MaxSanLimit", instance.MaxSanLimit, ES3Type_int.Instance);
			writer.WriteProperty("NeedUnlockAllOption", instance.NeedUnlockAllOption, ES3Type_bool.Instance);
			// AttackExtraDice, CommonExDice, CurrentSanExDice and DodgeExDice all use
			// ES3UserType_DiceVariableData.Instance.
			writer.WriteProperty("AttackExtraDice", instance.AttackExtraDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("ExtraDamageData", instance.ExtraDamageData, ES3UserType_CommonDamageExtraData.Instance);
			writer.WriteProperty("BattleSkillFixedResultData", instance.BattleSkillFixedResultData, ES3UserType_BattleSkillFixedResultData.Instance);
			writer.WriteProperty("ExploreSkillFixedResultData", instance.ExploreSkillFixedResultData, ES3UserType_ExploreSkillFixedResultData.Instance);
			writer.WriteProperty("BattleSkillSkipDiceCheckData", instance.BattleSkillSkipDiceCheckData, ES3UserType_BattleSkillSkipDiceCheckData.Instance);
			writer.WriteProperty("OverrideConceptTraitEffect", instance.OverrideConceptTraitEffect, ES3UserType_OverrideConceptTraitEffectData.Instance);
			// CanReduceSanInExplore is a VariableBool object with its own serializer, not a plain
			// bool, so it is read back with ES3UserType_VariableBool.
			writer.WriteProperty("CanReduceSanInExplore", instance.CanReduceSanInExplore, ES3UserType_VariableBool.Instance);
			writer.WriteProperty("DiceBorderDataList", instance.DiceBorderDataList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<DiceBorderChangeData>)));
			// HpBottomLimit and SanBottomLimit share ES3UserType_AttributeBottomLimitData.Instance
			// under separate keys.
			writer.WriteProperty("HpBottomLimit", instance.HpBottomLimit, ES3UserType_AttributeBottomLimitData.Instance);
			writer.WriteProperty("SanBottomLimit", instance.SanBottomLimit, ES3UserType_AttributeBottomLimitData.Instance);
			writer.WriteProperty("FixedDamageTypeData", instance.FixedDamageTypeData, ES3UserType_FixedDamageTypeData.Instance);
			writer.WriteProperty("DisableRewardAndPunishDiceDatas", instance.DisableRewardAndPunishDiceDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<DisableRewardAndPunishDiceData>)));
			writer.WriteProperty("AdditionalBattleSuccessGetItemData", instance.AdditionalBattleSuccessGetItemData, ES3UserType_AdditionalBattleSuccessGetItemData.Instance);
			writer.WriteProperty("CommonExDice", instance.CommonExDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("CurrentSanExDice", instance.CurrentSanExDice, ES3UserType_DiceVariableData.Instance);
			writer.WriteProperty("DodgeExDice", instance.DodgeExDice, ES3UserType_DiceVariableData.Instance);
			// RoleLibraryKey and RoleSaveStr are the last two properties written. A new field is
			// only saved if a WriteProperty line is added for it and a matching case below.
			writer.WriteProperty("RoleLibraryKey", instance.RoleLibraryKey, ES3Type_string.Instance);
			writer.WriteProperty("RoleSaveStr", instance.RoleSaveStr, ES3Type_string.Instance);
		}

		
		// Fills an existing PartnerRoleData from the properties present in the stream. A field
		// whose name does not appear keeps whatever value the instance already held: constructor
		// defaults when called from the overload below, or earlier values when called on an object
		// already in use. If the same name appeared twice, each occurrence is assigned in turn, so
		// the later value wins.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// As in WriteObject, a non-PartnerRoleData target throws InvalidCastException at this
			// cast before anything is read.
			var instance = (PartnerRoleData)obj;
			// Each iteration yields the next property name. Every case either reads that
			// property's value or, in the default branch, skips it, so the reader stays positioned
			// at the following name.
			foreach(string propertyName in reader.Properties)
			{
				// C# string switches compare ordinally and case-sensitively, so "hp" would not
				// match "Hp" and would fall to the default branch.
				switch(propertyName)
				{
					
					case "PartnerId":
						// Value types are read with the same fixed serializer used to write them.
						// The type argument must match the stored type, here System.Int32 for an
						// int.
						instance.PartnerId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Info":
						// Info is replaced by a newly read HeroInfoData. Any HeroInfoData the
						// instance held before is not merged with it.
						instance.Info = reader.Read<HeroInfoData>(ES3UserType_HeroInfoData.Instance);
						break;
					case "TeamMate":
						// Collections are read with no explicit ES3Type. The reader resolves one
						// from the type argument, which must be the same List<string> that
						// GetES3Type resolved when writing.
						instance.TeamMate = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "BackupTeamMate":
						instance.BackupTeamMate = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "TeamPosTable":
						// The dictionary is read back whole and replaces any existing TeamPosTable
						// rather than adding entries to it.
						instance.TeamPosTable = reader.Read<System.Collections.Generic.Dictionary<System.String, System.Int32>>();
						break;
					case "InterludeTimePoint":
						instance.InterludeTimePoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ProcessDatas":
						instance.ProcessDatas = reader.Read<System.Collections.Generic.List<MOD.ItemProcessData>>();
						break;
					case "ProcessDataIds":
						instance.ProcessDataIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "NotFinishedRuleModule":
						instance.NotFinishedRuleModule = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsCustomRole":
						instance.IsCustomRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "HideState":
						// The type argument ERoleHideState tells ES3Type_enum which enum to
						// produce from the stored value.
						instance.HideState = reader.Read<ERoleHideState>(ES3Type_enum.Instance);
						break;
					case "AI":
						// The declared type BattleBaseAI is requested here, matching the base-type
						// lookup used in WriteObject.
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
						instance.RoleMythicalItemDatas = reader.Read<System.Collections.Generic.List<MythicalGradeData>>();
						break;
					case "CareerUnlockRecord":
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
						// System.Single pairs with ES3Type_float, matching how Gold was written.
						instance.Gold = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Luck":
						// Each VariableData<int> property is rebuilt and assigned as a new object
						// rather than updated in place.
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
						// The literal "_lifeState", underscore included, is what matches the key
						// written in WriteObject.
						instance._lifeState = reader.Read<ELifeState>(ES3Type_enum.Instance);
						break;
					case "AdditionalExperienceTraitLimit":
						instance.AdditionalExperienceTraitLimit = reader.Read<VariableData<System.Int32>>();
						break;
					case "Attribute":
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
						// A single BattleSkillData read with its dedicated serializer, separate
						// from the BattleSkills list read above.
						instance.StrikeBackSkill = reader.Read<Game.SkillData.BattleSkillData>(ES3UserType_Game_SkillData_BattleSkillData.Instance);
						break;
					case "DamageBonus":
						instance.DamageBonus = reader.Read<DiceValueData>();
						break;
					case "BaseWeapon":
						// BaseWeapon uses the single-item serializer. The Weapons, Equips and
						// BagItems lists that follow resolve their list type from T.
						instance.BaseWeapon = reader.Read<MOD_Dynamic_Item>(ES3UserType_MOD_Dynamic_Item.Instance);
						break;
					case "Weapons":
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
						// BeDamageChangePercentData and CauseDamageChangePercentData are read with
						// the same serializer but land in different fields because their keys
						// differ.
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
						// MagicUnlockRecord is read as a list of MOD.MagicUnlockData, matching the
						// list type written.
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
						// VariableBool is read with its dedicated serializer, matching the write.
						instance.CanReduceSanInExplore = reader.Read<VariableBool>(ES3UserType_VariableBool.Instance);
						break;
					case "DiceBorderDataList":
						instance.DiceBorderDataList = reader.Read<System.Collections.Generic.List<DiceBorderChangeData>>();
						break;
					case "HpBottomLimit":
						instance.HpBottomLimit = reader.Read<AttributeBottomLimitData>(ES3UserType_AttributeBottomLimitData.Instance);
						break;
					case "SanBottomLimit":
						// SanBottomLimit shares the AttributeBottomLimitData serializer with
						// HpBottomLimit but fills its own field.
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
						// CommonExDice, CurrentSanExDice and DodgeExDice all come back through
						// ES3UserType_DiceVariableData.Instance, like AttackExtraDice above.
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
						// RoleSaveStr is the last known key. Anything after it in the stream is
						// handled by the same loop.
						instance.RoleSaveStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Any name without a case is skipped rather than raising an error. For
						// example, a stream carrying a key that PartnerRoleData no longer has, or
						// one spelled differently, loads its other fields and drops that value.
						reader.Skip();
						break;
				}
			}
		}

		// Entry point when no target object exists yet. It creates one, then delegates to the
		// populating overload so both paths share the same switch. The type argument T is only
		// passed through.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Properties absent from the stream keep the defaults set by PartnerRoleData's
			// parameterless constructor and field initializers.
			var instance = new PartnerRoleData();
			ReadObject<T>(reader, instance);
			// The result is returned as object, so the caller gets a fully populated
			// PartnerRoleData and casts it as needed.
			return instance;
		}
	}
}
#pragma warning restore
