/*
 * Gives Easy Save a field-less serializer for ClueCheckCommandConversion and arrays of it. Saving
 * writes no properties. Loading constructs a default object and skips every stored value. The
 * array serializer depends on the element serializer's Instance having been assigned by that
 * serializer's constructor.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_ClueCheckCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ClueCheckCommandConversion() : base(typeof(Game.TextParser.ClueCheckCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.ClueCheckCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.ClueCheckCommandConversion)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
            default:
                reader.Skip();
                break;
            }
            }
        }

        /// <summary>
        /// The result is a new default object, because the in-place read changes nothing on it.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.ClueCheckCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_ClueCheckCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ClueCheckCommandConversionArray() : base(typeof(Game.TextParser.ClueCheckCommandConversion[]), ES3UserType_Game_TextParser_ClueCheckCommandConversion.Instance){Instance = this;}

        
    }
}
