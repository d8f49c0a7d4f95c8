/*
 * Stores help entries for Easy Save: an integer Id, a localized title key, a list of sub entries
 * and the EditorSheetKey string. On write, the SubDatas list is resolved to an Easy Save list
 * type; on read, it goes through the generic list path. Each element is handled by the
 * HelpSystemSubData user type. New entries are created by the parameterless ReadObject and then
 * filled by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Id", "Title", "SubDatas", "EditorSheetKey" })]
    public class ES3UserType_MOD_HelpSystemData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_HelpSystemData() : base(typeof(MOD.HelpSystemData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.HelpSystemData)obj;
            writer.WriteProperty("Id", data.Id, ES3Type_int.Instance);
            writer.WriteProperty("Title", data.Title, ES3UserType_LocalizationHelpSystemKeyData.Instance);
            // Unlike the scalar fields, the list has no fixed serializer instance, so its type is
            // fetched from the type manager.
            writer.WriteProperty("SubDatas", data.SubDatas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.HelpSystemSubData>)));
            writer.WriteProperty("EditorSheetKey", data.EditorSheetKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.HelpSystemData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        data.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Title":
                        data.Title = reader.Read<LocalizationHelpSystemKeyData>(ES3UserType_LocalizationHelpSystemKeyData.Instance);
                        break;
                    case "SubDatas":
                        // The read list replaces whatever list the target held; it is not merged
                        // with existing entries.
                        data.SubDatas = reader.Read<List<MOD.HelpSystemSubData>>();
                        break;
                    case "EditorSheetKey":
                        data.EditorSheetKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        // Unknown names are skipped so the remaining properties still load.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.HelpSystemData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_HelpSystemDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on ES3UserType_MOD_HelpSystemData.Instance already being set when this runs.
        /// </summary>
        public ES3UserType_MOD_HelpSystemDataArray() : base(typeof(MOD.HelpSystemData[]), ES3UserType_MOD_HelpSystemData.Instance)
        {
            Instance = this;
        }
    }
}
