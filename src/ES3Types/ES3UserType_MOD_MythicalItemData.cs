/*
 * Converts a MythicalItemData object to ten named Easy Save properties and back. WriteObject
 * writes the members in a fixed order. The two texture references, the three localization keys and
 * the trigger event data go through other user-type serializers, reached by their static Instance
 * fields, and the int, bool and string members use the built-in types. For loading,
 * ReadObject<T>(reader) builds an empty object and passes it to the two-argument overload, which
 * matches each name found in the stream to one member. The array serializer reaches this class
 * through the Instance set in its constructor.
 */
using MOD;
using Pathfinding;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Linq;
using UnityEngine;
namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's code stripping from removing this class. The property list repeats,
    /// in the same order, the ten keys that WriteObject writes and ReadObject recognises, so adding
    /// a member means changing all three places.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "IconReference", "ProjectionIconReference", "Index", "ItemId", "Localization_Name", "Localization_Des", "Localization_Effct", "TriggerEven", "DefaultUnLock", "EditorSheetKey" })]
    public class ES3UserType_MOD_MythicalItemData : ES3ObjectType
    {
        // Holds the most recently constructed serializer and stays null until the constructor has
        // run. The array serializer reads this field to serialize each element.
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemData() : base(typeof(MOD.MythicalItemData))
        {
            Instance = this;
            // Every object serializer in this document sets priority to 1 right after storing
            // itself in Instance.
            priority = 1;
        }

        // Each key is paired with the serializer for its member's type. A key written here that
        // has no matching case label in ReadObject is still saved, but the reader skips it on
        // load.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemData)obj;

            // Both texture references share one serializer, so only the key string tells them
            // apart in saved data.
            writer.WriteProperty("IconReference", instance.IconReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("ProjectionIconReference", instance.ProjectionIconReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            // Name, description and effect all use the same localization key serializer, so their
            // three key strings must stay distinct and match the case labels exactly.
            writer.WriteProperty("Localization_Name", instance.Localization_Name, ES3UserType_LocalizationMythicalItemKeyData.Instance);
            writer.WriteProperty("Localization_Des", instance.Localization_Des, ES3UserType_LocalizationMythicalItemKeyData.Instance);
            writer.WriteProperty("Localization_Effct", instance.Localization_Effct, ES3UserType_LocalizationMythicalItemKeyData.Instance);
            writer.WriteProperty("TriggerEven", instance.TriggerEven, ES3UserType_MOD_MythicalItemEvenData.Instance);
            writer.WriteProperty("DefaultUnLock", instance.DefaultUnLock, ES3Type_bool.Instance);
            writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
        }

        // Fills an existing object. Names are matched one at a time, so their order in the stream
        // does not matter. A property missing from the stream leaves its member untouched, and a
        // name that appears twice is assigned twice, so the later value wins.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IconReference":
                        instance.IconReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "ProjectionIconReference":
                        instance.ProjectionIconReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "Index":
                        instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ItemId":
                        instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Localization_Name":
                        instance.Localization_Name = reader.Read<global::LocalizationMythicalItemKeyData>(ES3UserType_LocalizationMythicalItemKeyData.Instance);
                        break;
                    case "Localization_Des":
                        instance.Localization_Des = reader.Read<global::LocalizationMythicalItemKeyData>(ES3UserType_LocalizationMythicalItemKeyData.Instance);
                        break;
                    case "Localization_Effct":
                        instance.Localization_Effct = reader.Read<global::LocalizationMythicalItemKeyData>(ES3UserType_LocalizationMythicalItemKeyData.Instance);
                        break;
                    case "TriggerEven":
                        instance.TriggerEven = reader.Read<MOD.MythicalItemEvenData>(ES3UserType_MOD_MythicalItemEvenData.Instance);
                        break;
                    case "DefaultUnLock":
                        instance.DefaultUnLock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "EditorSheetKey":
                        instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // An unrecognised name, such as a key whose member no longer exists, is
                    // skipped so the reader moves past its value and the loop can go on to the
                    // next name.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds the object with its parameterless constructor, then fills it. Data holding only
        // Index = 3 and DefaultUnLock = true returns an object with those two members set and the
        // other eight left as the constructor made them.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MythicalItemData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
