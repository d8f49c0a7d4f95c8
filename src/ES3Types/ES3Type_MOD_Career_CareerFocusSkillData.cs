/*
 * Lets the ES3 save system write and read MOD.CareerFocusSkillData, which pairs an EExploreSkill
 * enum value with one focus-skill effect entry and one check entry. The enum uses ES3Type_enum and
 * the two entries use their own generated serializers, so the saved form nests those objects.
 * Reading matches names, skips unknown ones and leaves missing fields unchanged.
 */
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Skill", "EffectData", "CheckData" })]
	public class ES3UserType_MOD_CareerFocusSkillData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CareerFocusSkillData() : base(typeof(MOD.CareerFocusSkillData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CareerFocusSkillData)obj;
			
			// The enum is written through the shared ES3Type_enum serializer, and reading uses the
			// same serializer with GamePlayEvent.EExploreSkill as the target type.
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("EffectData", instance.EffectData, ES3UserType_MOD_FocusSkillEffectData.Instance);
			writer.WriteProperty("CheckData", instance.CheckData, ES3UserType_MOD_FocusSkillCheckData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CareerFocusSkillData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "EffectData":
						// EffectData and CheckData are each replaced by a newly read object;
						// neither is merged into an existing one.
						instance.EffectData = reader.Read<MOD.FocusSkillEffectData>(ES3UserType_MOD_FocusSkillEffectData.Instance);
						break;
					case "CheckData":
						instance.CheckData = reader.Read<MOD.FocusSkillCheckData>(ES3UserType_MOD_FocusSkillCheckData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Any of the three properties absent from the save keeps the value given by the
			// parameterless constructor.
			var instance = new MOD.CareerFocusSkillData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CareerFocusSkillDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_CareerFocusSkillData constructed first, since its Instance is
		/// passed in here.
		/// </summary>
		public ES3UserType_MOD_CareerFocusSkillDataArray() : base(typeof(MOD.CareerFocusSkillData[]), ES3UserType_MOD_CareerFocusSkillData.Instance)
		{
			Instance = this;
		}
	}
}
