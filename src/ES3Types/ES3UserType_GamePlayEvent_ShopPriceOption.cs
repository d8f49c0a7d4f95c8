/*
 * Lets Easy Save persist a GamePlayEvent.ShopPriceOption as the IsSetPrice flag, the int TarPrice
 * and _baseKey, and restore each by matching its stored name. The constructor fills the static
 * Instance that the array type reads as its element serializer, so the element class must exist
 * first.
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
    "IsSetPrice",
    "TarPrice",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_ShopPriceOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_ShopPriceOption() : base(typeof(GamePlayEvent.ShopPriceOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ShopPriceOption)obj;
            
            // IsSetPrice and TarPrice are written as separate properties, so either can be missing
            // on its own in older data.
            writer.WriteProperty("IsSetPrice", instance.IsSetPrice, ES3Type_bool.Instance);
            writer.WriteProperty("TarPrice", instance.TarPrice, ES3Type_int.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ShopPriceOption)obj;
            // For example, data holding only TarPrice = 50 sets TarPrice to 50 and leaves
            // IsSetPrice and _baseKey at their existing values.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsSetPrice":
                        instance.IsSetPrice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TarPrice":
                        instance.TarPrice = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip moves past a property this type does not recognise instead of
                        // failing the load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The new object starts from its parameterless constructor, which supplies the values
            // for any property absent from the data.
            var instance = new GamePlayEvent.ShopPriceOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_ShopPriceOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_ShopPriceOptionArray() : base(typeof(GamePlayEvent.ShopPriceOption[]), ES3UserType_GamePlayEvent_ShopPriceOption.Instance)
        {
            Instance = this;
        }
    }
}
