/*
 * Lets ES3 handle LeaveTeamCommandConversion, which keeps no saved fields, and arrays of it
 * through a converter built on the element one. Writing outputs no properties. Reading produces a
 * fresh instance and skips each stored property.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_LeaveTeamCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_LeaveTeamCommandConversion() : base(typeof(Game.TextParser.LeaveTeamCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // An object of another type makes this cast throw InvalidCastException.
            var instance = (Game.TextParser.LeaveTeamCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.LeaveTeamCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Skipping consumes the value, so the loop reaches the next property name
                // correctly.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.LeaveTeamCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_LeaveTeamCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter must already be constructed, or its null Instance is passed on.
        /// </summary>
        public ES3UserType_Game_TextParser_LeaveTeamCommandConversionArray() : base(typeof(Game.TextParser.LeaveTeamCommandConversion[]), ES3UserType_Game_TextParser_LeaveTeamCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
