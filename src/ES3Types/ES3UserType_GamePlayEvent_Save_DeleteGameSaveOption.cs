/*
 * Writes and reads the single _baseKey string of a GamePlayEvent.Save.DeleteGameSaveOption through
 * Easy Save, plus an array type that reuses this serializer for each element. The constructor
 * fills Instance, and the array type copies it when it is constructed. The element type therefore
 * has to be built first for the array to get a non-null element serializer.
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
    public class ES3UserType_GamePlayEvent_Save_DeleteGameSaveOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_Save_DeleteGameSaveOption() : base(typeof(GamePlayEvent.Save.DeleteGameSaveOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException if Easy Save hands in an object of another
            // type.
            var instance = (GamePlayEvent.Save.DeleteGameSaveOption)obj;
            
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.Save.DeleteGameSaveOption)obj;
            foreach(var propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Anything other than _baseKey is skipped, so data carrying extra keys
                        // still loads.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // If the data has no _baseKey, the new object keeps whatever its constructor set.
            var instance = new GamePlayEvent.Save.DeleteGameSaveOption();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_Save_DeleteGameSaveOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_Save_DeleteGameSaveOptionArray() : base(typeof(GamePlayEvent.Save.DeleteGameSaveOption[]), ES3UserType_GamePlayEvent_Save_DeleteGameSaveOption.Instance)
        {
            Instance = this;
        }
    }
}
