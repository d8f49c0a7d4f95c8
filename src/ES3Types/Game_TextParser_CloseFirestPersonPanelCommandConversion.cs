/*
 * Lets Easy Save save and load CloseFirestPersonPanelCommandConversion, and arrays of it, with no
 * stored fields. The writer leaves the object's section empty. The reader loops over any names
 * found and skips their values, so loaded objects match a newly constructed one. The array
 * serializer wraps the element serializer taken from its static Instance.
 */
using Game.TextParser;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties()]
    public class ES3UserType_Game_TextParser_CloseFirestPersonPanelCommandConversion : ES3ObjectType
    {
        /// <summary>
        /// Holds the most recently constructed serializer, which the array type below reads.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CloseFirestPersonPanelCommandConversion() : base(typeof(Game.TextParser.CloseFirestPersonPanelCommandConversion))
        { Instance = this; priority = 1; }

        /// <summary>
        /// Only casts the object. No property is written, so saved data for this type carries no
        /// fields.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CloseFirestPersonPanelCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CloseFirestPersonPanelCommandConversion)obj;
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
            var instance = new Game.TextParser.CloseFirestPersonPanelCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CloseFirestPersonPanelCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CloseFirestPersonPanelCommandConversionArray() : base(typeof(Game.TextParser.CloseFirestPersonPanelCommandConversion[]), ES3UserType_Game_TextParser_CloseFirestPersonPanelCommandConversion.Instance){Instance = this;}

        
    }
}
