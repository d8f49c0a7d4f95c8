/*
 * Converts MOD.DiceCheckElementData to and from Easy Save 3 data through eleven keys: seven enums,
 * a bool, an int, a string and a float. WriteObject writes every key in a fixed order. The filling
 * ReadObject accepts keys in any order and skips unknown ones, and the other ReadObject starts
 * from a new instance. The DiceCheckConfigData serializer uses this type's static Instance for
 * both of its nested values, so this one has to be constructed for those calls to get a
 * serializer.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckType", "Attr", "ExtraAttr", "Skill", "UniteSkill", "TargetResult", "IsOverrideCheck", "OverrideCheckValue", "OverrideCheckString", "CheckValueRatio", "TargetType")]
	public class ES3UserType_MOD_DiceCheckElementData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceCheckElementData() : base(typeof(MOD.DiceCheckElementData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.DiceCheckElementData)obj;
			writer.WriteProperty("CheckType", instance.CheckType, ES3Type_enum.Instance);
			writer.WriteProperty("Attr", instance.Attr, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			// Skill and UniteSkill are both EExploreSkill values saved under separate keys, and
			// each is restored independently on load.
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("UniteSkill", instance.UniteSkill, ES3Type_enum.Instance);
			writer.WriteProperty("TargetResult", instance.TargetResult, ES3Type_enum.Instance);
			writer.WriteProperty("IsOverrideCheck", instance.IsOverrideCheck, ES3Type_bool.Instance);
			// The override value, string and ratio are written whether or not IsOverrideCheck is
			// set, so all three round-trip regardless of that flag.
			writer.WriteProperty("OverrideCheckValue", instance.OverrideCheckValue, ES3Type_int.Instance);
			writer.WriteProperty("OverrideCheckString", instance.OverrideCheckString, ES3Type_string.Instance);
			writer.WriteProperty("CheckValueRatio", instance.CheckValueRatio, ES3Type_float.Instance);
			writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.DiceCheckElementData)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckType":
						instance.CheckType= reader.Read<EDiceValueType>(ES3Type_enum.Instance);
						break;
					case "Attr":
						instance.Attr= reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr= reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill= reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "UniteSkill":
						instance.UniteSkill= reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "TargetResult":
						instance.TargetResult= reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					case "IsOverrideCheck":
						instance.IsOverrideCheck= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "OverrideCheckValue":
						instance.OverrideCheckValue= reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "OverrideCheckString":
						instance.OverrideCheckString= reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CheckValueRatio":
						// CheckValueRatio is read as a Single with no clamping, so any stored
						// value, including zero or a negative number, loads as written.
						instance.CheckValueRatio= reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "TargetType":
						// TargetType is an enum nested in BattleSkillEvent and is read through the
						// same shared enum serializer as the others.
						instance.TargetType= reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.DiceCheckElementData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// This array serializer reuses the element type's Instance for each element.
	/// </summary>
	public class ES3UserType_MOD_DiceCheckElementDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceCheckElementDataArray() : base(typeof(MOD.DiceCheckElementData[]), ES3UserType_MOD_DiceCheckElementData.Instance)
		{
			Instance = this;
		}
	}
}
