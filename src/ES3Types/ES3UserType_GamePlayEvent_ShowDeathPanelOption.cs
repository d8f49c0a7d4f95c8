/*
 * Persists a GamePlayEvent.ShowDeathPanelOption with Easy Save, where the only saved field is the
 * _baseKey string. It also provides an array type that applies this serializer to each element.
 * The static Instance is set when the constructor runs and is copied by the array constructor, so
 * the element class must be built before the array class.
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
    public class ES3UserType_GamePlayEvent_ShowDeathPanelOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_ShowDeathPanelOption() : base(typeof(GamePlayEvent.ShowDeathPanelOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ShowDeathPanelOption)obj;
            
            // The key name must match the case label in ReadObject; otherwise a saved _baseKey is
            // skipped on load.
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ShowDeathPanelOption)obj;
            // If the data lacks _baseKey, the loop assigns nothing and the object keeps its
            // existing value.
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
            // The new object comes from the parameterless constructor and is then filled by the
            // overload above.
            var instance = new GamePlayEvent.ShowDeathPanelOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_ShowDeathPanelOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_ShowDeathPanelOptionArray() : base(typeof(GamePlayEvent.ShowDeathPanelOption[]), ES3UserType_GamePlayEvent_ShowDeathPanelOption.Instance)
        {
            Instance = this;
        }
    }
}
