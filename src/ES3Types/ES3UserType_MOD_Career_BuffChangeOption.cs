/*
 * Converts MOD.Career_BuffChangeOption objects to and from Easy Save 3 data as six named
 * properties: two enums, two ints, a boolean and a string. WriteObject writes each with the
 * built-in serializer for its type; ReadObject dispatches each stored key to the matching field,
 * and the parameterless ReadObject creates the object and delegates to it. The static Instance set
 * by the constructor is what the array serializer at the end passes to its base class.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"TargetType", "ChangeType", "BuffId", "LayerValue", "IgnoreLayerChangeOnFirstRound", "SourceKey"})]
    public class ES3UserType_MOD_Career_BuffChangeOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_BuffChangeOption() : base(typeof(MOD.Career_BuffChangeOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_BuffChangeOption)obj;
            
            // Both enums share ES3Type_enum on write; the concrete enum types appear only in the
            // read cases, so a field type change must be mirrored there.
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("LayerValue", instance.LayerValue, ES3Type_int.Instance);
            writer.WriteProperty("IgnoreLayerChangeOnFirstRound", instance.IgnoreLayerChangeOnFirstRound, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_BuffChangeOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "TargetType":
                        // The target-type enum is nested inside MOD.CareerBaseOption, and the read
                        // names that nested type.
                        instance.TargetType= reader.Read<MOD.CareerBaseOption.ECareerTargetType>(ES3Type_enum.Instance);
                        break;
                    case "ChangeType":
                        instance.ChangeType= reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "BuffId":
                        instance.BuffId= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "LayerValue":
                        instance.LayerValue= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IgnoreLayerChangeOnFirstRound":
                        instance.IgnoreLayerChangeOnFirstRound= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // A key such as 'LayerValues' that matches no case is skipped, so LayerValue
                    // keeps its prior value.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds a new MOD.Career_BuffChangeOption; properties absent from the data keep its
        // constructor's values.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_BuffChangeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_BuffChangeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Requires ES3UserType_MOD_Career_BuffChangeOption to have been constructed already, since
        /// its Instance is read here.
        /// </summary>
        public ES3UserType_MOD_Career_BuffChangeOptionArray() : base(typeof(MOD.Career_BuffChangeOption[]), ES3UserType_MOD_Career_BuffChangeOption.Instance)
        {
            Instance = this;
        }
    }
}
