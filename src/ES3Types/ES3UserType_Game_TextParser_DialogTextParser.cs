/*
 * Registers an ES3 converter for DialogTextParser that stores no fields, plus a converter for
 * arrays of it that reuses the element converter. Writing emits no properties. Reading builds a
 * fresh instance and skips every stored property, so a loaded object holds only what its
 * parameterless constructor sets.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_DialogTextParser : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DialogTextParser() : base(typeof(Game.TextParser.DialogTextParser))
        {
            // The static is overwritten by each construction. The array converter below reads it,
            // so this converter must be constructed first.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DialogTextParser)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DialogTextParser)obj;
            foreach (string propertyName in reader.Properties)
            {
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.DialogTextParser();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DialogTextParserArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DialogTextParserArray() : base(typeof(Game.TextParser.DialogTextParser[]), ES3UserType_Game_TextParser_DialogTextParser.Instance)
        {
            Instance = this;
        }
    }
}
