/*
 * Converts MOD.Career_CheckNotActionEmeny objects to and from Easy Save 3 data, storing only the
 * string Id.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"Id"})]
    public class ES3UserType_MOD_Career_CheckNotActionEmeny : ES3ObjectType
    {
        // Assigned by the constructor and read by the array serializer below when it is
        // constructed.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_CheckNotActionEmeny() : base(typeof(MOD.Career_CheckNotActionEmeny))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_CheckNotActionEmeny)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_CheckNotActionEmeny)obj;
            foreach(string propertyName in reader.Properties)
            {
                // Only the key 'Id' is recognised and any other stored key is skipped, so other
                // data on the object is neither saved nor restored by this class.
                switch(propertyName)
                {
                    case "Id":
                        instance.Id= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a new object and lets the overload above assign Id; without an 'Id' key the
        // constructor's value remains.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_CheckNotActionEmeny();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_CheckNotActionEmenyArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Needs the element serializer constructed first, because its Instance is read at this
        /// point.
        /// </summary>
        public ES3UserType_MOD_Career_CheckNotActionEmenyArray() : base(typeof(MOD.Career_CheckNotActionEmeny[]), ES3UserType_MOD_Career_CheckNotActionEmeny.Instance)
        {
            Instance = this;
        }
    }
}
