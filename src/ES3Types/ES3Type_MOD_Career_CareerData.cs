/*
 * Lets the ES3 save system write and read MOD.CareerData, a record of 25 properties: ints,
 * strings, localization keys, int lists, and three sets of special-skill unlock, focus-skill check
 * and focus-skill effect entries. Plain values use the fixed int, string and bool serializers, and
 * the two focus-skill types use their generated static instances. The int lists and
 * SpecialSkillUnlockData entries are resolved through the type manager at each call. Reading
 * dispatches on each stored name and skips unknown ones. Missing names leave fields as the target
 * object already had them. The array type wraps this type's static Instance.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// The 25 names here, the 25 WriteProperty keys and the 25 case labels must agree exactly; a
	/// key renamed on only one side is written but then skipped on load.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Id", "Name", "Des", "SkillIdsAtLeast", "SkillIdsAtMost", "SkillPointAlgorithm", "BaseGold", "BaseItems", "Coin", "Parts", "Luck", "Bullet", "UnlockItem1", "UnlockItem2", "UnlockItem3", "UnlockSpecialSkillData1", "UnlockSpecialSkillData2", "UnlockSpecialSkillData3", "FocusSkillCheckData1", "FocusSkillCheckData2", "FocusSkillCheckData3", "FocusSkillEffectData1", "FocusSkillEffectData2", "FocusSkillEffectData3", "EditorSheetKey" })]
	public class ES3UserType_MOD_CareerData : ES3ObjectType
	{
		public static ES3Type Instance;

		// The constructor publishes Instance for the array type below; priority is set to 1 as in
		// every serializer in this set.
		public ES3UserType_MOD_CareerData() : base(typeof(MOD.CareerData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CareerData)obj;
			
			// The integer properties, from Id through UnlockItem3, all go through
			// ES3Type_int.Instance and are read back as Int32 with the same serializer.
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			// Name and Des share the LocalizationCareerKeyData serializer, so both must be read
			// with it too, as cases Name and Des do.
			writer.WriteProperty("Name", instance.Name, ES3UserType_LocalizationCareerKeyData.Instance);
			writer.WriteProperty("Des", instance.Des, ES3UserType_LocalizationCareerKeyData.Instance);
			// SkillIdsAtLeast, SkillIdsAtMost and BaseItems are all List<int>, and each write
			// looks the list serializer up again from the type manager.
			writer.WriteProperty("SkillIdsAtLeast", instance.SkillIdsAtLeast, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("SkillIdsAtMost", instance.SkillIdsAtMost, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("SkillPointAlgorithm", instance.SkillPointAlgorithm, ES3Type_string.Instance);
			writer.WriteProperty("BaseGold", instance.BaseGold, ES3Type_int.Instance);
			writer.WriteProperty("BaseItems", instance.BaseItems, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Coin", instance.Coin, ES3Type_int.Instance);
			writer.WriteProperty("Parts", instance.Parts, ES3Type_int.Instance);
			writer.WriteProperty("Luck", instance.Luck, ES3Type_int.Instance);
			writer.WriteProperty("Bullet", instance.Bullet, ES3Type_int.Instance);
			writer.WriteProperty("UnlockItem1", instance.UnlockItem1, ES3Type_int.Instance);
			writer.WriteProperty("UnlockItem2", instance.UnlockItem2, ES3Type_int.Instance);
			writer.WriteProperty("UnlockItem3", instance.UnlockItem3, ES3Type_int.Instance);
			// SpecialSkillUnlockData has no static Instance referenced here, so the type manager
			// supplies its serializer on both write and read for all three slots.
			writer.WriteProperty("UnlockSpecialSkillData1", instance.UnlockSpecialSkillData1, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpecialSkillUnlockData)));
			writer.WriteProperty("UnlockSpecialSkillData2", instance.UnlockSpecialSkillData2, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpecialSkillUnlockData)));
			writer.WriteProperty("UnlockSpecialSkillData3", instance.UnlockSpecialSkillData3, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpecialSkillUnlockData)));
			// The three check entries and three effect entries use static serializer instances,
			// which must exist before the first save or load of a CareerData.
			writer.WriteProperty("FocusSkillCheckData1", instance.FocusSkillCheckData1, ES3UserType_MOD_FocusSkillCheckData.Instance);
			writer.WriteProperty("FocusSkillCheckData2", instance.FocusSkillCheckData2, ES3UserType_MOD_FocusSkillCheckData.Instance);
			writer.WriteProperty("FocusSkillCheckData3", instance.FocusSkillCheckData3, ES3UserType_MOD_FocusSkillCheckData.Instance);
			writer.WriteProperty("FocusSkillEffectData1", instance.FocusSkillEffectData1, ES3UserType_MOD_FocusSkillEffectData.Instance);
			writer.WriteProperty("FocusSkillEffectData2", instance.FocusSkillEffectData2, ES3UserType_MOD_FocusSkillEffectData.Instance);
			writer.WriteProperty("FocusSkillEffectData3", instance.FocusSkillEffectData3, ES3UserType_MOD_FocusSkillEffectData.Instance);
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CareerData)obj;
			// Each stored name is handled independently. For a save holding only Id and BaseGold,
			// only those two fields change and the other 23 keep their current values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Name":
						instance.Name = reader.Read<LocalizationCareerKeyData>(ES3UserType_LocalizationCareerKeyData.Instance);
						break;
					case "Des":
						instance.Des = reader.Read<LocalizationCareerKeyData>(ES3UserType_LocalizationCareerKeyData.Instance);
						break;
					case "SkillIdsAtLeast":
						// The three int-list reads pass no serializer and rely on the generic
						// List<int> argument to choose one, matching the type-manager lookup used
						// when writing.
						instance.SkillIdsAtLeast = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "SkillIdsAtMost":
						instance.SkillIdsAtMost = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "SkillPointAlgorithm":
						instance.SkillPointAlgorithm = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "BaseGold":
						instance.BaseGold = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "BaseItems":
						instance.BaseItems = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Coin":
						instance.Coin = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Parts":
						instance.Parts = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Luck":
						instance.Luck = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Bullet":
						instance.Bullet = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UnlockItem1":
						instance.UnlockItem1 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UnlockItem2":
						instance.UnlockItem2 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UnlockItem3":
						instance.UnlockItem3 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "UnlockSpecialSkillData1":
						// The type-manager lookup is repeated for each of the three slots,
						// mirroring the write side.
						instance.UnlockSpecialSkillData1 = reader.Read<MOD.SpecialSkillUnlockData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpecialSkillUnlockData)));
						break;
					case "UnlockSpecialSkillData2":
						instance.UnlockSpecialSkillData2 = reader.Read<MOD.SpecialSkillUnlockData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpecialSkillUnlockData)));
						break;
					case "UnlockSpecialSkillData3":
						instance.UnlockSpecialSkillData3 = reader.Read<MOD.SpecialSkillUnlockData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpecialSkillUnlockData)));
						break;
					case "FocusSkillCheckData1":
						instance.FocusSkillCheckData1 = reader.Read<MOD.FocusSkillCheckData>(ES3UserType_MOD_FocusSkillCheckData.Instance);
						break;
					case "FocusSkillCheckData2":
						instance.FocusSkillCheckData2 = reader.Read<MOD.FocusSkillCheckData>(ES3UserType_MOD_FocusSkillCheckData.Instance);
						break;
					case "FocusSkillCheckData3":
						instance.FocusSkillCheckData3 = reader.Read<MOD.FocusSkillCheckData>(ES3UserType_MOD_FocusSkillCheckData.Instance);
						break;
					case "FocusSkillEffectData1":
						instance.FocusSkillEffectData1 = reader.Read<MOD.FocusSkillEffectData>(ES3UserType_MOD_FocusSkillEffectData.Instance);
						break;
					case "FocusSkillEffectData2":
						instance.FocusSkillEffectData2 = reader.Read<MOD.FocusSkillEffectData>(ES3UserType_MOD_FocusSkillEffectData.Instance);
						break;
					case "FocusSkillEffectData3":
						instance.FocusSkillEffectData3 = reader.Read<MOD.FocusSkillEffectData>(ES3UserType_MOD_FocusSkillEffectData.Instance);
						break;
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unrecognised names are consumed and discarded so that one stale property
						// does not stop the remaining fields from loading.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The parameterless constructor supplies the defaults for every property the save does
			// not contain.
			var instance = new MOD.CareerData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CareerDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance must be non-null when this runs, so
		/// ES3UserType_MOD_CareerData has to be constructed first.
		/// </summary>
		public ES3UserType_MOD_CareerDataArray() : base(typeof(MOD.CareerData[]), ES3UserType_MOD_CareerData.Instance)
		{
			Instance = this;
		}
	}
}
