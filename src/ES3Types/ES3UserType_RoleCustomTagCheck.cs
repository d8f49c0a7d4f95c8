/*
 * Converts a RoleCustomTagCheck object to and from ES3 save data under four keys: Target,
 * CheckTag, IsExit and _key. WriteObject encodes each field with an explicit converter. ReadObject
 * matches stored names in any order, assigns the matching field and skips unknown names. The
 * one-argument overload creates the object and then fills it through the two-argument one.
 */
using System;
using UnityEngine;


namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "Target", "CheckTag", "IsExit", "_key" })]
    public class ES3UserType_RoleCustomTagCheck : ES3ObjectType
    {
        // Null until the constructor runs. The array converter reads it when it is built.
        public static ES3Type Instance = null;

        public ES3UserType_RoleCustomTagCheck() : base(typeof(RoleCustomTagCheck)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleCustomTagCheck)obj;
            
            // Target is encoded by the TargetData converter's static Instance, so that converter
            // has to be constructed before this writes.
            writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("CheckTag", instance.CheckTag, ES3Type_string.Instance);
            // IsExit and _key are written with the bool and string converters. Their read branches
            // use the same converters, keeping the two sides symmetric.
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleCustomTagCheck)obj;
            // Names can come in any order. A name that appears twice leaves the field holding its
            // last value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target":
                        // Decoded with the same TargetData converter the writer used.
                        instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "CheckTag":
                        instance.CheckTag = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_key":
                        instance._key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Any stored name without a case is skipped, so extra keys do not block
                    // loading of the known ones.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Fields absent from the data keep whatever RoleCustomTagCheck's parameterless constructor
        // set.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleCustomTagCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleCustomTagCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element converter's Instance at construction time, which is null if
        /// RoleCustomTagCheck's converter has not been constructed yet.
        /// </summary>
        public ES3UserType_RoleCustomTagCheckArray() : base(typeof(RoleCustomTagCheck[]), ES3UserType_RoleCustomTagCheck.Instance)
        {
            Instance = this;
        }
    }
}
