/*
 * Serializes MOD.CharacterTemplateSkillData with Easy Save 3 as a GamePlayEvent.EExploreSkill enum
 * named Skill and an integer Value, matched by name on load with unknown names skipped. The array
 * type reuses this serializer's Instance for each element.
 */
using System;
using Sirenix.OdinInspector;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Skill", "Value"})]
	public class ES3UserType_MOD_CharacterTemplateSkillData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CharacterTemplateSkillData() : base(typeof(MOD.CharacterTemplateSkillData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var data = (MOD.CharacterTemplateSkillData)obj;
			writer.WriteProperty("Skill", data.Skill, ES3Type_enum.Instance);
			writer.WriteProperty("Value", data.Value, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var data = (MOD.CharacterTemplateSkillData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Skill":
						// Read with GamePlayEvent.EExploreSkill as the type argument, matching the
						// enum serializer used on write.
						data.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
						break;
					case "Value":
						data.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var data = new MOD.CharacterTemplateSkillData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}

	public class ES3UserType_MOD_CharacterTemplateSkillDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_CharacterTemplateSkillData to be constructed first; otherwise
		/// its Instance is still null when passed to the base.
		/// </summary>
		public ES3UserType_MOD_CharacterTemplateSkillDataArray() : base(typeof(MOD.CharacterTemplateSkillData[]), ES3UserType_MOD_CharacterTemplateSkillData.Instance)
		{
			Instance = this;
		}
	}
}
