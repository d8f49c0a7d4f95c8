/*
 * Lets Easy Save 3 store and restore LocalizationSheet objects, and arrays of them, as six named
 * properties: four strings, the FolderModel enum and the Values list of
 * LocalizationSheet.LanguageKeyValue entries. WriteObject emits all six. The two-argument
 * ReadObject fills an existing sheet by matching names, and the one-argument ReadObject creates an
 * empty sheet and delegates to it.
 */
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "Key", "SheetKey", "FolderModel", "RemarkInfo", "Characteristic", "Values" })]
    public class ES3UserType_LocalizationSheet : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationSheet() : base(typeof(LocalizationSheet))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tSheet = (LocalizationSheet)obj;
            writer.WriteProperty("Key", tSheet.Key, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tSheet.SheetKey, ES3Type_string.Instance);
            // FolderModel is written through the general ES3Type_enum, and the read side names
            // EModFolderMode. The field's type and that type argument must stay the same enum.
            writer.WriteProperty("FolderModel", tSheet.FolderModel, ES3Type_enum.Instance);
            writer.WriteProperty("RemarkInfo", tSheet.RemarkInfo, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tSheet.Characteristic, ES3Type_string.Instance);
            // The list serializer is looked up from ES3TypeMgr by the exact type
            // List<LocalizationSheet.LanguageKeyValue> on every write, rather than kept in a
            // field.
            writer.WriteProperty("Values", tSheet.Values, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<LocalizationSheet.LanguageKeyValue>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tSheet = (LocalizationSheet)obj;
            foreach (string tPropertyName in reader.Properties)
            {
                switch (tPropertyName)
                {
                    case "Key":
                        tSheet.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "SheetKey":
                        tSheet.SheetKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "FolderModel":
                        tSheet.FolderModel = reader.Read<EModFolderMode>(ES3Type_enum.Instance);
                        break;
                    case "RemarkInfo":
                        tSheet.RemarkInfo = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Characteristic":
                        tSheet.Characteristic = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Values":
                        // No ES3Type is passed here, so the reader resolves the serializer from
                        // the generic argument. The list that is read replaces whatever list the
                        // sheet already held.
                        tSheet.Values = reader.Read<List<LocalizationSheet.LanguageKeyValue>>();
                        break;
                    default:
                        // Skip passes over the value of any name outside the six handled cases, so
                        // the remaining properties still load in place.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var tSheet = new LocalizationSheet();
            ReadObject<T>(reader, tSheet);
            return tSheet;
        }
    }

    public class ES3UserType_LocalizationSheetArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationSheetArray() : base(typeof(LocalizationSheet[]), ES3UserType_LocalizationSheet.Instance)
        {
            Instance = this;
        }
    }
}
