/*
 * Saves a GamePlayEvent.ShowContentOption through Easy Save as a nested BranchContent under Data
 * plus the _baseKey string, and restores both by name. Data goes through the BranchContent user
 * type's static Instance, so that serializer must have been constructed before this one is used.
 * The array class takes this type's Instance as its element serializer.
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
    "Data",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_ShowContentOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_ShowContentOption() : base(typeof(GamePlayEvent.ShowContentOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ShowContentOption)obj;
            
            // Writing and reading Data use the same BranchContent serializer, so the nested layout
            // is whatever that type produces.
            writer.WriteProperty("Data", instance.Data, ES3UserType_GamePlayEvent_BranchContent.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ShowContentOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Data":
                        // The BranchContent read here is assigned whole, replacing any Data
                        // already on the object.
                        instance.Data = reader.Read<GamePlayEvent.BranchContent>(ES3UserType_GamePlayEvent_BranchContent.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Extra keys are stepped over so Data and _baseKey still load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.ShowContentOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_ShowContentOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Null becomes the element serializer if ES3UserType_GamePlayEvent_ShowContentOption has
        /// not been constructed first.
        /// </summary>
        public ES3UserType_GamePlayEvent_ShowContentOptionArray() : base(typeof(GamePlayEvent.ShowContentOption[]), ES3UserType_GamePlayEvent_ShowContentOption.Instance)
        {
            Instance = this;
        }
    }
}
