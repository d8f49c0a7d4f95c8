/*
 * Maps interaction element settings to Easy Save properties: three enum fields go through the
 * shared enum serializer and BuffId through the int serializer. Reading creates or fills an
 * instance and assigns each stored property by name, skipping names it does not know.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "InteractionType", "DamageAttr", "BuffId", "TargetType" })]
    public class ES3UserType_MOD_InteractionElementData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_InteractionElementData() : base(typeof(MOD.InteractionElementData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.InteractionElementData)obj;
            writer.WriteProperty("InteractionType", data.InteractionType, ES3Type_enum.Instance);
            writer.WriteProperty("DamageAttr", data.DamageAttr, ES3Type_enum.Instance);
            writer.WriteProperty("BuffId", data.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("TargetType", data.TargetType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.InteractionElementData)obj;
            // Because enums are read by the generic enum serializer with T naming the enum, the
            // three enum cases differ only in that type argument.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "InteractionType":
                        data.InteractionType = reader.Read<MOD.EInteractionType>(ES3Type_enum.Instance);
                        break;
                    case "DamageAttr":
                        data.DamageAttr = reader.Read<EDamageAttr>(ES3Type_enum.Instance);
                        break;
                    case "BuffId":
                        data.BuffId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "TargetType":
                        // TargetType is the nested enum
                        // InteractionElementData.EInteractTargetType, so the read names it through
                        // its containing class.
                        data.TargetType = reader.Read<MOD.InteractionElementData.EInteractTargetType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new element starts with every enum at its zero value and BuffId at 0 until stored
            // properties overwrite them.
            var data = new MOD.InteractionElementData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_InteractionElementDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Constructed from the element type's static Instance, so construction order matters.
        /// </summary>
        public ES3UserType_MOD_InteractionElementDataArray() : base(typeof(MOD.InteractionElementData[]), ES3UserType_MOD_InteractionElementData.Instance)
        {
            Instance = this;
        }
    }
}
