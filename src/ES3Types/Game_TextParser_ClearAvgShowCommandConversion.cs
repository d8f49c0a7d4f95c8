/*
 * Registers an Easy Save serializer for ClearAvgShowCommandConversion, and one for arrays of it,
 * that keeps no state. Nothing is written for an object. On load, a new object is made with the
 * parameterless constructor, and every property present in the data is skipped. The array type
 * builds on the element serializer's static Instance.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_ClearAvgShowCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ClearAvgShowCommandConversion() : base(typeof(Game.TextParser.ClearAvgShowCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.ClearAvgShowCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.ClearAvgShowCommandConversion)obj;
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
        /// Returns the freshly constructed object after the in-place read has consumed its data.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.ClearAvgShowCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_ClearAvgShowCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's Instance at construction, so that serializer must already
        /// have been created.
        /// </summary>
        public ES3UserType_Game_TextParser_ClearAvgShowCommandConversionArray() : base(typeof(Game.TextParser.ClearAvgShowCommandConversion[]), ES3UserType_Game_TextParser_ClearAvgShowCommandConversion.Instance){Instance = this;}

        
    }
}
