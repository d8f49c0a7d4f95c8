/*
 * Gives Easy Save a serializer for skill entries. It mirrors the role attribute serializer but has
 * two localization keys and an EIdBelongsTo enum in place of the extra description. Properties are
 * written in a fixed order and read back by name, so the order in the stream does not matter for
 * loading. Entries built by the parameterless ReadObject start from default field values before
 * the stored properties are applied.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IconPath", "IconPathReference", "Name", "Des", "Id", "EIdBelongsTo" })]
    public class ES3UserType_MOD_GlobalSkillData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_GlobalSkillData() : base(typeof(MOD.GlobalSkillData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.GlobalSkillData)obj;
            writer.WriteProperty("IconPath", data.IconPath, ES3Type_string.Instance);
            writer.WriteProperty("IconPathReference", data.IconPathReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("Name", data.Name, ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
            writer.WriteProperty("Des", data.Des, ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
            writer.WriteProperty("Id", data.Id, ES3Type_int.Instance);
            // EIdBelongsTo is stored through the shared enum serializer; the read side names the
            // enum type so the value comes back as that enum.
            writer.WriteProperty("EIdBelongsTo", data.EIdBelongsTo, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.GlobalSkillData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IconPath":
                        data.IconPath = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "IconPathReference":
                        data.IconPathReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "Name":
                        data.Name = reader.Read<LocalizationBaseRuleDataKeyData>(ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
                        break;
                    case "Des":
                        data.Des = reader.Read<LocalizationBaseRuleDataKeyData>(ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
                        break;
                    case "Id":
                        data.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "EIdBelongsTo":
                        // The field and its enum type share the name EIdBelongsTo; the qualified
                        // MOD.EIdBelongsTo here refers to the type.
                        data.EIdBelongsTo = reader.Read<MOD.EIdBelongsTo>(ES3Type_enum.Instance);
                        break;
                    default:
                        // Skipping moves the reader past an unrecognised property's value, so the
                        // next name is read from the right place.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.GlobalSkillData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_GlobalSkillDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Must be constructed after the element type, since it passes that type's static Instance
        /// to the array base.
        /// </summary>
        public ES3UserType_MOD_GlobalSkillDataArray() : base(typeof(MOD.GlobalSkillData[]), ES3UserType_MOD_GlobalSkillData.Instance)
        {
            Instance = this;
        }
    }
}
