/*
 * Registers an ES3 converter for ItemCheckCommandConversion that stores no fields, and an array
 * converter that delegates each element to it. Saving emits no properties. Loading builds an
 * instance with the parameterless constructor and skips every stored property.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_ItemCheckCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ItemCheckCommandConversion() : base(typeof(Game.TextParser.ItemCheckCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException for an object of any other type.
            var instance = (Game.TextParser.ItemCheckCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.ItemCheckCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Consuming each value keeps the reader positioned on the next property name.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.ItemCheckCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_ItemCheckCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element converter's Instance, which must already be set.
        /// </summary>
        public ES3UserType_Game_TextParser_ItemCheckCommandConversionArray() : base(typeof(Game.TextParser.ItemCheckCommandConversion[]), ES3UserType_Game_TextParser_ItemCheckCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
