/*
 * Serializes ChangeTaskCommandConversion for Easy Save, along with arrays of it, and stores no
 * fields. The writer emits no properties. The reader skips every stored property, so loading
 * yields a default-constructed object. The array type reads the element serializer's static
 * Instance in its constructor, so that instance must already exist.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_ChangeTaskCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ChangeTaskCommandConversion() : base(typeof(Game.TextParser.ChangeTaskCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.ChangeTaskCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.ChangeTaskCommandConversion)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
            default:
                // Skip consumes the value of an unknown property, so the next pass of the loop
                // reads a property name instead of leftover data.
                reader.Skip();
                break;
            }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.ChangeTaskCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_ChangeTaskCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Hands the element serializer to the array base, which then handles each element of a
        /// ChangeTaskCommandConversion[].
        /// </summary>
        public ES3UserType_Game_TextParser_ChangeTaskCommandConversionArray() : base(typeof(Game.TextParser.ChangeTaskCommandConversion[]), ES3UserType_Game_TextParser_ChangeTaskCommandConversion.Instance){Instance = this;}

        
    }
}
