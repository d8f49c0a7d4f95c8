/*
 * Lets ES3 save and load EnterFirestAnimCommandConversion, which has no stored fields, and arrays
 * of it through a converter built on the element one. A save holds no properties for it. A load
 * creates an instance with the parameterless constructor and throws away every stored property it
 * meets.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_EnterFirestAnimCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_EnterFirestAnimCommandConversion() : base(typeof(Game.TextParser.EnterFirestAnimCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.EnterFirestAnimCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.EnterFirestAnimCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Skipping consumes the value rather than just ignoring it, so the next name read
                // lines up.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.EnterFirestAnimCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_EnterFirestAnimCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element converter's static Instance as it is at this moment, so a null there
        /// would be passed on.
        /// </summary>
        public ES3UserType_Game_TextParser_EnterFirestAnimCommandConversionArray() : base(typeof(Game.TextParser.EnterFirestAnimCommandConversion[]), ES3UserType_Game_TextParser_EnterFirestAnimCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
