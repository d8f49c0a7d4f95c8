/*
 * Lets Easy Save persist DeleteRecordCommandConversion and arrays of it with no stored state.
 * WriteObject emits nothing. ReadObject consumes and discards each saved property, and the
 * creating overload returns a default-constructed object. The array type takes its element
 * serializer from the static Instance.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_DeleteRecordCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DeleteRecordCommandConversion() : base(typeof(Game.TextParser.DeleteRecordCommandConversion))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DeleteRecordCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DeleteRecordCommandConversion)obj;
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
            var instance = new Game.TextParser.DeleteRecordCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DeleteRecordCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// If the element serializer has not been constructed yet, its Instance is still null when
        /// passed here.
        /// </summary>
        public ES3UserType_Game_TextParser_DeleteRecordCommandConversionArray() : base(typeof(Game.TextParser.DeleteRecordCommandConversion[]), ES3UserType_Game_TextParser_DeleteRecordCommandConversion.Instance){Instance = this;}

        
    }
}
