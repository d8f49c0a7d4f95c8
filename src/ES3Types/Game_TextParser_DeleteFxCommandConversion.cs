/*
 * Makes DeleteFxCommandConversion and arrays of it serializable by Easy Save without storing
 * fields. The writer outputs nothing. The reader skips every property present, so objects load
 * with constructor defaults only. The array type builds on the static Instance of the element
 * serializer.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_DeleteFxCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DeleteFxCommandConversion() : base(typeof(Game.TextParser.DeleteFxCommandConversion))
        { Instance = this; priority = 1; }

        /// <summary>
        /// Empty apart from the cast, which matches the empty property list in ES3Properties.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DeleteFxCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DeleteFxCommandConversion)obj;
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
            var instance = new Game.TextParser.DeleteFxCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DeleteFxCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DeleteFxCommandConversionArray() : base(typeof(Game.TextParser.DeleteFxCommandConversion[]), ES3UserType_Game_TextParser_DeleteFxCommandConversion.Instance){Instance = this;}

        
    }
}
