/*
 * Teaches Easy Save 3 how to turn a PartnerData object into named properties and back. WriteObject
 * emits every field as a name/value pair through the ES3 type that handles its kind. The
 * ReadObject overloads walk whichever names appear in the stored data and assign the matching
 * field, so the string keys in the attribute, in WriteObject and in the switch must stay
 * identical. The parameterless ReadObject builds a fresh PartnerData and hands it to the
 * populating overload. A companion array type reuses the element serializer for PartnerData[] and
 * needs that serializer to have been constructed first.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;
#pragma warning disable 618
namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this class, whose constructor
	/// the shown code never calls directly. The attribute's name list matches the names written
	/// below, so a field added to PartnerData needs its name here as well as in both methods.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"HeadCoverIcon", "PartnerId", "MythicalItemList", "MagicUnlockList", "EndingKeys", "ExItems", "DefaultUnLock", "ModuleKey", "CharacterId", "UseNamePool", "CharacterName", "CharacterNamePool", "CharacterDes", "CharacterIconReference", "ModelPathReference", "RoleModeName", "BattleTips", "Strength", "Dexterity", "Intelligence", "WillPower", "Constitution", "HP_Extra", "MP_Extra", "DB_Extra", "WalkSpeed", "Dodge_Extra", "Speed_Extra", "Gold", "Bullets", "MoonLightStone", "Components", "Luck", "Armor", "AutoRecoverHp", "AutoRecoverMp", "SkillSets", "ItemBagList", "ItemEquipmentList", "ItemWeaponList", "ItemBagBindList", "ItemEquipmentBindList", "ItemWeaponBindList", "BaseWeapon", "ItemPoolList", "MinItemCount", "MaxItemCount", "Magiclist", "Bufflist", "Specialist", "CharacterSkillList", "MonsterSkillList", "Career", "AlarmDistance", "CharacterType", "CharacterTags", "CustomTags", "BattleClueOption", "CanControlInBattle", "AI", "EditorSheetKey"})]
	public class ES3UserType_PartnerData : ES3ObjectType
	{
		// Shared handle that other serializers, such as the array type below, use to reach this
		// one; it stays null until the constructor has run once, and each later construction
		// overwrites it.
		public static ES3Type Instance = null;

		// Passes the handled type to the base class and publishes this object through Instance;
		// priority is set to 1 on the inherited field.
		public ES3UserType_PartnerData() : base(typeof(global::PartnerData)){ Instance = this; priority = 1;}

		
		// Writes each field in a fixed order as a name plus value, choosing the serializer per
		// field: built-in singletons for int, bool, string and float, generated user types for
		// game classes, and a runtime lookup for generic lists. The order only shapes the output
		// layout, because reading matches fields by name, not position.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast throws InvalidCastException if obj is not a PartnerData or a subclass of
			// it.
			var instance = (global::PartnerData)obj;
			
			// Nested game objects are written through their own generated serializers, so their
			// inner layout is defined by those types, not here.
			writer.WriteProperty("HeadCoverIcon", instance.HeadCoverIcon, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("PartnerId", instance.PartnerId, ES3Type_int.Instance);
			// Generic List types have no fixed singleton in this file, so ES3TypeMgr.GetES3Type
			// resolves the serializer for the exact list type on every write.
			writer.WriteProperty("MythicalItemList", instance.MythicalItemList, ES3TypeMgr.GetES3Type(typeof(List<global::CommonMythicalGradeData>)));
			writer.WriteProperty("MagicUnlockList", instance.MagicUnlockList, ES3TypeMgr.GetES3Type(typeof(List<MOD.MagicUnlockData>)));
			writer.WriteProperty("EndingKeys", instance.EndingKeys, ES3TypeMgr.GetES3Type(typeof(List<global::CommonModuleEndingData>)));
			writer.WriteProperty("ExItems", instance.ExItems, ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("DefaultUnLock", instance.DefaultUnLock, ES3Type_bool.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
			writer.WriteProperty("UseNamePool", instance.UseNamePool, ES3Type_bool.Instance);
			writer.WriteProperty("CharacterName", instance.CharacterName, ES3UserType_LocalizationCharacterKeyData.Instance);
			writer.WriteProperty("CharacterNamePool", instance.CharacterNamePool, ES3TypeMgr.GetES3Type(typeof(List<global::LocalizationCharacterKeyData>)));
			writer.WriteProperty("CharacterDes", instance.CharacterDes, ES3UserType_LocalizationCharacterKeyData.Instance);
			writer.WriteProperty("CharacterIconReference", instance.CharacterIconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("ModelPathReference", instance.ModelPathReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("RoleModeName", instance.RoleModeName, ES3Type_string.Instance);
			writer.WriteProperty("BattleTips", instance.BattleTips, ES3TypeMgr.GetES3Type(typeof(List<global::LocalizationCharacterKeyData>)));
			writer.WriteProperty("Strength", instance.Strength, ES3Type_int.Instance);
			writer.WriteProperty("Dexterity", instance.Dexterity, ES3Type_int.Instance);
			writer.WriteProperty("Intelligence", instance.Intelligence, ES3Type_int.Instance);
			writer.WriteProperty("WillPower", instance.WillPower, ES3Type_int.Instance);
			writer.WriteProperty("Constitution", instance.Constitution, ES3Type_int.Instance);
			writer.WriteProperty("HP_Extra", instance.HP_Extra, ES3Type_int.Instance);
			writer.WriteProperty("MP_Extra", instance.MP_Extra, ES3Type_int.Instance);
			writer.WriteProperty("DB_Extra", instance.DB_Extra, ES3Type_string.Instance);
			writer.WriteProperty("WalkSpeed", instance.WalkSpeed, ES3Type_float.Instance);
			writer.WriteProperty("Dodge_Extra", instance.Dodge_Extra, ES3Type_int.Instance);
			writer.WriteProperty("Speed_Extra", instance.Speed_Extra, ES3Type_int.Instance);
			writer.WriteProperty("Gold", instance.Gold, ES3Type_int.Instance);
			writer.WriteProperty("Bullets", instance.Bullets, ES3Type_int.Instance);
			writer.WriteProperty("MoonLightStone", instance.MoonLightStone, ES3Type_int.Instance);
			writer.WriteProperty("Components", instance.Components, ES3Type_int.Instance);
			writer.WriteProperty("Luck", instance.Luck, ES3Type_int.Instance);
			writer.WriteProperty("Armor", instance.Armor, ES3Type_int.Instance);
			writer.WriteProperty("AutoRecoverHp", instance.AutoRecoverHp, ES3Type_int.Instance);
			writer.WriteProperty("AutoRecoverMp", instance.AutoRecoverMp, ES3Type_int.Instance);
			writer.WriteProperty("SkillSets", instance.SkillSets, ES3TypeMgr.GetES3Type(typeof(List<MOD.SkillSet>)));
			// The item, bind, pool, magic, buff and skill lists all share the NameToIdList
			// serializer rather than a List lookup, so they are stored in that type's own format.
			writer.WriteProperty("ItemBagList", instance.ItemBagList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemEquipmentList", instance.ItemEquipmentList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemWeaponList", instance.ItemWeaponList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemBagBindList", instance.ItemBagBindList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemEquipmentBindList", instance.ItemEquipmentBindList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemWeaponBindList", instance.ItemWeaponBindList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("BaseWeapon", instance.BaseWeapon, ES3Type_int.Instance);
			writer.WriteProperty("ItemPoolList", instance.ItemPoolList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("MinItemCount", instance.MinItemCount, ES3Type_int.Instance);
			writer.WriteProperty("MaxItemCount", instance.MaxItemCount, ES3Type_int.Instance);
			writer.WriteProperty("Magiclist", instance.Magiclist, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("Bufflist", instance.Bufflist, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("Specialist", instance.Specialist, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("CharacterSkillList", instance.CharacterSkillList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("MonsterSkillList", instance.MonsterSkillList, ES3UserType_MOD_NameToIdList.Instance);
			// Career is a single NameToId rather than a list and uses the matching single-value
			// serializer.
			writer.WriteProperty("Career", instance.Career, ES3UserType_MOD_NameToId.Instance);
			writer.WriteProperty("AlarmDistance", instance.AlarmDistance, ES3Type_int.Instance);
			// The enum goes through the general ES3Type_enum serializer; the read side recovers
			// the concrete ERoleType from the type argument given to reader.Read.
			writer.WriteProperty("CharacterType", instance.CharacterType, ES3Type_enum.Instance);
			writer.WriteProperty("CharacterTags", instance.CharacterTags, ES3TypeMgr.GetES3Type(typeof(List<global::ERoleTag>)));
			writer.WriteProperty("CustomTags", instance.CustomTags, ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("BattleClueOption", instance.BattleClueOption, ES3UserType_GamePlayEvent_Record_SetClueStateOption.Instance);
			writer.WriteProperty("CanControlInBattle", instance.CanControlInBattle, ES3Type_bool.Instance);
			writer.WriteProperty("AI", instance.AI, ES3UserType_MOD_AI_NpcAI.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		
		// Fills an existing PartnerData from stored data. Fields are matched by name, so their
		// order in the data does not matter; a field whose name is absent keeps whatever value obj
		// already had, and a name that appears twice is assigned twice, so the later value wins.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::PartnerData)obj;
			// Each branch reads or skips the value that follows the current name before the loop
			// moves on to the next name.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "HeadCoverIcon":
						instance.HeadCoverIcon = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "PartnerId":
						// Each Read names the same serializer its WriteProperty used, so the
						// stored value is decoded in the format it was written in.
						instance.PartnerId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MythicalItemList":
						// List reads pass no serializer, so the reader resolves one from the type
						// argument, mirroring the GetES3Type lookup on the write side.
						instance.MythicalItemList = reader.Read<System.Collections.Generic.List<global::CommonMythicalGradeData>>();
						break;
					case "MagicUnlockList":
						instance.MagicUnlockList = reader.Read<System.Collections.Generic.List<MOD.MagicUnlockData>>();
						break;
					case "EndingKeys":
						instance.EndingKeys = reader.Read<System.Collections.Generic.List<global::CommonModuleEndingData>>();
						break;
					case "ExItems":
						instance.ExItems = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "DefaultUnLock":
						instance.DefaultUnLock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CharacterId":
						instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UseNamePool":
						instance.UseNamePool = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CharacterName":
						instance.CharacterName = reader.Read<global::LocalizationCharacterKeyData>(ES3UserType_LocalizationCharacterKeyData.Instance);
						break;
					case "CharacterNamePool":
						instance.CharacterNamePool = reader.Read<System.Collections.Generic.List<global::LocalizationCharacterKeyData>>();
						break;
					case "CharacterDes":
						instance.CharacterDes = reader.Read<global::LocalizationCharacterKeyData>(ES3UserType_LocalizationCharacterKeyData.Instance);
						break;
					case "CharacterIconReference":
						instance.CharacterIconReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "ModelPathReference":
						instance.ModelPathReference = reader.Read<global::PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "RoleModeName":
						instance.RoleModeName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BattleTips":
						instance.BattleTips = reader.Read<System.Collections.Generic.List<global::LocalizationCharacterKeyData>>();
						break;
					case "Strength":
						instance.Strength = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Dexterity":
						instance.Dexterity = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Intelligence":
						instance.Intelligence = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "WillPower":
						instance.WillPower = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Constitution":
						instance.Constitution = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "HP_Extra":
						instance.HP_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MP_Extra":
						instance.MP_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DB_Extra":
						instance.DB_Extra = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "WalkSpeed":
						instance.WalkSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Dodge_Extra":
						instance.Dodge_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Speed_Extra":
						instance.Speed_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Gold":
						instance.Gold = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Bullets":
						instance.Bullets = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MoonLightStone":
						instance.MoonLightStone = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Components":
						instance.Components = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Luck":
						instance.Luck = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Armor":
						instance.Armor = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AutoRecoverHp":
						instance.AutoRecoverHp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AutoRecoverMp":
						instance.AutoRecoverMp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SkillSets":
						instance.SkillSets = reader.Read<System.Collections.Generic.List<MOD.SkillSet>>();
						break;
					case "ItemBagList":
						// The NameToIdList fields each receive a separately read object, so two
						// fields never end up sharing one list instance through this method.
						instance.ItemBagList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemEquipmentList":
						instance.ItemEquipmentList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemWeaponList":
						instance.ItemWeaponList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemBagBindList":
						instance.ItemBagBindList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemEquipmentBindList":
						instance.ItemEquipmentBindList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemWeaponBindList":
						instance.ItemWeaponBindList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "BaseWeapon":
						instance.BaseWeapon = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemPoolList":
						instance.ItemPoolList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "MinItemCount":
						instance.MinItemCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MaxItemCount":
						instance.MaxItemCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Magiclist":
						instance.Magiclist = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Bufflist":
						instance.Bufflist = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Specialist":
						instance.Specialist = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "CharacterSkillList":
						instance.CharacterSkillList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "MonsterSkillList":
						instance.MonsterSkillList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Career":
						instance.Career = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "AlarmDistance":
						instance.AlarmDistance = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CharacterType":
						// Reading as ERoleType with the generic enum serializer turns the stored
						// value back into that enum, matching the write at the CharacterType
						// property.
						instance.CharacterType = reader.Read<global::ERoleType>(ES3Type_enum.Instance);
						break;
					case "CharacterTags":
						instance.CharacterTags = reader.Read<System.Collections.Generic.List<global::ERoleTag>>();
						break;
					case "CustomTags":
						instance.CustomTags = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "BattleClueOption":
						instance.BattleClueOption = reader.Read<GamePlayEvent.Record.SetClueStateOption>(ES3UserType_GamePlayEvent_Record_SetClueStateOption.Instance);
						break;
					case "CanControlInBattle":
						instance.CanControlInBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AI":
						// AI is decoded by its own generated serializer, so whatever that type
						// writes and reads must stay in step for this field to load.
						instance.AI = reader.Read<MOD.AI.NpcAI>(ES3UserType_MOD_AI_NpcAI.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Names with no case, such as fields since removed from PartnerData or
					// misspelled keys, are skipped without error, so data carrying extra names
					// still loads every field this code recognizes.
					default:
						reader.Skip();
						break;
				}
			}
		}
        // Creates a PartnerData with its parameterless constructor and populates it through the
        // overload above, so fields missing from the data keep the values that constructor sets.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::PartnerData();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}


	/// <summary>
	/// Serializer for PartnerData[] that hands each element to ES3UserType_PartnerData through the
	/// base array type.
	/// </summary>
	public class ES3UserType_PartnerDataArray : ES3ArrayType
	{
		/// <summary>
		/// Set only by the constructor below; null until an instance has been created.
		/// </summary>
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_PartnerData.Instance is read at this moment; if the element serializer has
		/// not been constructed yet, null is passed to the base constructor.
		/// </summary>
		public ES3UserType_PartnerDataArray() : base(typeof(global::PartnerData[]), ES3UserType_PartnerData.Instance)
		{
			Instance = this;
		}
	}
}
