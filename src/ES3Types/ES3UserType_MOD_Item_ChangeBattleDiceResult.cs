/*
 * Saves and restores MOD.Item_ChangeBattleDiceResult in Easy Save 3 as four named properties: an
 * enum, a list of MOD.FixedDiceResultData.FixedResultElement, a bool and a string. Writing and
 * reading use the same four key strings. Reading matches keys by name and skips unknown ones. The
 * allocating ReadObject builds the object and then fills it in place, and the array type reuses
 * this serializer through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("ChangeType", "Elements", "IsRepeat", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeBattleDiceResult : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeBattleDiceResult() : base(typeof(MOD.Item_ChangeBattleDiceResult))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_ChangeBattleDiceResult)obj;
            
            // Enums go through the shared ES3Type_enum serializer. Reading passes the concrete
            // enum type MOD.EAddChangeMode as the generic argument.
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            // The list serializer is fetched by type from ES3TypeMgr, so FixedResultElement must
            // itself be a type Easy Save can serialize.
            writer.WriteProperty("Elements", instance.Elements, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.FixedDiceResultData.FixedResultElement>)));
            writer.WriteProperty("IsRepeat", instance.IsRepeat, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeBattleDiceResult)obj;
            // Each stored key is handled once, and absent keys leave fields as they were.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ChangeType":
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "Elements":
                        // The loaded list is assigned as a whole, replacing the field's previous
                        // list reference.
                        instance.Elements = reader.Read<System.Collections.Generic.List<MOD.FixedDiceResultData.FixedResultElement>>();
                        break;
                    case "IsRepeat":
                        instance.IsRepeat = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_ChangeBattleDiceResult();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeBattleDiceResultArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Item_ChangeBattleDiceResultArray() : base(typeof(MOD.Item_ChangeBattleDiceResult[]), ES3UserType_MOD_Item_ChangeBattleDiceResult.Instance)
        {
            Instance = this;
        }
    }
}
