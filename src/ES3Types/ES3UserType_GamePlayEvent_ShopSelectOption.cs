/*
 * Serializes a GamePlayEvent.ShopSelectOption for Easy Save: the ShopSelects list of OptionData
 * and the _baseKey string are written as named properties and assigned back by name on load. The
 * list has no dedicated serializer here. Its Easy Save type is looked up from the list type when
 * writing and inferred from the generic argument when reading. The array type below uses the
 * static Instance, set in the constructor, for each element.
 */
#pragma warning disable CS0104 // For Easy Save user types with the same name as Unity types (e.g. Color)

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TMPro;


#pragma warning restore CS0104

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
    "ShopSelects",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_ShopSelectOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_ShopSelectOption() : base(typeof(GamePlayEvent.ShopSelectOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ShopSelectOption)obj;
            
            // ES3TypeMgr.GetES3Type is called on every write to find the serializer for
            // List<GamePlayEvent.OptionData>.
            writer.WriteProperty("ShopSelects", instance.ShopSelects, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.OptionData>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ShopSelectOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ShopSelects":
                        // No serializer is passed here, so the reader resolves one from the
                        // requested List<GamePlayEvent.OptionData> type. The loaded list replaces
                        // any existing one.
                        instance.ShopSelects = reader.Read<System.Collections.Generic.List<GamePlayEvent.OptionData>>();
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
            var instance = new GamePlayEvent.ShopSelectOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_ShopSelectOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Null is passed as the element serializer if this runs before
        /// ES3UserType_GamePlayEvent_ShopSelectOption is constructed.
        /// </summary>
        public ES3UserType_GamePlayEvent_ShopSelectOptionArray() : base(typeof(GamePlayEvent.ShopSelectOption[]), ES3UserType_GamePlayEvent_ShopSelectOption.Instance)
        {
            Instance = this;
        }
    }
}
