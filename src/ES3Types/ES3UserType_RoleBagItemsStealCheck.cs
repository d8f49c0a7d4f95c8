/*
 * Converts a RoleBagItemsStealCheck object to and from ES3 save data under three keys:
 * Target_Role, IsCanStealed and _key. WriteObject encodes each field with an explicit converter.
 * The two-argument ReadObject matches stored names in any order and skips unknown ones. The
 * one-argument overload creates a fresh object and fills it.
 */
using System;
using UnityEngine;


namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] { "Target_Role", "IsCanStealed", "_key" })]
    public class ES3UserType_RoleBagItemsStealCheck : ES3ObjectType
    {
        // Null until the constructor runs. The array converter below reads it when the array
        // converter is built.
        public static ES3Type Instance = null;

        public ES3UserType_RoleBagItemsStealCheck() : base(typeof(RoleBagItemsStealCheck)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleBagItemsStealCheck)obj;
            
            // Target_Role is encoded by the TargetData converter's static Instance, so that
            // converter must already be constructed when this writes.
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("IsCanStealed", instance.IsCanStealed, ES3Type_bool.Instance);
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleBagItemsStealCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Role":
                        // Read with the same TargetData converter the writer used, keeping both
                        // sides on one encoding.
                        instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "IsCanStealed":
                        instance.IsCanStealed = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Each key string here must equal the one in WriteObject. A mismatched key
                    // sends the value to Skip and leaves the field unchanged.
                    case "_key":
                        instance._key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Names this switch does not know are skipped, so extra keys in stored data do
                    // not stop the remaining fields from loading.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Fields missing from the data keep the values set by RoleBagItemsStealCheck's
        // parameterless constructor.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleBagItemsStealCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleBagItemsStealCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element converter's Instance as it stands when this runs, which is null if the
        /// element converter has not been constructed yet.
        /// </summary>
        public ES3UserType_RoleBagItemsStealCheckArray() : base(typeof(RoleBagItemsStealCheck[]), ES3UserType_RoleBagItemsStealCheck.Instance)
        {
            Instance = this;
        }
    }
}
