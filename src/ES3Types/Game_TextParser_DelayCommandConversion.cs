/*
 * Gives Easy Save a serializer for DelayCommandConversion, and for arrays of it, that stores no
 * fields. Writing emits no properties. Reading skips each value found, so a loaded object equals a
 * default-constructed one. The array serializer needs the element serializer's static Instance to
 * be set first.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_DelayCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the handled type to the base and publishes this instance for the array
        /// serializer.
        /// </summary>
        public ES3UserType_Game_TextParser_DelayCommandConversion() : base(typeof(Game.TextParser.DelayCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DelayCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DelayCommandConversion)obj;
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
            var instance = new Game.TextParser.DelayCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DelayCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DelayCommandConversionArray() : base(typeof(Game.TextParser.DelayCommandConversion[]), ES3UserType_Game_TextParser_DelayCommandConversion.Instance){Instance = this;}

        
    }
}
