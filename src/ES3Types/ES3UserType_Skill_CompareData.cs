/*
 * Saves and loads GamePlayEvent.Skill.SkillCompareOption.CompareData through Easy Save 3 as ten
 * named properties. These are three enum values, a TargetData, four flags and two EDiceResult
 * lists. Every key that WriteObject stores is handled by ReadObject under the same name, so a
 * round trip restores all ten. Loading creates a new instance and assigns each recognised key in
 * data order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using DG.Tweening;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this type from being removed by Unity's code stripping. The attribute names
	/// the same ten keys written and read below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SkillType", "ExtraAttribute", "Attribute", "Target_Role", "EnableSelectRole", "EnableGlobalCheck", "IsPseudorandom", "PseudorandomResultList", "AgainSamePseudorandomResult", "AgainPseudorandomResultList")]
	public class ES3UserType_GamePlayEvent_Skill_CompareData : ES3ObjectType
	{
		/// <summary>
		/// Null until the constructor runs; the array type reads it when constructed.
		/// </summary>
		public static ES3Type Instance = null;

		/// <summary>
		/// The target type is nested inside SkillCompareOption, so the full nested path is needed
		/// here and at every cast.
		/// </summary>
		public ES3UserType_GamePlayEvent_Skill_CompareData() : base(typeof(global::GamePlayEvent.Skill.SkillCompareOption.CompareData)){ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Skill.SkillCompareOption.CompareData)obj;
			
			// All three enum fields share the single ES3Type_enum serializer. On reading, the
			// concrete enum type given as T decides which enum the value comes back as.
			writer.WriteProperty("SkillType", instance.SkillType, ES3Type_enum.Instance);
			writer.WriteProperty("ExtraAttribute", instance.ExtraAttribute, ES3Type_enum.Instance);
			writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
			// Target_Role is a single TargetData and uses its own fixed serializer on both sides.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("EnableSelectRole", instance.EnableSelectRole, ES3Type_bool.Instance);
			writer.WriteProperty("EnableGlobalCheck", instance.EnableGlobalCheck, ES3Type_bool.Instance);
			writer.WriteProperty("IsPseudorandom", instance.IsPseudorandom, ES3Type_bool.Instance);
			// Both EDiceResult lists take their serializer from ES3TypeMgr by the List of
			// EDiceResult type.
			writer.WriteProperty("PseudorandomResultList", instance.PseudorandomResultList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<EDiceResult>)));
			writer.WriteProperty("AgainSamePseudorandomResult", instance.AgainSamePseudorandomResult, ES3Type_bool.Instance);
			writer.WriteProperty("AgainPseudorandomResultList", instance.AgainPseudorandomResultList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<EDiceResult>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			// An explicit cast, so an object of any other type throws InvalidCastException.
			var instance = (global::GamePlayEvent.Skill.SkillCompareOption.CompareData)obj;
			
			// A key absent from the data leaves its field at the constructor value. A repeated key
			// overwrites the earlier one.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SkillType":
						// The read side names each enum type explicitly, matching the field it is
						// assigned to.
						instance.SkillType = reader.Read<global::GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "ExtraAttribute":
						instance.ExtraAttribute = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
						break;
					case "Attribute":
						instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<global::GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "EnableSelectRole":
						instance.EnableSelectRole = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "EnableGlobalCheck":
						instance.EnableGlobalCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsPseudorandom":
						instance.IsPseudorandom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "PseudorandomResultList":
						// No serializer is passed; the reader resolves one from the List of
						// EDiceResult type argument.
						instance.PseudorandomResultList = reader.Read<System.Collections.Generic.List<EDiceResult>>();
						break;
					case "AgainSamePseudorandomResult":
						instance.AgainSamePseudorandomResult = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "AgainPseudorandomResultList":
						instance.AgainPseudorandomResultList = reader.Read<System.Collections.Generic.List<EDiceResult>>();
						break;
					default:
						// Unknown keys are skipped so the remaining properties can still be read.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Uses the nested type's parameterless constructor, then fills it through the overload
			// above.
			var instance = new global::GamePlayEvent.Skill.SkillCompareOption.CompareData();
			ReadObject<T>(reader, instance);
			return instance;
		}

		
	}

	public class ES3UserType_GamePlayEvent_Skill_CompareDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes null as the element serializer if ES3UserType_GamePlayEvent_Skill_CompareData has
		/// not been constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Skill_CompareDataArray() : base(typeof(global::GamePlayEvent.Skill.SkillCompareOption.CompareData[]), ES3UserType_GamePlayEvent_Skill_CompareData.Instance)
		{
			Instance = this;
		}
	}
}
