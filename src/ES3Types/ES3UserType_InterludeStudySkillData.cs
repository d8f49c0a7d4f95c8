/*
 * Saves and loads MOD.InterludeStudySkillData as a luck flag and a GamePlayEvent.EExploreSkill
 * value, written with the bool and enum serializers and read back by matching property names.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"UseLuck", "Skill"})]
	public class ES3UserType_MOD_InterludeStudySkillData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_InterludeStudySkillData() : base(typeof(MOD.InterludeStudySkillData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.InterludeStudySkillData)obj;
			writer.WriteProperty("UseLuck", instance.UseLuck, ES3Type_bool.Instance);
			// Skill goes through the general ES3Type_enum serializer; on read, the generic
			// argument EExploreSkill gives the enum type being read.
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.InterludeStudySkillData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "UseLuck":
						instance.UseLuck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.InterludeStudySkillData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_InterludeStudySkillDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is taken when this constructor runs, so it must
		/// already exist for elements to have a serializer.
		/// </summary>
		public ES3UserType_MOD_InterludeStudySkillDataArray() : base(typeof(MOD.InterludeStudySkillData[]), ES3UserType_MOD_InterludeStudySkillData.Instance)
		{
			Instance = this;
		}
	}
}
