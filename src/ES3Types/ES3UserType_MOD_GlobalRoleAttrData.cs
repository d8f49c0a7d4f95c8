/*
 * Converts role attribute entries to and from Easy Save properties: an icon path string, its
 * texture reference, three localization keys and an integer Id. WriteObject and ReadObject use the
 * same names, which are listed again in ES3Properties, so renaming one side alone would stop that
 * field from round-tripping. Reading fills either a supplied instance or one created by the
 * parameterless overload.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IconPath", "IconPathReference", "Name", "Des", "ExtraDes", "Id" })]
    public class ES3UserType_MOD_GlobalRoleAttrData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_GlobalRoleAttrData() : base(typeof(MOD.GlobalRoleAttrData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.GlobalRoleAttrData)obj;
            writer.WriteProperty("IconPath", data.IconPath, ES3Type_string.Instance);
            // Both the plain IconPath string and its TextureResourceReference are stored. They are
            // written separately, and nothing here keeps them in step.
            writer.WriteProperty("IconPathReference", data.IconPathReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("Name", data.Name, ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
            writer.WriteProperty("Des", data.Des, ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
            writer.WriteProperty("ExtraDes", data.ExtraDes, ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
            writer.WriteProperty("Id", data.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.GlobalRoleAttrData)obj;
            // Each stored name is applied as it is met, so if a name appeared twice the later
            // value would overwrite the earlier one.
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
                    case "ExtraDes":
                        data.ExtraDes = reader.Read<LocalizationBaseRuleDataKeyData>(ES3UserType_LocalizationBaseRuleDataKeyData.Instance);
                        break;
                    case "Id":
                        data.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        // Any stored name not in the switch, for example one dropped from the
                        // class, is skipped so the rest of the entry still loads.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.GlobalRoleAttrData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_GlobalRoleAttrDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element serializer from ES3UserType_MOD_GlobalRoleAttrData.Instance, which is
        /// only set once that type's constructor has run.
        /// </summary>
        public ES3UserType_MOD_GlobalRoleAttrDataArray() : base(typeof(MOD.GlobalRoleAttrData[]), ES3UserType_MOD_GlobalRoleAttrData.Instance)
        {
            Instance = this;
        }
    }
}
