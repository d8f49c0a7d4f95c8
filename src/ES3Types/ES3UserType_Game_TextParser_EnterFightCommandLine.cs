/*
 * Converts EnterFightCommandLine to and from ES3 data as a StartLine string and a Contents list of
 * strings, and adds an array converter that hands each element to this one. A load first creates
 * the object, then fills only the fields whose names appear in the save. Any other name is
 * skipped.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "StartLine", "Contents" })]
    public class ES3UserType_Game_TextParser_EnterFightCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_EnterFightCommandLine() : base(typeof(Game.TextParser.EnterFightCommandLine))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.EnterFightCommandLine)obj;
            // These names must match the case labels in ReadObject; a name written any other way
            // is skipped on load and its field keeps the constructor value.
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.EnterFightCommandLine)obj;
            // A save holding Contents before StartLine still fills both, because each case is
            // chosen by name and not by position.
            foreach (string propertyName in reader.Properties)
            {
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
            // Fields the save lacks keep what the parameterless constructor gives them.
            var instance = new Game.TextParser.EnterFightCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_EnterFightCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element converter's Instance now, so that converter must be constructed before
        /// this one.
        /// </summary>
        public ES3UserType_Game_TextParser_EnterFightCommandLineArray() : base(typeof(Game.TextParser.EnterFightCommandLine[]), ES3UserType_Game_TextParser_EnterFightCommandLine.Instance)
        {
            Instance = this;
        }
    }
}
