/*
 * Registers Easy Save serializers for CreateTaskCommandConversion and arrays of it that keep no
 * state. The writer emits nothing. The reader skips each stored property, and
 * ReadObject<T>(reader) returns a new object built with the parameterless constructor. The element
 * serializer must exist before the array serializer reads its Instance.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_CreateTaskCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CreateTaskCommandConversion() : base(typeof(Game.TextParser.CreateTaskCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CreateTaskCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CreateTaskCommandConversion)obj;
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
            var instance = new Game.TextParser.CreateTaskCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CreateTaskCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The array serializer serializes each element of a CreateTaskCommandConversion[] through
        /// the element serializer passed here.
        /// </summary>
        public ES3UserType_Game_TextParser_CreateTaskCommandConversionArray() : base(typeof(Game.TextParser.CreateTaskCommandConversion[]), ES3UserType_Game_TextParser_CreateTaskCommandConversion.Instance){Instance = this;}

        
    }
}
