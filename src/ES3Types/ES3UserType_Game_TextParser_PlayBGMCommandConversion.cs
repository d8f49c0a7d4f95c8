/*
 * Registers an ES3 converter for PlayBGMCommandConversion, which stores no fields. Writing emits
 * no properties. Reading creates an instance with its parameterless constructor, then skips each
 * stored property so the reader stays aligned.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_PlayBGMCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_PlayBGMCommandConversion() : base(typeof(Game.TextParser.PlayBGMCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.PlayBGMCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.PlayBGMCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // No property is applied; every value is only consumed.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.PlayBGMCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
