/*
 * Saves and restores SwitchAvgCoverOption for Easy Save 3: a texture reference, a float vertical
 * offset, a localization key record and _baseKey. The texture reference and the localization key
 * are handled by their own user types through their static Instance fields. Those serializers
 * therefore need constructing before this one runs.
 */
using GamePlayEvent;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "RoomCover", "YAxisOffet", "CoverTitle", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_SwitchAvgCoverOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_SwitchAvgCoverOption() : base(typeof(SwitchAvgCoverOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (SwitchAvgCoverOption)obj;
            // RoomCover is written through the texture reference serializer, which decides what is
            // actually stored for it.
            writer.WriteProperty("RoomCover", instance.RoomCover, ES3UserType_TextureResourceReference.Instance);
            // The property name keeps the spelling YAxisOffet. It must match the read case
            // exactly, since string switches compare spelling and case.
            writer.WriteProperty("YAxisOffet", instance.YAxisOffet, ES3Type_float.Instance);
            writer.WriteProperty("CoverTitle", instance.CoverTitle, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SwitchAvgCoverOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RoomCover":
                        instance.RoomCover = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "YAxisOffet":
                        instance.YAxisOffet = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "CoverTitle":
                        instance.CoverTitle = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Any property missing from the data keeps the value that SwitchAvgCoverOption's
            // parameterless constructor gives it.
            var instance = new SwitchAvgCoverOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SwitchAvgCoverOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element serializer's static Instance as it stands now, which is null if that
        /// serializer has not been constructed yet.
        /// </summary>
        public ES3UserType_GamePlayEvent_SwitchAvgCoverOptionArray() : base(typeof(SwitchAvgCoverOption[]), ES3UserType_GamePlayEvent_SwitchAvgCoverOption.Instance)
        {
            Instance = this;
        }
    }
}
