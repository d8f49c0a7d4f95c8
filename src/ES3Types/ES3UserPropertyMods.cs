/*
 * Converts a fixed-damage-type buff option to and from named ES3 properties, and provides a
 * serializer for arrays of it. The write side emits five fields, each through an explicit
 * per-field serializer. The read side walks the property names found in the stream and assigns the
 * fields it recognizes. The array type takes the element serializer's static Instance when it is
 * built, so the element type must be constructed first.
 */
using ES3Internal;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;
using Game.SkillData;

namespace ES3Types
{
    [Preserve]
    [ES3PropertiesAttribute(new string[]
    {
        "TargetType",
        "TargetAddData",
        "DamageType",
        "IsRemove",
        "SourceKey"
    })]
    public class ES3UserType_MOD_Buff_FixedDamageTypeOption : ES3ObjectType
    {
        // Shared handle to the most recently constructed serializer of this type; the array type
        // below reaches the element serializer through it.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_FixedDamageTypeOption() : base(typeof(MOD.Buff_FixedDamageTypeOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_FixedDamageTypeOption)obj;
            
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // The nested target data goes through its own serializer's shared Instance instead of
            // a generic type lookup.
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("DamageType", instance.DamageType, ES3Type_enum.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_FixedDamageTypeOption)obj;
            // Properties are matched by name, so their stored order does not matter; a name that
            // appears twice is assigned twice, and the last value wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "TargetType":
                        instance.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "DamageType":
                        instance.DamageType = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Names outside the list above are skipped, so the reader stays aligned on the
                    // next property.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields that are absent from the stream keep the values the parameterless constructor
            // gave them.
            var instance = new MOD.Buff_FixedDamageTypeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_MOD_Buff_FixedDamageTypeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_FixedDamageTypeOptionArray() : base(typeof(MOD.Buff_FixedDamageTypeOption[]), ES3UserType_MOD_Buff_FixedDamageTypeOption.Instance)
        {
            Instance = this;
        }
    }
}
