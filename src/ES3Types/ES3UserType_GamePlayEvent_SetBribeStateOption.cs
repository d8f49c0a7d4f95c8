/*
 * Stores a GamePlayEvent.SetBribeStateOption in Easy Save as three named properties and restores
 * them by name: a TargetData for Target_Role, an int TargetValue and the _baseKey string.
 * Target_Role is handed to the TargetData user type's static Instance, so that serializer must
 * already exist when this one writes or reads. An array variant reuses this type's Instance for
 * each element.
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
    "Target_Role",
    "TargetValue",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_SetBribeStateOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_SetBribeStateOption() : base(typeof(GamePlayEvent.SetBribeStateOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.SetBribeStateOption)obj;
            
            // Target_Role is nested: the TargetData serializer writes its value inside this
            // property.
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("TargetValue", instance.TargetValue, ES3Type_int.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.SetBribeStateOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Role":
                        // On load, the TargetData produced by that serializer is assigned whole,
                        // replacing any Target_Role already on the object.
                        instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "TargetValue":
                        instance.TargetValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unrecognised property names are skipped rather than failing the whole
                        // load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.SetBribeStateOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SetBribeStateOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_GamePlayEvent_SetBribeStateOption.Instance once. It is null here
        /// unless that class was constructed earlier.
        /// </summary>
        public ES3UserType_GamePlayEvent_SetBribeStateOptionArray() : base(typeof(GamePlayEvent.SetBribeStateOption[]), ES3UserType_GamePlayEvent_SetBribeStateOption.Instance)
        {
            Instance = this;
        }
    }
}
