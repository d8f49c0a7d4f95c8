/*
 * Makes CheckTextParser, and arrays of it, known to Easy Save without storing any field.
 * WriteObject emits nothing. ReadObject skips each stored value, so loading produces a
 * default-constructed object. The array serializer needs the element serializer's static Instance
 * to exist when it is built.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_CheckTextParser : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckTextParser() : base(typeof(Game.TextParser.CheckTextParser))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CheckTextParser)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CheckTextParser)obj;
            foreach(var propertyName in reader.Properties)
            {
            // The switch has only a default branch, so every saved property, expected or not, is
            // consumed and discarded.
            switch(propertyName){
            default:
                reader.Skip();
                break;
            }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.CheckTextParser();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CheckTextParserArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckTextParserArray() : base(typeof(Game.TextParser.CheckTextParser[]), ES3UserType_Game_TextParser_CheckTextParser.Instance){Instance = this;}

        
    }
}
