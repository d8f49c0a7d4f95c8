/*
 * Lets Easy Save handle CompleteTaskCommandConversion and arrays of it while storing no fields.
 * The object writer is empty, and the object reader skips every property name in the data, so any
 * fields present in older saved data are ignored. The array type takes its element serializer from
 * the static Instance.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_CompleteTaskCommandConversion : ES3ObjectType
    {
        /// <summary>
        /// Set by the constructor. Until that runs it stays null, and so would the element
        /// serializer handed to the array type.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CompleteTaskCommandConversion() : base(typeof(Game.TextParser.CompleteTaskCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CompleteTaskCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CompleteTaskCommandConversion)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
            default:
                reader.Skip();
                break;
            }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.CompleteTaskCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CompleteTaskCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CompleteTaskCommandConversionArray() : base(typeof(Game.TextParser.CompleteTaskCommandConversion[]), ES3UserType_Game_TextParser_CompleteTaskCommandConversion.Instance){Instance = this;}

        
    }
}
