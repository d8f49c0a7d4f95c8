/*
 * Saves and loads MOD.CharacterTemplateData through Easy Save 3: integer Id and CareerId, two
 * localized keys, four lists and an EditorSheetKey string. WriteObject writes each by name, and
 * ReadObject assigns whichever names the stream holds, skipping any it does not know. The
 * one-argument ReadObject creates a new CharacterTemplateData and fills it through the same
 * switch.
 */
using System;
using Sirenix.OdinInspector;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Id", "Name", "Des", "Attrs", "CareerId", "Skills", "Magics", "Traits", "EditorSheetKey"})]
	public class ES3UserType_MOD_CharacterTemplateData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_CharacterTemplateData() : base(typeof(MOD.CharacterTemplateData))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var data = (MOD.CharacterTemplateData)obj;
			writer.WriteProperty("Id", data.Id, ES3Type_int.Instance);
			// Name and Des use the template localization-key serializer, not the character one
			// used by MOD.CharacterData.
			writer.WriteProperty("Name", data.Name, ES3UserType_LocalizationCharacterTemplateKeyData.Instance);
			writer.WriteProperty("Des", data.Des, ES3UserType_LocalizationCharacterTemplateKeyData.Instance);
			// Each list serializer is looked up from its closed List type when written; the reads
			// below pass no serializer and let the reader resolve it from the type argument.
			writer.WriteProperty("Attrs", data.Attrs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.CharacterTemplateAttrData>)));
			// CareerId is a plain integer here, while MOD.CharacterData stores its career as a
			// NameToId.
			writer.WriteProperty("CareerId", data.CareerId, ES3Type_int.Instance);
			writer.WriteProperty("Skills", data.Skills, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.CharacterTemplateSkillData>)));
			writer.WriteProperty("Magics", data.Magics, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.CharGenMagicData>)));
			writer.WriteProperty("Traits", data.Traits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.CharGenTraitData>)));
			writer.WriteProperty("EditorSheetKey", data.EditorSheetKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var data = (MOD.CharacterTemplateData)obj;
			// Assignment is by name, so a template saved without, for example, Traits loads with
			// Traits left at its constructed value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "Id":
						data.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Name":
						data.Name = reader.Read<LocalizationCharacterTemplateKeyData>(ES3UserType_LocalizationCharacterTemplateKeyData.Instance);
						break;
					case "Des":
						data.Des = reader.Read<LocalizationCharacterTemplateKeyData>(ES3UserType_LocalizationCharacterTemplateKeyData.Instance);
						break;
					case "Attrs":
						data.Attrs = reader.Read<System.Collections.Generic.List<MOD.CharacterTemplateAttrData>>();
						break;
					case "CareerId":
						data.CareerId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Skills":
						data.Skills = reader.Read<System.Collections.Generic.List<MOD.CharacterTemplateSkillData>>();
						break;
					case "Magics":
						data.Magics = reader.Read<System.Collections.Generic.List<MOD.CharGenMagicData>>();
						break;
					case "Traits":
						data.Traits = reader.Read<System.Collections.Generic.List<MOD.CharGenTraitData>>();
						break;
					case "EditorSheetKey":
						data.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var data = new MOD.CharacterTemplateData();
			this.ReadObject<T>(reader, data);
			return data;
		}
	}

	public class ES3UserType_MOD_CharacterTemplateDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses the element serializer's Instance as it stands at construction, so
		/// ES3UserType_MOD_CharacterTemplateData must be built first.
		/// </summary>
		public ES3UserType_MOD_CharacterTemplateDataArray() : base(typeof(MOD.CharacterTemplateData[]), ES3UserType_MOD_CharacterTemplateData.Instance)
		{
			Instance = this;
		}
	}
}
