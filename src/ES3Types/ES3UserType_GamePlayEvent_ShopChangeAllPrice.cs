/*
 * Saves the float Discount and the _baseKey of a GamePlayEvent.ShopChangeAllPrice through Easy
 * Save and sets them back by name when loading. The element serializer exposes itself through a
 * static Instance from its constructor. The array type below takes that value as its per-element
 * serializer, so the element class must be constructed first. Loading into a fresh object goes
 * through the parameterless constructor and then the shared property loop.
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
    "Discount",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_ShopChangeAllPrice : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_ShopChangeAllPrice() : base(typeof(GamePlayEvent.ShopChangeAllPrice))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ShopChangeAllPrice)obj;
            
            // Discount goes through the float serializer, so it is written and read as a
            // single-precision value with no rounding step in this class.
            writer.WriteProperty("Discount", instance.Discount, ES3Type_float.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ShopChangeAllPrice)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Discount":
                        // The value is assigned as read; this class applies no range check to
                        // Discount.
                        instance.Discount = reader.Read<System.Single>(ES3Type_float.Instance);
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
            var instance = new GamePlayEvent.ShopChangeAllPrice();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_ShopChangeAllPriceArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_ShopChangeAllPriceArray() : base(typeof(GamePlayEvent.ShopChangeAllPrice[]), ES3UserType_GamePlayEvent_ShopChangeAllPrice.Instance)
        {
            Instance = this;
        }
    }
}
