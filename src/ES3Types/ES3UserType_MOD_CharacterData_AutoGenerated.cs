/*
 * Saves and loads MOD.CharacterData through Easy Save 3: a large record of integers, strings, one
 * float, localized keys, resource references, enum and string lists, and nested objects.
 * WriteObject emits every property, choosing a primitive serializer, a user-type serializer's
 * static Instance, or a type-manager lookup for generic lists. The two-argument ReadObject walks
 * the properties found in the stream and assigns each by name, and the one-argument overload
 * supplies a new CharacterData to it. Serializers referenced through an Instance field must
 * already be constructed when this type writes or reads.
 */
using System;
using Sirenix.OdinInspector;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "CharacterId", "UseNamePool", "CharacterName", "CharacterNamePool", "CharacterDes", "CharacterIconReference", "ModelPathReference", "RoleModeName", "BattleTips", "Strength", "Dexterity", "Intelligence", "WillPower", "Constitution", "HP_Extra", "MP_Extra", "DB_Extra", "WalkSpeed", "Dodge_Extra", "Speed_Extra", "Gold", "Bullets", "MoonLightStone", "Components", "Luck", "Armor", "AutoRecoverHp", "AutoRecoverMp", "SkillSets", "ItemBagList", "ItemEquipmentList", "ItemWeaponList", "ItemBagBindList", "ItemEquipmentBindList", "ItemWeaponBindList", "BaseWeapon", "ItemPoolList", "MinItemCount", "MaxItemCount", "Magiclist", "Bufflist", "Specialist", "CharacterSkillList", "MonsterSkillList", "Career", "AlarmDistance", "CharacterType", "CharacterTags", "CustomTags", "BattleClueOption", "CanControlInBattle", "AI", "EditorSheetKey"})]
	public class ES3UserType_MOD_CharacterData : ES3ObjectType
	{
		// Set in the constructor and read by ES3UserType_MOD_CharacterDataArray when that type is
		// constructed; null until then.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CharacterData() : base(typeof(MOD.CharacterData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var data = (MOD.CharacterData)obj;
			// Reading does not depend on the order properties are written in, so a new property
			// can go anywhere here as long as WriteObject and the switch below use the same name
			// and serializer.
			writer.WriteProperty("CharacterId", data.CharacterId, ES3Type_int.Instance);
			writer.WriteProperty("UseNamePool", data.UseNamePool, ES3Type_bool.Instance);
			// Localized fields go through ES3UserType_LocalizationCharacterKeyData.Instance, so
			// that serializer must exist before a CharacterData is written.
			writer.WriteProperty("CharacterName", data.CharacterName, ES3UserType_LocalizationCharacterKeyData.Instance);
			// List properties have no dedicated static serializer here; the type manager resolves
			// one for the closed List type on each call.
			writer.WriteProperty("CharacterNamePool", data.CharacterNamePool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<LocalizationCharacterKeyData>)));
			writer.WriteProperty("CharacterDes", data.CharacterDes, ES3UserType_LocalizationCharacterKeyData.Instance);
			writer.WriteProperty("CharacterIconReference", data.CharacterIconReference, ES3UserType_TextureResourceReference.Instance);
			writer.WriteProperty("ModelPathReference", data.ModelPathReference, ES3UserType_PrefabResoureReference.Instance);
			writer.WriteProperty("RoleModeName", data.RoleModeName, ES3Type_string.Instance);
			writer.WriteProperty("BattleTips", data.BattleTips, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<LocalizationCharacterKeyData>)));
			writer.WriteProperty("Strength", data.Strength, ES3Type_int.Instance);
			writer.WriteProperty("Dexterity", data.Dexterity, ES3Type_int.Instance);
			writer.WriteProperty("Intelligence", data.Intelligence, ES3Type_int.Instance);
			writer.WriteProperty("WillPower", data.WillPower, ES3Type_int.Instance);
			writer.WriteProperty("Constitution", data.Constitution, ES3Type_int.Instance);
			writer.WriteProperty("HP_Extra", data.HP_Extra, ES3Type_int.Instance);
			writer.WriteProperty("MP_Extra", data.MP_Extra, ES3Type_int.Instance);
			// DB_Extra is a string while the other extras are integers; the read case uses
			// ES3Type_string as well, and the write and read serializers for any one property must
			// match for saved data to load.
			writer.WriteProperty("DB_Extra", data.DB_Extra, ES3Type_string.Instance);
			// WalkSpeed is the only floating-point property and is read back as System.Single with
			// the same float serializer.
			writer.WriteProperty("WalkSpeed", data.WalkSpeed, ES3Type_float.Instance);
			writer.WriteProperty("Dodge_Extra", data.Dodge_Extra, ES3Type_int.Instance);
			writer.WriteProperty("Speed_Extra", data.Speed_Extra, ES3Type_int.Instance);
			writer.WriteProperty("Gold", data.Gold, ES3Type_int.Instance);
			writer.WriteProperty("Bullets", data.Bullets, ES3Type_int.Instance);
			writer.WriteProperty("MoonLightStone", data.MoonLightStone, ES3Type_int.Instance);
			writer.WriteProperty("Components", data.Components, ES3Type_int.Instance);
			writer.WriteProperty("Luck", data.Luck, ES3Type_int.Instance);
			writer.WriteProperty("Armor", data.Armor, ES3Type_int.Instance);
			writer.WriteProperty("AutoRecoverHp", data.AutoRecoverHp, ES3Type_int.Instance);
			writer.WriteProperty("AutoRecoverMp", data.AutoRecoverMp, ES3Type_int.Instance);
			// SkillSets is a List of MOD.SkillSet, serialized through a type-manager lookup like
			// the other lists.
			writer.WriteProperty("SkillSets", data.SkillSets, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.SkillSet>)));
			// The item, magic, buff, special and skill lists all share the NameToIdList
			// serializer, but each field is written and read as its own separate property.
			writer.WriteProperty("ItemBagList", data.ItemBagList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemEquipmentList", data.ItemEquipmentList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemWeaponList", data.ItemWeaponList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemBagBindList", data.ItemBagBindList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemEquipmentBindList", data.ItemEquipmentBindList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("ItemWeaponBindList", data.ItemWeaponBindList, ES3UserType_MOD_NameToIdList.Instance);
			// BaseWeapon is a plain integer, unlike the list-typed item fields around it.
			writer.WriteProperty("BaseWeapon", data.BaseWeapon, ES3Type_int.Instance);
			writer.WriteProperty("ItemPoolList", data.ItemPoolList, ES3UserType_MOD_NameToIdList.Instance);
			// MinItemCount and MaxItemCount are written as given, with no ordering check between
			// them.
			writer.WriteProperty("MinItemCount", data.MinItemCount, ES3Type_int.Instance);
			writer.WriteProperty("MaxItemCount", data.MaxItemCount, ES3Type_int.Instance);
			writer.WriteProperty("Magiclist", data.Magiclist, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("Bufflist", data.Bufflist, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("Specialist", data.Specialist, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("CharacterSkillList", data.CharacterSkillList, ES3UserType_MOD_NameToIdList.Instance);
			writer.WriteProperty("MonsterSkillList", data.MonsterSkillList, ES3UserType_MOD_NameToIdList.Instance);
			// Career is a single NameToId rather than a list, so it uses ES3UserType_MOD_NameToId.
			writer.WriteProperty("Career", data.Career, ES3UserType_MOD_NameToId.Instance);
			writer.WriteProperty("AlarmDistance", data.AlarmDistance, ES3Type_int.Instance);
			// Written with the generic enum serializer, the same one the template types use for
			// their enum properties.
			writer.WriteProperty("CharacterType", data.CharacterType, ES3Type_enum.Instance);
			writer.WriteProperty("CharacterTags", data.CharacterTags, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleTag>)));
			// CustomTags is a list of plain strings, while CharacterTags holds ERoleTag enum
			// values; both are resolved through the type manager.
			writer.WriteProperty("CustomTags", data.CustomTags, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// The clue option is a nested GamePlayEvent.Record.SetClueStateOption object written
			// by its own user-type serializer.
			writer.WriteProperty("BattleClueOption", data.BattleClueOption, ES3UserType_GamePlayEvent_Record_SetClueStateOption.Instance);
			writer.WriteProperty("CanControlInBattle", data.CanControlInBattle, ES3Type_bool.Instance);
			// AI writes a nested MOD.AI.NpcAI through ES3UserType_MOD_AI_NpcAI.Instance, which
			// must already be constructed.
			writer.WriteProperty("AI", data.AI, ES3UserType_MOD_AI_NpcAI.Instance);
			writer.WriteProperty("EditorSheetKey", data.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var data = (MOD.CharacterData)obj;
			// Each property in the stream is visited once, in stream order, and assigned by name;
			// fields whose names are absent keep their current values, which for the one-argument
			// path are those of a new CharacterData.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "CharacterId":
						// Primitive values are read with the same serializer instance the write
						// side used, such as ES3Type_int for integer fields.
						data.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UseNamePool":
						data.UseNamePool = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CharacterName":
						// Nested user types are read with the same static Instance that wrote
						// them, so each property's encoding stays symmetrical.
						data.CharacterName = reader.Read<LocalizationCharacterKeyData>(ES3UserType_LocalizationCharacterKeyData.Instance);
						break;
					case "CharacterNamePool":
						// Lists are read without an explicit serializer; the reader resolves one
						// from the List type argument, mirroring the type-manager lookup on write.
						data.CharacterNamePool = reader.Read<System.Collections.Generic.List<LocalizationCharacterKeyData>>();
						break;
					case "CharacterDes":
						data.CharacterDes = reader.Read<LocalizationCharacterKeyData>(ES3UserType_LocalizationCharacterKeyData.Instance);
						break;
					case "CharacterIconReference":
						data.CharacterIconReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
						break;
					case "ModelPathReference":
						data.ModelPathReference = reader.Read<PrefabResoureReference>(ES3UserType_PrefabResoureReference.Instance);
						break;
					case "RoleModeName":
						data.RoleModeName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BattleTips":
						data.BattleTips = reader.Read<System.Collections.Generic.List<LocalizationCharacterKeyData>>();
						break;
					case "Strength":
						data.Strength = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Dexterity":
						data.Dexterity = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Intelligence":
						data.Intelligence = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "WillPower":
						data.WillPower = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Constitution":
						data.Constitution = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "HP_Extra":
						data.HP_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MP_Extra":
						data.MP_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "DB_Extra":
						data.DB_Extra = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "WalkSpeed":
						data.WalkSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Dodge_Extra":
						data.Dodge_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Speed_Extra":
						data.Speed_Extra = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Gold":
						data.Gold = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Bullets":
						data.Bullets = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MoonLightStone":
						data.MoonLightStone = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Components":
						data.Components = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Luck":
						data.Luck = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Armor":
						data.Armor = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AutoRecoverHp":
						data.AutoRecoverHp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "AutoRecoverMp":
						data.AutoRecoverMp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SkillSets":
						data.SkillSets = reader.Read<System.Collections.Generic.List<MOD.SkillSet>>();
						break;
					case "ItemBagList":
						data.ItemBagList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemEquipmentList":
						data.ItemEquipmentList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemWeaponList":
						data.ItemWeaponList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemBagBindList":
						data.ItemBagBindList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemEquipmentBindList":
						data.ItemEquipmentBindList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "ItemWeaponBindList":
						data.ItemWeaponBindList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "BaseWeapon":
						data.BaseWeapon = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "ItemPoolList":
						data.ItemPoolList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "MinItemCount":
						data.MinItemCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "MaxItemCount":
						data.MaxItemCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Magiclist":
						data.Magiclist = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Bufflist":
						data.Bufflist = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Specialist":
						data.Specialist = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "CharacterSkillList":
						data.CharacterSkillList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "MonsterSkillList":
						data.MonsterSkillList = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "Career":
						data.Career = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
						break;
					case "AlarmDistance":
						data.AlarmDistance = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CharacterType":
						// Read with ERoleType as the type argument so the shared enum serializer
						// knows which enum to produce.
						data.CharacterType = reader.Read<ERoleType>(ES3Type_enum.Instance);
						break;
					case "CharacterTags":
						data.CharacterTags = reader.Read<System.Collections.Generic.List<ERoleTag>>();
						break;
					case "CustomTags":
						data.CustomTags = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "BattleClueOption":
						data.BattleClueOption = reader.Read<GamePlayEvent.Record.SetClueStateOption>(ES3UserType_GamePlayEvent_Record_SetClueStateOption.Instance);
						break;
					case "CanControlInBattle":
						data.CanControlInBattle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AI":
						data.AI = reader.Read<MOD.AI.NpcAI>(ES3UserType_MOD_AI_NpcAI.Instance);
						break;
					case "EditorSheetKey":
						data.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unrecognized names are skipped over instead of failing, so data carrying
					// properties not listed here still loads the rest.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates the target object first so the shared two-argument overload can fill it;
			// constructor defaults survive for any absent properties.
			var data = new MOD.CharacterData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}

	public class ES3UserType_MOD_CharacterDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_MOD_CharacterData.Instance at construction time, so the element
		/// serializer has to be built before this one or null is passed to the base.
		/// </summary>
		public ES3UserType_MOD_CharacterDataArray() : base(typeof(MOD.CharacterData[]), ES3UserType_MOD_CharacterData.Instance)
		{
			Instance = this;
		}
	}
}
