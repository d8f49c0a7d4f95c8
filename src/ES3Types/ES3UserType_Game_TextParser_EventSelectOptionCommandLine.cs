/*
 * Converts EventSelectOptionCommandLine to and from ES3 data as two properties, StartLine as a
 * string and Contents as a list of strings, and registers an array converter that delegates each
 * element to this one. Loading creates the object first, then fills it from whatever named
 * properties the save holds.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "StartLine", "Contents" })]
    public class ES3UserType_Game_TextParser_EventSelectOptionCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_EventSelectOptionCommandLine() : base(typeof(Game.TextParser.EventSelectOptionCommandLine))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.EventSelectOptionCommandLine)obj;
            // These property names must match the case labels in ReadObject, or the saved value is
            // skipped on load.
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.EventSelectOptionCommandLine)obj;
            foreach (string propertyName in reader.Properties)
            {
                // For a save holding Contents then StartLine, both cases fire in that order. Any
                // third name falls through to Skip.
                switch (propertyName)
                {
                    case "StartLine":
                        instance.StartLine = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Contents":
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
            // Fields absent from the save keep the constructor's values.
            var instance = new Game.TextParser.EventSelectOptionCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_EventSelectOptionCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Must be constructed after the element converter, because it reads that converter's
        /// static Instance here.
        /// </summary>
        public ES3UserType_Game_TextParser_EventSelectOptionCommandLineArray() : base(typeof(Game.TextParser.EventSelectOptionCommandLine[]), ES3UserType_Game_TextParser_EventSelectOptionCommandLine.Instance)
        {
            Instance = this;
        }
    }
}
