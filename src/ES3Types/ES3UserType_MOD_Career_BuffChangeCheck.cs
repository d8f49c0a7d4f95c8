/*
 * Converts MOD.Career_BuffChangeCheck objects to and from Easy Save 3 data as eleven named
 * properties. Five boolean Check flags are each written next to the value they pair with
 * (CheckBuffId with BuffId, CheckBuffEffectType with BuffEffectType, CheckBuffChangeType with
 * IsAdd, CheckBuffLayerChangeType with IsAddLayer, CheckChangeTarget with IsAlly), followed by Id.
 * The pairs are stored independently, so a value is saved and restored even when its flag is
 * false. Reading assigns fields by key, and the parameterless ReadObject creates the object before
 * filling it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"CheckBuffId", "BuffId", "CheckBuffEffectType", "BuffEffectType", "CheckBuffChangeType", "IsAdd", "CheckBuffLayerChangeType", "IsAddLayer", "CheckChangeTarget", "IsAlly", "Id"})]
    public class ES3UserType_MOD_Career_BuffChangeCheck : ES3ObjectType
    {
        // Filled in by the constructor; the array serializer at the end of the file passes it to
        // its base class as the element serializer.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_BuffChangeCheck() : base(typeof(MOD.Career_BuffChangeCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_BuffChangeCheck)obj;
            
            writer.WriteProperty("CheckBuffId", instance.CheckBuffId, ES3Type_bool.Instance);
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("CheckBuffEffectType", instance.CheckBuffEffectType, ES3Type_bool.Instance);
            // BuffEffectType is the only enum here; it uses the shared ES3Type_enum serializer and
            // is read back as MOD.EBuffEffectType.
            writer.WriteProperty("BuffEffectType", instance.BuffEffectType, ES3Type_enum.Instance);
            writer.WriteProperty("CheckBuffChangeType", instance.CheckBuffChangeType, ES3Type_bool.Instance);
            writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
            writer.WriteProperty("CheckBuffLayerChangeType", instance.CheckBuffLayerChangeType, ES3Type_bool.Instance);
            writer.WriteProperty("IsAddLayer", instance.IsAddLayer, ES3Type_bool.Instance);
            writer.WriteProperty("CheckChangeTarget", instance.CheckChangeTarget, ES3Type_bool.Instance);
            writer.WriteProperty("IsAlly", instance.IsAlly, ES3Type_bool.Instance);
            // Id is written last but read by key like every other property, so its position has no
            // effect on loading.
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_BuffChangeCheck)obj;
            // Stored order is not relied upon: a save that lists IsAlly before CheckBuffId still
            // assigns both, since each key is dispatched by name.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CheckBuffId":
                        instance.CheckBuffId= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "BuffId":
                        instance.BuffId= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CheckBuffEffectType":
                        instance.CheckBuffEffectType= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "BuffEffectType":
                        instance.BuffEffectType= reader.Read<MOD.EBuffEffectType>(ES3Type_enum.Instance);
                        break;
                    case "CheckBuffChangeType":
                        instance.CheckBuffChangeType= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsAdd":
                        instance.IsAdd= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckBuffLayerChangeType":
                        instance.CheckBuffLayerChangeType= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsAddLayer":
                        instance.IsAddLayer= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CheckChangeTarget":
                        instance.CheckChangeTarget= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsAlly":
                        instance.IsAlly= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unmatched keys are skipped, leaving their fields at whatever the object held
                    // before this call.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Uses MOD.Career_BuffChangeCheck's parameterless constructor, so its initial values act
        // as defaults for any property the data omits.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_BuffChangeCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_BuffChangeCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_MOD_Career_BuffChangeCheck.Instance as it is now; construct the
        /// element serializer first so this one receives it.
        /// </summary>
        public ES3UserType_MOD_Career_BuffChangeCheckArray() : base(typeof(MOD.Career_BuffChangeCheck[]), ES3UserType_MOD_Career_BuffChangeCheck.Instance)
        {
            Instance = this;
        }
    }
}
