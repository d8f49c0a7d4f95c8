/*
 * Saves and loads DiceCheckCommandLine through ES3 as a StartLine string and a Contents list of
 * strings, and registers a converter for arrays of it that is built on the element converter.
 * Reading matches stored names in any order and skips unknown ones, so a save with an extra
 * property still loads the two known ones.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "StartLine", "Contents" })]
    public class ES3UserType_Game_TextParser_DiceCheckCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DiceCheckCommandLine() : base(typeof(Game.TextParser.DiceCheckCommandLine))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DiceCheckCommandLine)obj;
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            // The list converter is looked up from the type manager on each write rather than held
            // in a field.
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DiceCheckCommandLine)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "StartLine":
                        instance.StartLine = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Contents":
                        // Read<List<string>> resolves the list converter from its type argument,
                        // so it matches the one used when writing.
                        instance.Contents = reader.Read<List<string>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Built with the parameterless constructor, so a property missing from the save keeps
            // that constructor's value.
            var instance = new Game.TextParser.DiceCheckCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DiceCheckCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DiceCheckCommandLineArray() : base(typeof(Game.TextParser.DiceCheckCommandLine[]), ES3UserType_Game_TextParser_DiceCheckCommandLine.Instance)
        {
            Instance = this;
        }
    }
}
