/*
 * Registers with ES3 a converter for FreshPathCommandConversion that saves no fields, together
 * with an array converter built on it. Writing emits no properties. Reading makes an instance with
 * the parameterless constructor and skips whatever properties were stored.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_FreshPathCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_FreshPathCommandConversion() : base(typeof(Game.TextParser.FreshPathCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException if the object is not a
            // FreshPathCommandConversion.
            var instance = (Game.TextParser.FreshPathCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.FreshPathCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Each stored value is consumed so the reader can move on to the next property
                // name.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.FreshPathCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_FreshPathCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on the element converter's Instance being set beforehand.
        /// </summary>
        public ES3UserType_Game_TextParser_FreshPathCommandConversionArray() : base(typeof(Game.TextParser.FreshPathCommandConversion[]), ES3UserType_Game_TextParser_FreshPathCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
