/*
 * Easy Save 3 serializer for AddMythicalItemOption. It stores ItemId as an int and _baseKey as a
 * string, and restores them by matching property names. Reading into an existing object and
 * creating a new one share a single switch, and the array type wraps the element serializer
 * through its static Instance.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"ItemId", "_baseKey"})]
    public class ES3UserType_AddMythicalItemOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_AddMythicalItemOption() : base(typeof(AddMythicalItemOption)){ Instance = this; priority = 1;}

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (AddMythicalItemOption)obj;
            
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (AddMythicalItemOption)obj;
            // Properties are matched by name, not by position, so their order in the stream does
            // not matter, and a missing one leaves its field unchanged.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ItemId":
                        instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new object is created with the parameterless constructor, then filled by the
            // overload above.
            var instance = new AddMythicalItemOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_AddMythicalItemOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element serializer's Instance as it stands at this moment, which is null if
        /// that constructor has not run yet.
        /// </summary>
        public ES3UserType_AddMythicalItemOptionArray() : base(typeof(AddMythicalItemOption[]), ES3UserType_AddMythicalItemOption.Instance)
        {
            Instance = this;
        }
    }
}
