/*
 * Registers with ES3 a converter for MoveCameraCommandConversion that carries no fields, and an
 * array converter whose elements go through it. Saving writes no properties. Loading creates an
 * instance from the parameterless constructor and skips each stored property.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { })]
    public class ES3UserType_Game_TextParser_MoveCameraCommandConversion : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_MoveCameraCommandConversion() : base(typeof(Game.TextParser.MoveCameraCommandConversion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // Casting throws InvalidCastException when the object is some other type.
            var instance = (Game.TextParser.MoveCameraCommandConversion)obj;
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.MoveCameraCommandConversion)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Skip consumes the value so that the next property name is read correctly.
                reader.Skip();
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.MoveCameraCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_MoveCameraCommandConversionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter's Instance is read here, so it must already be set.
        /// </summary>
        public ES3UserType_Game_TextParser_MoveCameraCommandConversionArray() : base(typeof(Game.TextParser.MoveCameraCommandConversion[]), ES3UserType_Game_TextParser_MoveCameraCommandConversion.Instance)
        {
            Instance = this;
        }
    }
}
