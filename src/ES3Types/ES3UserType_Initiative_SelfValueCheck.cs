/*
 * Saves and restores Initiative_SelfValueCheck with Easy Save 3. The object carries seven enums,
 * four bools, one int, one float and the private _baseKey. WriteObject emits each value under its
 * field name with a matching built-in handler. ReadObject assigns values by name and skips unknown
 * names. The one-argument form fills a new instance, and the array handler wraps this element
 * handler.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Thirteen fields and the inherited _baseKey are saved by name. Several of them, such as
	/// Attribute, Skill and ExtraAttr, and their Compare counterparts, are stored whether or not
	/// the flags make them relevant.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Attribute", "Skill", "ExtraAttr", "CompareType", "CompareValue", "CompareWithMaxValue", "MaxValueRatio", "IsRoundCompareType", "CompareWithOtherAttr", "CompareAttribute", "CompareSkill", "CompareExtraAttr", "CheckAllAlly", "_baseKey")]
	public class ES3UserType_Initiative_SelfValueCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Initiative_SelfValueCheck() : base(typeof(Initiative_SelfValueCheck)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (Initiative_SelfValueCheck)obj;
			
			// Seven enum fields share ES3Type_enum.Instance; the read side gets each concrete enum
			// from the generic argument (EHeroAttribute, GamePlayEvent.EExploreSkill,
			// ERoleExtraAttribute, MOD.ECompareType).
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			// CompareValue is the only int here and MaxValueRatio the only float; both sides must
			// keep the same handler for each.
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WriteProperty("CompareWithMaxValue", instance.CompareWithMaxValue, ES3Type_bool.Instance);
			writer.WriteProperty("MaxValueRatio", instance.MaxValueRatio, ES3Type_float.Instance);
			writer.WriteProperty("IsRoundCompareType", instance.IsRoundCompareType, ES3Type_bool.Instance);
			writer.WriteProperty("CompareWithOtherAttr", instance.CompareWithOtherAttr, ES3Type_bool.Instance);
			// CompareAttribute, CompareSkill and CompareExtraAttr use the same enum types as
			// Attribute, Skill and ExtraAttr, as the read cases confirm.
			writer.WriteProperty("CompareAttribute", instance.CompareAttribute, ES3Type_enum.Instance);
			writer.WriteProperty("CompareSkill", instance.CompareSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CompareExtraAttr", instance.CompareExtraAttr, ES3Type_enum.Instance);
			// CheckAllAlly is the last of the class's own fields written. Order does not matter on
			// load, since the reader matches by name.
			writer.WriteProperty("CheckAllAlly", instance.CheckAllAlly, ES3Type_bool.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (Initiative_SelfValueCheck)obj;
			// For example, data with Attribute, CompareValue and CheckAllAlly sets those three and
			// leaves the other ten fields and _baseKey at their existing values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Attribute":
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "CompareType":
						instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareWithMaxValue":
						instance.CompareWithMaxValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxValueRatio":
						// The float handler is needed here; reading MaxValueRatio with the int
						// handler would not match how it was written.
						instance.MaxValueRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsRoundCompareType":
						instance.IsRoundCompareType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CompareWithOtherAttr":
						instance.CompareWithOtherAttr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CompareAttribute":
						instance.CompareAttribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CompareSkill":
						instance.CompareSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CompareExtraAttr":
						instance.CompareExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "CheckAllAlly":
						instance.CheckAllAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						// The private _baseKey is assigned by name through the reader, as on the
						// write side.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						// Skip consumes the value of any name not listed above so the loop stays
						// aligned.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Values missing from the data fall back to what the parameterless constructor sets.
            var instance = new Initiative_SelfValueCheck();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Initiative_SelfValueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance must already be set when this runs.
		/// </summary>
		public ES3UserType_Initiative_SelfValueCheckArray() : base(typeof(Initiative_SelfValueCheck[]), ES3UserType_Initiative_SelfValueCheck.Instance)
		{
			Instance = this;
		}
	}
}
