/*
 * Serializes GamePlayEvent.Save.SavePointOption for Easy Save, where _baseKey is the only stored
 * field, and supplies an array type built on the same element serializer. The element serializer
 * registers itself in the static Instance from its constructor. The array constructor reads that
 * field, so the order in which the two classes are constructed matters.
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
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_Save_SavePointOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_Save_SavePointOption() : base(typeof(GamePlayEvent.Save.SavePointOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.Save.SavePointOption)obj;
            
            // The key string here pairs with the case label in ReadObject. Both have to change
            // together, or old saves will no longer restore _baseKey.
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Save.SavePointOption)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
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
            // A fresh object is made and then filled by the overload above, so both load paths
            // share one property loop.
            var instance = new GamePlayEvent.Save.SavePointOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_Save_SavePointOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_Save_SavePointOptionArray() : base(typeof(GamePlayEvent.Save.SavePointOption[]), ES3UserType_GamePlayEvent_Save_SavePointOption.Instance)
        {
            Instance = this;
        }
    }
}
