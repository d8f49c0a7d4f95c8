    /*
     * Saves and loads BuffChangeInitiativeOption with Easy Save 3: eight accessible fields and the
     * private _baseKey. The enums ChangeType, BuffType and BuffEffectType use the shared enum
     * serializer. BuffId and LayerValue are ints, and the four flags are bools. Because _baseKey
     * cannot be reached directly, it is written with WritePrivateField and restored with
     * SetPrivateField, both by name. The parameterless ReadObject builds a new option and fills it
     * through the overload that takes an existing object.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ChangeType", "BuffId", "LayerValue", "IgnoreLayerChangeOnFirstRound", "RemoveSpecificTypeBuff", "BuffType", "BuffEffectType", "ChangeRoomActiveNpcBuff", "_baseKey")]
    public class ES3UserType_BuffChangeInitiativeOption : ES3ObjectType
    {
        /// <summary>
        /// Assigned by the constructor and read by the array type below when it is built.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_BuffChangeInitiativeOption() : base(typeof(global::BuffChangeInitiativeOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BuffChangeInitiativeOption instance = (global::BuffChangeInitiativeOption)obj;
            
            // ChangeType, a MOD.EAddChangeMode, goes through the shared enum serializer.
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            // LayerValue is stored as a 32-bit int, with no range check applied here.
            writer.WriteProperty("LayerValue", instance.LayerValue, ES3Type_int.Instance);
            // IgnoreLayerChangeOnFirstRound and the later flags are stored as independent bools.
            writer.WriteProperty("IgnoreLayerChangeOnFirstRound", instance.IgnoreLayerChangeOnFirstRound, ES3Type_bool.Instance);
            writer.WriteProperty("RemoveSpecificTypeBuff", instance.RemoveSpecificTypeBuff, ES3Type_bool.Instance);
            writer.WriteProperty("BuffType", instance.BuffType, ES3Type_enum.Instance);
            writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
            writer.WriteProperty("ChangeRoomActiveNpcBuff", instance.ChangeRoomActiveNpcBuff, ES3Type_bool.Instance);
            // _baseKey is private, so it is written by field name rather than read from the
            // instance. Renaming that field breaks both this call and the matching SetPrivateField
            // on load.
            writer.WritePrivateField("_baseKey", instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BuffChangeInitiativeOption instance = (global::BuffChangeInitiativeOption)obj;
            // Properties are matched by name, so the write order of these nine fields does not
            // matter.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "ChangeType":
                        // The generic argument converts the stored enum value back to
                        // MOD.EAddChangeMode.
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "LayerValue":
                        instance.LayerValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IgnoreLayerChangeOnFirstRound":
                        instance.IgnoreLayerChangeOnFirstRound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RemoveSpecificTypeBuff":
                        instance.RemoveSpecificTypeBuff = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "BuffType":
                        // BuffType and BuffEffectType are separate enums, each converted back by
                        // its own generic argument.
                        instance.BuffType = reader.Read<MOD.EBuffType>(ES3Type_enum.Instance);
                        break;
                    case "BuffEffectType":
                        instance.BuffEffectType = reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
                        break;
                    case "ChangeRoomActiveNpcBuff":
                        instance.ChangeRoomActiveNpcBuff = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_baseKey":
                        // The value is read as a string without an explicit serializer and
                        // assigned to the private field by name. The property name and the field
                        // name are both _baseKey, so a rename must change both.
                        reader.SetPrivateField("_baseKey", reader.Read<System.String>(), instance);
                        break;
                    default:
                        // Names not listed above are skipped, and any field missing from the data
                        // keeps its prior value.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is created and then filled through the overload above.
            global::BuffChangeInitiativeOption instance = new global::BuffChangeInitiativeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BuffChangeInitiativeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on the element serializer's Instance already being set when this runs.
        /// </summary>
        public ES3UserType_BuffChangeInitiativeOptionArray() : base(typeof(global::BuffChangeInitiativeOption[]), ES3UserType_BuffChangeInitiativeOption.Instance)
        {
            Instance = this;
        }
    }
}
