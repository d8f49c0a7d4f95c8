/*
 * Provides Easy Save serialization for CounterCheckCommandConversion and arrays of it, with no
 * fields saved. Writing emits no properties. Reading visits each saved name and skips its value,
 * so loading always ends with a default-constructed object. The array serializer reuses the
 * element serializer's static Instance.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_CounterCheckCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CounterCheckCommandConversion() : base(typeof(Game.TextParser.CounterCheckCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CounterCheckCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CounterCheckCommandConversion)obj;
            // With no data for this type the loop simply ends, and the object stays as
            // constructed.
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
            var instance = new Game.TextParser.CounterCheckCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CounterCheckCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CounterCheckCommandConversionArray() : base(typeof(Game.TextParser.CounterCheckCommandConversion[]), ES3UserType_Game_TextParser_CounterCheckCommandConversion.Instance){Instance = this;}

        
    }
}
