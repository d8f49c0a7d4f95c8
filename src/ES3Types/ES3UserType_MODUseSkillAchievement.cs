/*
 * An Easy Save 3 serializer for MOD.UseSkillAchievement. WriteObject stores four fields under
 * fixed string keys, and the two ReadObject overloads match those keys to put the values back onto
 * an existing instance or a new one. Skill and Result go through the shared enum serializer. Both
 * localization fields are handed to the static Instance of the LocalizationAchievementKeyData
 * serializer. The array class reuses this serializer for each element, so this class has to be
 * constructed before it.
 */
using UnityEngine;
using MOD;

namespace ES3Types
{
	/// <summary>
	/// Preserve stops Unity's managed code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Skill", "Result", "AchievementName", "AchievementDes"})]
	public class ES3UserType_MOD_UseSkillAchievement : ES3ObjectType
	{
		public static ES3Type Instance;

		// The constructor publishes itself as Instance. The array type below, and any serializer
		// that reads Instance, sees null until this constructor has run.
		public ES3UserType_MOD_UseSkillAchievement() : base(typeof(MOD.UseSkillAchievement)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.UseSkillAchievement)obj;
			
			// These string keys are what ReadObject matches on. Renaming one sends values stored
			// under the old key into reader.Skip.
			writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("AchievementName", instance.AchievementName, ES3UserType_LocalizationAchievementKeyData.Instance);
			writer.WriteProperty("AchievementDes", instance.AchievementDes, ES3UserType_LocalizationAchievementKeyData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.UseSkillAchievement)obj;
			// Keys are handled in the order they are stored. A key with no case is skipped so the
			// read carries on, and a field missing from the data keeps its current value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Skill":
						instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Result":
						instance.Result = reader.Read<EDiceResult>(ES3Type_enum.Instance);
						break;
					case "AchievementName":
						instance.AchievementName = reader.Read<LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
						break;
					case "AchievementDes":
						instance.AchievementDes = reader.Read<LocalizationAchievementKeyData>(ES3UserType_LocalizationAchievementKeyData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.UseSkillAchievement();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_UseSkillAchievementArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is whatever Instance holds at this point, which is null unless
		/// ES3UserType_MOD_UseSkillAchievement was constructed first.
		/// </summary>
		public ES3UserType_MOD_UseSkillAchievementArray() : base(typeof(MOD.UseSkillAchievement[]), ES3UserType_MOD_UseSkillAchievement.Instance)
		{
			Instance = this;
		}
	}
}
