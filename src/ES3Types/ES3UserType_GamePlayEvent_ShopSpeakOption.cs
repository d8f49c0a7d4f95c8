/*
 * Writes and reads a GamePlayEvent.ShopSpeakOption through Easy Save as a Content property of type
 * MOD.SpeakerTextData and the _baseKey string, matched by name on load. The Content serializer is
 * looked up through ES3TypeMgr on each write and read rather than held in a static field. The
 * array type reuses this class's static Instance, so this class must be constructed before it.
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
    "Content",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_ShopSpeakOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_ShopSpeakOption() : base(typeof(GamePlayEvent.ShopSpeakOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ShopSpeakOption)obj;
            
            // ReadObject uses the same type lookup, so saved and loaded Content go through one
            // serializer.
            writer.WriteProperty("Content", instance.Content, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpeakerTextData)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ShopSpeakOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Content":
                        // The SpeakerTextData produced by the looked-up serializer is assigned
                        // whole, replacing any Content the object held.
                        instance.Content = reader.Read<MOD.SpeakerTextData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SpeakerTextData)));
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unknown keys are skipped so the rest of the object still loads.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.ShopSpeakOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_ShopSpeakOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_ShopSpeakOptionArray() : base(typeof(GamePlayEvent.ShopSpeakOption[]), ES3UserType_GamePlayEvent_ShopSpeakOption.Instance)
        {
            Instance = this;
        }
    }
}
