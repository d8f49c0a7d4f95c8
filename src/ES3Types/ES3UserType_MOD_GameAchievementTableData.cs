/*
 * Serializes achievement table rows for Easy Save, writing nine named properties whose names match
 * the ES3Properties list. The localized name and description go through the achievement
 * localization key type, the icon through the texture reference type, and the achievement kind
 * through the generic enum type. Reading walks the stored names and assigns each to its field,
 * creating a new row first when none is supplied. One property, FolderName, is not per-row but a
 * static field on the data class.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "FolderName", "Id", "NameLoc", "DescLoc", "IconReference", "AchievementType", "InitHide", "BindingModule", "EditorSheetKey" })]
    public class ES3UserType_MOD_GameAchievementTableData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_GameAchievementTableData() : base(typeof(MOD.GameAchievementTableData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.GameAchievementTableData)obj;
            // FolderName is static, so every row writes the same class-wide value, whichever
            // instance is being saved.
            writer.WriteProperty("FolderName", MOD.GameAchievementTableData.FolderName, ES3Type_string.Instance);
            writer.WriteProperty("Id", data.Id, ES3Type_int.Instance);
            writer.WriteProperty("NameLoc", data.NameLoc, ES3UserType_LocalizationGameAchievementKeyData.Instance);
            writer.WriteProperty("DescLoc", data.DescLoc, ES3UserType_LocalizationGameAchievementKeyData.Instance);
            writer.WriteProperty("IconReference", data.IconReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("AchievementType", data.AchievementType, ES3Type_enum.Instance);
            writer.WriteProperty("InitHide", data.InitHide, ES3Type_bool.Instance);
            writer.WriteProperty("BindingModule", data.BindingModule, ES3Type_string.Instance);
            writer.WriteProperty("EditorSheetKey", data.EditorSheetKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.GameAchievementTableData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "FolderName":
                        // Reading any row assigns the static FolderName, so the last row loaded
                        // sets the value seen by all rows and by any other code reading that
                        // field.
                        MOD.GameAchievementTableData.FolderName = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Id":
                        data.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "NameLoc":
                        data.NameLoc = reader.Read<LocalizationGameAchievementKeyData>(ES3UserType_LocalizationGameAchievementKeyData.Instance);
                        break;
                    case "DescLoc":
                        data.DescLoc = reader.Read<LocalizationGameAchievementKeyData>(ES3UserType_LocalizationGameAchievementKeyData.Instance);
                        break;
                    case "IconReference":
                        data.IconReference = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "AchievementType":
                        // The generic enum serializer is given EGameAchievementType as T, which
                        // tells it which enum to produce.
                        data.AchievementType = reader.Read<MOD.EGameAchievementType>(ES3Type_enum.Instance);
                        break;
                    case "InitHide":
                        data.InitHide = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "BindingModule":
                        data.BindingModule = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "EditorSheetKey":
                        data.EditorSheetKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Names not listed above, such as a property no longer on the class, are
                        // skipped so the rest of the row still loads. Fields with no stored value
                        // keep their current contents.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.GameAchievementTableData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_GameAchievementTableDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on the row type's Instance having been set by its constructor, so that type must
        /// be constructed first; otherwise the base receives a null element type.
        /// </summary>
        public ES3UserType_MOD_GameAchievementTableDataArray() : base(typeof(MOD.GameAchievementTableData[]), ES3UserType_MOD_GameAchievementTableData.Instance)
        {
            Instance = this;
        }
    }
}
