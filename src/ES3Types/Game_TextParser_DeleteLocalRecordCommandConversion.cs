/*
 * Registers Easy Save serializers for DeleteLocalRecordCommandConversion and arrays of it that
 * store no fields. Saving writes no properties for the object. Loading creates it with the
 * parameterless constructor and skips every stored property. The array serializer reads the
 * element serializer's static Instance when constructed, so construction order matters.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_DeleteLocalRecordCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DeleteLocalRecordCommandConversion() : base(typeof(Game.TextParser.DeleteLocalRecordCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DeleteLocalRecordCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DeleteLocalRecordCommandConversion)obj;
            // Any names in the data are walked one by one and each value is skipped, so unexpected
            // saved fields do not break the read.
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
            var instance = new Game.TextParser.DeleteLocalRecordCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DeleteLocalRecordCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DeleteLocalRecordCommandConversionArray() : base(typeof(Game.TextParser.DeleteLocalRecordCommandConversion[]), ES3UserType_Game_TextParser_DeleteLocalRecordCommandConversion.Instance){Instance = this;}

        
    }
}
