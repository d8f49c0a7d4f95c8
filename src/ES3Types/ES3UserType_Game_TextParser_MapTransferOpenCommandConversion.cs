/*
 * Defines the ES3 converter for MapTransferOpenCommandConversion, which saves no fields, plus an
 * array converter that sends each element through it. Writing emits no properties. Reading
 * constructs an instance with the parameterless constructor and consumes stored properties without
 * using them.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_MapTransferOpenCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_MapTransferOpenCommandConversion() : base(typeof(Game.TextParser.MapTransferOpenCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException when handed any other type.
            var instance = (Game.TextParser.MapTransferOpenCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.MapTransferOpenCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Skip reads past the value, keeping the reader aligned with the following name.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.MapTransferOpenCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_MapTransferOpenCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element converter's Instance at construction, so that converter must be
        /// constructed first.
        /// </summary>
        public ES3UserType_Game_TextParser_MapTransferOpenCommandConversionArray() : base(typeof(Game.TextParser.MapTransferOpenCommandConversion[]), ES3UserType_Game_TextParser_MapTransferOpenCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
