/*
 * Provides the ES3 converter for PlayAnimtorCommandConversion, which saves no fields, and an array
 * converter that routes each element through it. Writing emits no properties. Reading builds an
 * instance with the parameterless constructor and skips each stored property.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_PlayAnimtorCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_PlayAnimtorCommandConversion() : base(typeof(Game.TextParser.PlayAnimtorCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException for an object of another type.
            var instance = (Game.TextParser.PlayAnimtorCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.PlayAnimtorCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Consumes each stored value so that the reader lands on the next property name.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.PlayAnimtorCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_PlayAnimtorCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element converter's Instance, so that converter has to be constructed first.
        /// </summary>
        public ES3UserType_Game_TextParser_PlayAnimtorCommandConversionArray() : base(typeof(Game.TextParser.PlayAnimtorCommandConversion[]), ES3UserType_Game_TextParser_PlayAnimtorCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
