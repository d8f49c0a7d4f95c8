/*
 * Converts MOD.Career_CheckListCheck objects to and from Easy Save 3 data as three named
 * properties: a list of MOD.CareerBaseCheck, the SatisfyAny flag and Id. The list is serialized by
 * whatever ES3TypeMgr provides for List<MOD.CareerBaseCheck>, so each nested check is written and
 * read through that list serializer rather than by this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"Checks", "SatisfyAny", "Id"})]
    public class ES3UserType_MOD_Career_CheckListCheck : ES3ObjectType
    {
        // Set by the constructor; null before then.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_CheckListCheck() : base(typeof(MOD.Career_CheckListCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_CheckListCheck)obj;
            
            writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.CareerBaseCheck>)));
            writer.WriteProperty("SatisfyAny", instance.SatisfyAny, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_CheckListCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Checks":
                        // No serializer is given, so the reader resolves one from the
                        // List<MOD.CareerBaseCheck> type argument; the write side obtains it
                        // explicitly from ES3TypeMgr.
                        instance.Checks = reader.Read<System.Collections.Generic.List<MOD.CareerBaseCheck>>();
                        break;
                    case "SatisfyAny":
                        instance.SatisfyAny= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skipping unknown keys keeps a save with extra properties loadable.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates the object with its parameterless constructor and fills it; with no stored
        // 'Checks' key the list keeps that constructor's value.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_CheckListCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_CheckListCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Career_CheckListCheckArray() : base(typeof(MOD.Career_CheckListCheck[]), ES3UserType_MOD_Career_CheckListCheck.Instance)
        {
            Instance = this;
        }
    }
}
