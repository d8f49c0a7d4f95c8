/*
 * Saves and loads one help sub entry: two image path strings (one per language), a localized
 * description key, and a flag for whether the image is usable. Each field is written under its own
 * name and read back by matching that name, so fields absent from the stored data keep their
 * existing or default values.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IconPath_CN", "IconPath_EN", "Des", "IsPicAvailable" })]
    public class ES3UserType_MOD_HelpSystemSubData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_HelpSystemSubData() : base(typeof(MOD.HelpSystemSubData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.HelpSystemSubData)obj;
            // The two path strings are written independently; nothing here checks IsPicAvailable
            // before storing or restoring them.
            writer.WriteProperty("IconPath_CN", data.IconPath_CN, ES3Type_string.Instance);
            writer.WriteProperty("IconPath_EN", data.IconPath_EN, ES3Type_string.Instance);
            writer.WriteProperty("Des", data.Des, ES3UserType_LocalizationHelpSystemKeyData.Instance);
            writer.WriteProperty("IsPicAvailable", data.IsPicAvailable, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.HelpSystemSubData)obj;
            // For a fresh sub entry, a missing IsPicAvailable reads as false and missing paths
            // stay null.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IconPath_CN":
                        data.IconPath_CN = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "IconPath_EN":
                        data.IconPath_EN = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Des":
                        data.Des = reader.Read<LocalizationHelpSystemKeyData>(ES3UserType_LocalizationHelpSystemKeyData.Instance);
                        break;
                    case "IsPicAvailable":
                        data.IsPicAvailable = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Creating the instance here and delegating to the filling overload keeps one reading
            // path for both new and existing objects.
            var data = new MOD.HelpSystemSubData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_HelpSystemSubDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Built from the element type's static Instance, so that type must be constructed first.
        /// </summary>
        public ES3UserType_MOD_HelpSystemSubDataArray() : base(typeof(MOD.HelpSystemSubData[]), ES3UserType_MOD_HelpSystemSubData.Instance)
        {
            Instance = this;
        }
    }
}
