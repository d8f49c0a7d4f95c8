/*
 * Easy Save 3 serializer for ChooseRole_SelfValueCheck and its arrays. It stores eleven public
 * fields and the private _baseKey. Reading walks the stored property names, assigns each one it
 * recognises and skips the rest, so missing values keep their constructor defaults.
 * ReadObject<T>(reader) creates the instance that the other overload fills.
 */
using Game;
using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Attribute", "Skill", "ExtraAttr", "CompareType", "CompareValue", "CompareWithMaxValue", "MaxValueRatio", "CompareWithOtherAttr", "CompareAttribute", "CompareSkill", "CompareExtraAttr", "_baseKey"})]
	public class ES3UserType_ChooseRole_SelfValueCheck : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_ChooseRole_SelfValueCheck() : base(typeof(global::ChooseRole_SelfValueCheck)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::ChooseRole_SelfValueCheck)obj;
			
			// Attribute, Skill and ExtraAttr use the same three enum types as CompareAttribute,
			// CompareSkill and CompareExtraAttr below. All six go through ES3Type_enum.Instance.
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
			writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
			// CompareValue is an int and MaxValueRatio a float. Each is written with its own
			// serializer and read back as Int32 and Single.
			writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
			writer.WriteProperty("CompareWithMaxValue", instance.CompareWithMaxValue, ES3Type_bool.Instance);
			writer.WriteProperty("MaxValueRatio", instance.MaxValueRatio, ES3Type_float.Instance);
			// The two flags, CompareWithMaxValue and CompareWithOtherAttr, are separate bools, so
			// each one loads independently of the other.
			writer.WriteProperty("CompareWithOtherAttr", instance.CompareWithOtherAttr, ES3Type_bool.Instance);
			writer.WriteProperty("CompareAttribute", instance.CompareAttribute, ES3Type_enum.Instance);
			writer.WriteProperty("CompareSkill", instance.CompareSkill, ES3Type_enum.Instance);
			writer.WriteProperty("CompareExtraAttr", instance.CompareExtraAttr, ES3Type_enum.Instance);
			writer.WritePrivateField("_baseKey", instance);
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::ChooseRole_SelfValueCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Attribute":
						instance.Attribute = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttr":
						instance.ExtraAttr = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "CompareType":
						// CompareType is written qualified with global::MOD, which resolves
						// ECompareType from the global namespace.
						instance.CompareType = reader.Read<global::MOD.ECompareType>(ES3Type_enum.Instance);
						break;
					case "CompareValue":
						instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CompareWithMaxValue":
						instance.CompareWithMaxValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MaxValueRatio":
						instance.MaxValueRatio = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "CompareWithOtherAttr":
						instance.CompareWithOtherAttr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CompareAttribute":
						// Each Compare* field reads back as the same enum type as its counterpart:
						// EHeroAttribute, EExploreSkill and ERoleExtraAttribute.
						instance.CompareAttribute = reader.Read<global::EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "CompareSkill":
						instance.CompareSkill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "CompareExtraAttr":
						instance.CompareExtraAttr = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						// _baseKey is set by name through reflection on the instance, after its
						// string is read without a type argument.
						reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The parameterless constructor supplies every value that the stored data lacks.
			var instance = new global::ChooseRole_SelfValueCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_ChooseRole_SelfValueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This constructor wraps ES3UserType_ChooseRole_SelfValueCheck.Instance, so that
		/// serializer must be constructed first.
		/// </summary>
		public ES3UserType_ChooseRole_SelfValueCheckArray() : base(typeof(global::ChooseRole_SelfValueCheck[]), ES3UserType_ChooseRole_SelfValueCheck.Instance)
		{
			Instance = this;
		}
	}
}
