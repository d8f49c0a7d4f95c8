/*
 * Lets Easy Save serialize CloseTaskCommandConversion and arrays of it without keeping any fields.
 * Writing outputs no properties. Reading skips everything it meets, so a loaded object holds only
 * its constructor defaults. Build the element serializer before the array serializer, which copies
 * its static Instance.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_CloseTaskCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CloseTaskCommandConversion() : base(typeof(Game.TextParser.CloseTaskCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CloseTaskCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CloseTaskCommandConversion)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
            default:
                // Discarding each value keeps the reader positioned on the next property name.
                reader.Skip();
                break;
            }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.CloseTaskCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CloseTaskCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CloseTaskCommandConversionArray() : base(typeof(Game.TextParser.CloseTaskCommandConversion[]), ES3UserType_Game_TextParser_CloseTaskCommandConversion.Instance){Instance = this;}

        
    }
}
