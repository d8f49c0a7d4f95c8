/*
 * Supplies ES3 with a converter for HideNpcNameCommandConversion, which stores no fields, and an
 * array converter whose elements go through it. Writing produces no properties. Reading creates a
 * default instance and discards each stored property.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_HideNpcNameCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_HideNpcNameCommandConversion() : base(typeof(Game.TextParser.HideNpcNameCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // Casting first means an object of the wrong type throws InvalidCastException.
            var instance = (Game.TextParser.HideNpcNameCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.HideNpcNameCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Skip consumes the property's value, keeping the reader aligned for the next
                // name.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.HideNpcNameCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_HideNpcNameCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter must already have set its static Instance.
        /// </summary>
        public ES3UserType_Game_TextParser_HideNpcNameCommandConversionArray() : base(typeof(Game.TextParser.HideNpcNameCommandConversion[]), ES3UserType_Game_TextParser_HideNpcNameCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
