/*
 * Gives ES3 a converter for DoorStateCommandConversion, which carries no fields, and a second
 * converter for arrays of it that delegates each element to the first. Saving writes no
 * properties. Loading yields a new instance from the parameterless constructor and discards any
 * stored properties.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_DoorStateCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DoorStateCommandConversion() : base(typeof(Game.TextParser.DoorStateCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException for an object of another type, even though
            // nothing is written after it.
            var instance = (Game.TextParser.DoorStateCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DoorStateCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Skip consumes each property's value so the reader stays aligned with the next
                // name.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.DoorStateCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DoorStateCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DoorStateCommandConversionArray() : base(typeof(Game.TextParser.DoorStateCommandConversion[]), ES3UserType_Game_TextParser_DoorStateCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
