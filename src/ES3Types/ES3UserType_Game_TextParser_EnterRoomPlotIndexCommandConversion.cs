/*
 * Provides the ES3 converter for EnterRoomPlotIndexCommandConversion, which saves no fields, and
 * an array converter that delegates each element to it. Writing emits nothing after a type check
 * by cast. Reading constructs an empty instance and consumes each stored property without applying
 * it.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_EnterRoomPlotIndexCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_EnterRoomPlotIndexCommandConversion() : base(typeof(Game.TextParser.EnterRoomPlotIndexCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.EnterRoomPlotIndexCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.EnterRoomPlotIndexCommandConversion)obj;
            // Runs once per stored property; with none saved, the body never runs.
            foreach (string propertyName in reader.Properties)
            {
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The object comes fresh from the parameterless constructor. The two-argument
            // ReadObject then only consumes data.
            var instance = new Game.TextParser.EnterRoomPlotIndexCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_EnterRoomPlotIndexCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter's Instance must already be set when this runs.
        /// </summary>
        public ES3UserType_Game_TextParser_EnterRoomPlotIndexCommandConversionArray() : base(typeof(Game.TextParser.EnterRoomPlotIndexCommandConversion[]), ES3UserType_Game_TextParser_EnterRoomPlotIndexCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
