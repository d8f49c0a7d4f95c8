    /*
     * Saves and loads BuffCheck with Easy Save 3 as four named properties: the NpcKey string, a
     * BuffId of type MOD.NameToId, the IsExit flag and the _key string. BuffId is written and read
     * through ES3UserType_MOD_NameToId.Instance, so that serializer must be constructed before a
     * BuffCheck is saved or loaded. Unknown names are skipped, and the parameterless overload
     * builds a new check before filling it.
     */
    using UnityEngine;
    using System;
    using Sirenix.OdinInspector;
    using Type = System.Type;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("NpcKey", "BuffId", "IsExit", "_key")]
    public class ES3UserType_BuffCheck : ES3ObjectType
    {
        /// <summary>
        /// Assigned by the constructor and read by the array type below.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_BuffCheck() : base(typeof(global::BuffCheck))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            global::BuffCheck instance = (global::BuffCheck)obj;
            
            writer.WriteProperty("NpcKey", instance.NpcKey, ES3Type_string.Instance);
            // BuffId is passed to the MOD_NameToId serializer's static Instance rather than
            // resolved by the type manager.
            writer.WriteProperty("BuffId", instance.BuffId, ES3UserType_MOD_NameToId.Instance);
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
            // _key is accessed directly on the instance, so no private-field reflection is needed
            // here.
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            global::BuffCheck instance = (global::BuffCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "NpcKey":
                        instance.NpcKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "BuffId":
                        // Read back through the same NameToId serializer that wrote it.
                        instance.BuffId = reader.Read<global::MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_key":
                        // _key is restored by direct assignment, mirroring the write.
                        instance._key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Any other name is skipped, and a field missing from the data keeps its
                        // prior value.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new check is created and filled through the overload above.
            global::BuffCheck instance = new global::BuffCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BuffCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance must already be set, or the base receives null.
        /// </summary>
        public ES3UserType_BuffCheckArray() : base(typeof(global::BuffCheck[]), ES3UserType_BuffCheck.Instance)
        {
            Instance = this;
        }
    }
}
