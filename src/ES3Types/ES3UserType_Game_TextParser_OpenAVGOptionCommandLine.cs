/*
 * Converts OpenAVGOptionCommandLine to and from ES3 data as a StartLine string and a Contents list
 * of strings, and adds an array converter that delegates each element to this one. Reading fills
 * fields by property name in any order. Names it does not know are skipped.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "StartLine", "Contents" })]
    public class ES3UserType_Game_TextParser_OpenAVGOptionCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_OpenAVGOptionCommandLine() : base(typeof(Game.TextParser.OpenAVGOptionCommandLine))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.OpenAVGOptionCommandLine)obj;
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            // The list converter comes from the type manager at each write, keyed on List<string>.
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.OpenAVGOptionCommandLine)obj;
            foreach (string propertyName in reader.Properties)
            {
                // For a save with StartLine and an extra property, StartLine is assigned, the
                // extra value is skipped, and Contents keeps its constructor value.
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
            // The instance is created before reading so that the two-argument overload can fill it
            // in place.
            var instance = new Game.TextParser.OpenAVGOptionCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_OpenAVGOptionCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Must be constructed after the element converter, whose static Instance it passes to the
        /// base.
        /// </summary>
        public ES3UserType_Game_TextParser_OpenAVGOptionCommandLineArray() : base(typeof(Game.TextParser.OpenAVGOptionCommandLine[]), ES3UserType_Game_TextParser_OpenAVGOptionCommandLine.Instance)
        {
            Instance = this;
        }
    }
}
