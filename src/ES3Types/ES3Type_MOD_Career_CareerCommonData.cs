/*
 * Lets the ES3 save system write and read MOD.CareerCommonData, which bundles twelve unlock-check
 * records and one list of focus-skill entries. Each of the twelve records goes through
 * ES3UserType_MOD_CareerCommonCheckData, so those records nest their own Loc, Checks and AnyReach
 * properties. The focus-skill list is resolved by type from the type manager. Reading walks the
 * stored property names, fills matching fields, and skips the rest, so saves written with fewer or
 * extra properties still load. The array type wraps this type's static Instance.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// These thirteen names match the strings used in WriteObject and the case labels in
	/// ReadObject; renaming only one side would make that property be written but skipped on load.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "CareerItemRegionUnlockCheckData", "FocusSkill1RegionUnlockCheckData", "CareerBattleSkillRegionUnlockCheckData", "FocusSkill2RegionUnlockCheckData", "CareerItem2UnlockCheckData", "CareerItem3UnlockCheckData", "FocusSkill1Part2UnlockCheckData", "FocusSkill1Part3UnlockCheckData", "CareerBattleSkill2UnlockCheckData", "CareerBattleSkill3UnlockCheckData", "FocusSkill2Part2UnlockCheckData", "FocusSkill2Part3UnlockCheckData", "FocusSkillCheckAndEffectDatas" })]
	public class ES3UserType_MOD_CareerCommonData : ES3ObjectType
	{
		public static ES3Type Instance;

		// Instance is static and set by whichever constructor call ran last, and the array type
		// below reads it.
		public ES3UserType_MOD_CareerCommonData() : base(typeof(MOD.CareerCommonData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CareerCommonData)obj;
			
			// Each of these twelve writes relies on ES3UserType_MOD_CareerCommonCheckData.Instance
			// being constructed already, since its static Instance is passed directly as the
			// serializer.
			writer.WriteProperty("CareerItemRegionUnlockCheckData", instance.CareerItemRegionUnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("FocusSkill1RegionUnlockCheckData", instance.FocusSkill1RegionUnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("CareerBattleSkillRegionUnlockCheckData", instance.CareerBattleSkillRegionUnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("FocusSkill2RegionUnlockCheckData", instance.FocusSkill2RegionUnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("CareerItem2UnlockCheckData", instance.CareerItem2UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("CareerItem3UnlockCheckData", instance.CareerItem3UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("FocusSkill1Part2UnlockCheckData", instance.FocusSkill1Part2UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("FocusSkill1Part3UnlockCheckData", instance.FocusSkill1Part3UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("CareerBattleSkill2UnlockCheckData", instance.CareerBattleSkill2UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("CareerBattleSkill3UnlockCheckData", instance.CareerBattleSkill3UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("FocusSkill2Part2UnlockCheckData", instance.FocusSkill2Part2UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			writer.WriteProperty("FocusSkill2Part3UnlockCheckData", instance.FocusSkill2Part3UnlockCheckData, ES3UserType_MOD_CareerCommonCheckData.Instance);
			// This is the only property here whose serializer comes from the type manager; it
			// covers a List of MOD.CareerFocusSkillData, whose elements use that type's own
			// registered serializer.
			writer.WriteProperty("FocusSkillCheckAndEffectDatas", instance.FocusSkillCheckAndEffectDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.CareerFocusSkillData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CareerCommonData)obj;
			// Properties are consumed in stored order, one case per name. A save whose first
			// property is FocusSkillCheckAndEffectDatas is read correctly even though it is
			// written last.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CareerItemRegionUnlockCheckData":
						// Each unlock-check property is read back with the same nested serializer
						// it was written with, producing a fresh CareerCommonCheckData that
						// replaces the field.
						instance.CareerItemRegionUnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "FocusSkill1RegionUnlockCheckData":
						instance.FocusSkill1RegionUnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "CareerBattleSkillRegionUnlockCheckData":
						instance.CareerBattleSkillRegionUnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "FocusSkill2RegionUnlockCheckData":
						instance.FocusSkill2RegionUnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "CareerItem2UnlockCheckData":
						instance.CareerItem2UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "CareerItem3UnlockCheckData":
						instance.CareerItem3UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "FocusSkill1Part2UnlockCheckData":
						instance.FocusSkill1Part2UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "FocusSkill1Part3UnlockCheckData":
						instance.FocusSkill1Part3UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "CareerBattleSkill2UnlockCheckData":
						instance.CareerBattleSkill2UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "CareerBattleSkill3UnlockCheckData":
						instance.CareerBattleSkill3UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "FocusSkill2Part2UnlockCheckData":
						instance.FocusSkill2Part2UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "FocusSkill2Part3UnlockCheckData":
						instance.FocusSkill2Part3UnlockCheckData = reader.Read<MOD.CareerCommonCheckData>(ES3UserType_MOD_CareerCommonCheckData.Instance);
						break;
					case "FocusSkillCheckAndEffectDatas":
						// No serializer argument is given, so the reader picks one from the
						// generic List<MOD.CareerFocusSkillData> type, matching the type-manager
						// lookup used on write.
						instance.FocusSkillCheckAndEffectDatas = reader.Read<System.Collections.Generic.List<MOD.CareerFocusSkillData>>();
						break;
					default:
						// Skipping advances past the unknown value; without it the next loop pass
						// would read that value's data as a property name.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object is built with its parameterless constructor, so any of the thirteen
			// fields missing from the save keeps the constructor's value.
			var instance = new MOD.CareerCommonData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CareerCommonDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This is built from the element type's Instance, so it needs
		/// ES3UserType_MOD_CareerCommonData to be constructed first.
		/// </summary>
		public ES3UserType_MOD_CareerCommonDataArray() : base(typeof(MOD.CareerCommonData[]), ES3UserType_MOD_CareerCommonData.Instance)
		{
			Instance = this;
		}
	}
}
