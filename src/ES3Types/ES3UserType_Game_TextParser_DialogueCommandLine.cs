/*
 * Saves and loads DialogueCommandLine through ES3 as two string properties, RoleCommand and Text,
 * and registers a converter for arrays of it that is built on the element converter. Writing emits
 * both properties in that order. Reading matches each stored name in whatever order it appears, so
 * a save that holds Text before RoleCommand still fills both fields.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "RoleCommand", "Text" })]
    public class ES3UserType_Game_TextParser_DialogueCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DialogueCommandLine() : base(typeof(Game.TextParser.DialogueCommandLine))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DialogueCommandLine)obj;
            writer.WriteProperty("RoleCommand", instance.RoleCommand, ES3Type_string.Instance);
            writer.WriteProperty("Text", instance.Text, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DialogueCommandLine)obj;
            // Names other than the two handled ones are skipped so their values are consumed. A
            // name that is absent from the save leaves that field as the parameterless constructor
            // set it.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RoleCommand":
                        instance.RoleCommand = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Text":
                        instance.Text = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.DialogueCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DialogueCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element converter's static Instance at construction time, so that converter
        /// must already exist or null is passed on.
        /// </summary>
        public ES3UserType_Game_TextParser_DialogueCommandLineArray() : base(typeof(Game.TextParser.DialogueCommandLine[]), ES3UserType_Game_TextParser_DialogueCommandLine.Instance)
        {
            Instance = this;
        }
    }
}
