/*
 * Tells ES3 how to save and load UGCItemData. WriteObject writes eleven named properties, each
 * with the ES3Type that serializes its field, and ReadObject walks the names found in stored data
 * and assigns the matching field. The create overload of ReadObject builds an empty UGCItemData
 * and hands it to the fill overload, so both paths share one switch. The array type reaches the
 * element serializer through the static Instance that the element constructor sets, so the element
 * type must be constructed first.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Id", "Name", "Des", "SpriteUrl", "MetaData", "Sprite", "SaveFolderPath", "ItemState", "KeyValueTags", "Tags", "LocalData")]
    public class ES3UserType_UGCItemData : ES3ObjectType
    {
        /// <summary>
        /// Set by the constructor to the most recently built instance, so other ES3 types, such as
        /// the array type below, can reach this serializer without creating one.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_UGCItemData() : base(typeof(UGCItemData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (UGCItemData)obj;

            writer.WriteProperty("Id", instance.Id, ES3Type_ulong.Instance);
            writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
            writer.WriteProperty("Des", instance.Des, ES3Type_string.Instance);
            writer.WriteProperty("SpriteUrl", instance.SpriteUrl, ES3Type_string.Instance);
            writer.WriteProperty("MetaData", instance.MetaData, ES3Type_string.Instance);
            // WritePropertyByRef stores Sprite as a reference to a Unity object rather than by
            // value, and the Sprite case reads it back through ES3Type_Sprite.
            writer.WritePropertyByRef("Sprite", instance.Sprite);
            writer.WriteProperty("SaveFolderPath", instance.SaveFolderPath, ES3Type_string.Instance);
            writer.WriteProperty("ItemState", instance.ItemState, ES3Type_enum.Instance);
            // Generic collections have no Instance field here, so their ES3Type is looked up by
            // the exact closed type. The matching read cases call Read<T>() with no type and rely
            // on T to find the same serializer.
            writer.WriteProperty("KeyValueTags", instance.KeyValueTags, ES3TypeMgr.GetES3Type(typeof(Dictionary<string, List<string>>)));
            writer.WriteProperty("Tags", instance.Tags, ES3TypeMgr.GetES3Type(typeof(List<string>)));
            writer.WriteProperty("LocalData", instance.LocalData, ES3TypeMgr.GetES3Type(typeof(UGCItemLocalData)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UGCItemData)obj;
            // Properties are handled in the order the data holds them. A name that is absent
            // leaves its field as the object already had it, and each case string must equal the
            // key WriteObject used, or older data falls through to Skip.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<ulong>(ES3Type_ulong.Instance);
                        break;
                    case "Name":
                        instance.Name = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Des":
                        instance.Des = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "SpriteUrl":
                        instance.SpriteUrl = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "MetaData":
                        instance.MetaData = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Sprite":
                        instance.Sprite = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
                        break;
                    case "SaveFolderPath":
                        instance.SaveFolderPath = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "ItemState":
                        instance.ItemState = reader.Read<Steamworks.EItemState>(ES3Type_enum.Instance);
                        break;
                    case "KeyValueTags":
                        instance.KeyValueTags = reader.Read<Dictionary<string, List<string>>>();
                        break;
                    case "Tags":
                        instance.Tags = reader.Read<List<string>>();
                        break;
                    case "LocalData":
                        instance.LocalData = reader.Read<UGCItemLocalData>();
                        break;
                    default:
                        // Skipping moves the reader past the unknown value so it stays lined up on
                        // the next property.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields missing from the data keep whatever UGCItemData's constructor gives them.
            var instance = new UGCItemData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_UGCItemDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes ES3UserType_UGCItemData.Instance as the element type; if that constructor has not
        /// run yet, the argument is null.
        /// </summary>
        public ES3UserType_UGCItemDataArray() : base(typeof(UGCItemData[]), ES3UserType_UGCItemData.Instance)
        {
            Instance = this;
        }
    }
}
