/*
 * Converts MOD.Career_CheckOption objects to and from Easy Save 3 data as five named properties: a
 * list of checks, the SatisfyAny flag, two lists of options (SuccessOpts and FailOpts) and
 * SourceKey. The three lists are serialized by whatever ES3TypeMgr provides for their list types,
 * so the nested checks and options pass through those serializers. ReadObject assigns fields by
 * key, and the parameterless ReadObject creates the object first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"Checks", "SatisfyAny", "SuccessOpts", "FailOpts", "SourceKey"})]
    public class ES3UserType_MOD_Career_CheckOption : ES3ObjectType
    {
        // Null until the constructor runs; the array serializer below reads it.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_CheckOption() : base(typeof(MOD.Career_CheckOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_CheckOption)obj;
            
            writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.CareerBaseCheck>)));
            writer.WriteProperty("SatisfyAny", instance.SatisfyAny, ES3Type_bool.Instance);
            // SuccessOpts and FailOpts have the same element type, so both are written with the
            // serializer for List<MOD.CareerBaseOption>.
            writer.WriteProperty("SuccessOpts", instance.SuccessOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.CareerBaseOption>)));
            writer.WriteProperty("FailOpts", instance.FailOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.CareerBaseOption>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_CheckOption)obj;
            // Keys are matched by exact name, so stored order does not matter and a repeated key
            // leaves the last value read.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Checks":
                        instance.Checks = reader.Read<System.Collections.Generic.List<MOD.CareerBaseCheck>>();
                        break;
                    case "SatisfyAny":
                        instance.SatisfyAny= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SuccessOpts":
                        // Like the other lists, read without an explicit serializer; the reader
                        // chooses one from the type argument.
                        instance.SuccessOpts = reader.Read<System.Collections.Generic.List<MOD.CareerBaseOption>>();
                        break;
                    case "FailOpts":
                        instance.FailOpts = reader.Read<System.Collections.Generic.List<MOD.CareerBaseOption>>();
                        break;
                    case "SourceKey":
                        instance.SourceKey= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unrecognised keys are skipped and their data discarded.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_CheckOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_CheckOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// ES3UserType_MOD_Career_CheckOption.Instance is read here, so that serializer must be
        /// constructed before this one.
        /// </summary>
        public ES3UserType_MOD_Career_CheckOptionArray() : base(typeof(MOD.Career_CheckOption[]), ES3UserType_MOD_Career_CheckOption.Instance)
        {
            Instance = this;
        }
    }
}
