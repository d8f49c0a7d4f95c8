/*
 * Saves and loads MOD.BuffEventData.DiceCheckElement with Easy Save 3 as four enum fields and four
 * bool fields. Every enum is written with the shared ES3Type_enum and gets its concrete type back
 * from the Read type argument. The ReadObject overloads work as a pair: one makes a new element
 * and passes it to the one that fills fields by key.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Attr", "IncludeAllAttr", "CheckSkill", "IncludeAllSkill", "ExtraAttr", "IncludeAllExtraAttr", "IncludeCustomSkill", "CheckResult")]
	public class ES3UserType_MOD_DiceCheckElement : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceCheckElement() : base(typeof(MOD.BuffEventData.DiceCheckElement)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The writer emits all eight keys on every call, including enum values at their
			// defaults, so stored data for one element carries the full set.
			var instance = (MOD.BuffEventData.DiceCheckElement)obj;
			writer.WriteProperty("Attr", instance.Attr, ES3Type_enum.Instance);
			writer.WriteProperty("IncludeAllAttr", instance.IncludeAllAttr, ES3Type_bool.Instance);
			writer.WriteProperty("CheckSkill", instance.CheckSkill, ES3Type_enum.Instance);
			writer.WriteProperty("IncludeAllSkill", instance.IncludeAllSkill, ES3Type_bool.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("IncludeAllExtraAttr", instance.IncludeAllExtraAttr, ES3Type_bool.Instance);
			writer.WriteProperty("IncludeCustomSkill", instance.IncludeCustomSkill, ES3Type_bool.Instance);
			writer.WriteProperty("CheckResult", instance.CheckResult, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.BuffEventData.DiceCheckElement)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Attr":
						// The enum type on each read, here EHeroAttribute, comes from the type
						// argument, because the write call passes only the shared ES3Type_enum. It
						// must match the field's declared type.
						instance.Attr= reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "IncludeAllAttr":
						instance.IncludeAllAttr= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckSkill":
						instance.CheckSkill= reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "IncludeAllSkill":
						instance.IncludeAllSkill= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr= reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "IncludeAllExtraAttr":
						instance.IncludeAllExtraAttr= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IncludeCustomSkill":
						instance.IncludeCustomSkill= reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CheckResult":
						// CheckResult uses EDiceResult, the same enum that DiceResultCheck stores
						// as a list and DiceCheckElementData stores as TargetResult.
						instance.CheckResult= reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.BuffEventData.DiceCheckElement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_DiceCheckElementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_DiceCheckElementArray() : base(typeof(MOD.BuffEventData.DiceCheckElement[]), ES3UserType_MOD_DiceCheckElement.Instance)
		{
			Instance = this;
		}
	}
}
