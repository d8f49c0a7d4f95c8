/*
 * Converts MOD.Item_ChangeBuffLayerOption to and from Easy Save 3 data as six named properties:
 * two ints, three bools and a string. WriteObject writes each field under a key. The in-place
 * ReadObject reads back any key it recognises and skips the rest, and the parameterless ReadObject
 * makes a new object and fills it through the in-place overload. The array type defined last takes
 * this type's static Instance as its element serializer, so it relies on this constructor having
 * run first.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("BuffId", "AddToHero", "AddToSource", "ChangeCount", "IgnoreLayerChangeOnFirstRound", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeBuffLayerOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeBuffLayerOption() : base(typeof(MOD.Item_ChangeBuffLayerOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_ChangeBuffLayerOption)obj;
            
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("AddToHero", instance.AddToHero, ES3Type_bool.Instance);
            writer.WriteProperty("AddToSource", instance.AddToSource, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeCount", instance.ChangeCount, ES3Type_int.Instance);
            writer.WriteProperty("IgnoreLayerChangeOnFirstRound", instance.IgnoreLayerChangeOnFirstRound, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeBuffLayerOption)obj;
            // For example, data holding only BuffId and ChangeCount sets those two ints and leaves
            // the other four fields unchanged.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "AddToHero":
                        instance.AddToHero = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "AddToSource":
                        instance.AddToSource = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeCount":
                        instance.ChangeCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "IgnoreLayerChangeOnFirstRound":
                        instance.IgnoreLayerChangeOnFirstRound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip consumes an unmatched key's value so the loop stays aligned on the
                        // next property.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_ChangeBuffLayerOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeBuffLayerOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Item_ChangeBuffLayerOptionArray() : base(typeof(MOD.Item_ChangeBuffLayerOption[]), ES3UserType_MOD_Item_ChangeBuffLayerOption.Instance)
        {
            Instance = this;
        }
    }
}
