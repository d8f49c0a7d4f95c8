/*
 * Serializes the Active flag and _baseKey of a GamePlayEvent.SetUIMapAutoActive with Easy Save and
 * restores them by property name. An array type reuses this serializer for each element. The
 * static Instance is set only once the constructor runs, and the array constructor copies it at
 * that moment.
 */
#pragma warning disable CS0104 // For Easy Save user types with the same name as Unity types (e.g. Color)

using UnityEngine;
using System;
using System.Linq;
using System.Xml.Serialization;
using TMPro;


#pragma warning restore CS0104

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
    "Active",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_SetUIMapAutoActive : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_SetUIMapAutoActive() : base(typeof(GamePlayEvent.SetUIMapAutoActive))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.SetUIMapAutoActive)obj;
            
            // Active is stored as a bool. If the key is missing on load, the object keeps its
            // constructor value for Active.
            writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // Throws InvalidCastException when obj is not a GamePlayEvent.SetUIMapAutoActive.
            var instance = (GamePlayEvent.SetUIMapAutoActive)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Active":
                        instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unknown keys are skipped so one unexpected entry does not stop the rest
                        // from loading.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.SetUIMapAutoActive();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SetUIMapAutoActiveArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes null as the element type if ES3UserType_GamePlayEvent_SetUIMapAutoActive has not
        /// been constructed yet.
        /// </summary>
        public ES3UserType_GamePlayEvent_SetUIMapAutoActiveArray() : base(typeof(GamePlayEvent.SetUIMapAutoActive[]), ES3UserType_GamePlayEvent_SetUIMapAutoActive.Instance)
        {
            Instance = this;
        }
    }
}
