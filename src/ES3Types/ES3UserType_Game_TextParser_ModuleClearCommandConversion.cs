/*
 * Gives ES3 a converter for ModuleClearCommandConversion that stores no fields, and an array
 * converter built on it. Writing emits no properties. Reading returns a parameterless-constructed
 * instance after skipping any stored properties.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_ModuleClearCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_ModuleClearCommandConversion() : base(typeof(Game.TextParser.ModuleClearCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException for an object of the wrong type.
            var instance = (Game.TextParser.ModuleClearCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.ModuleClearCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Consumes the value behind each name so that enumeration stays in step with the
                // data.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.ModuleClearCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_ModuleClearCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on the element converter having already set its static Instance.
        /// </summary>
        public ES3UserType_Game_TextParser_ModuleClearCommandConversionArray() : base(typeof(Game.TextParser.ModuleClearCommandConversion[]), ES3UserType_Game_TextParser_ModuleClearCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
