/*
 * Saves and loads FullScreenInfoOptionCommandLine through ES3 as a StartLine string and a Contents
 * list of strings, and registers an array converter that reuses this element converter. Writing
 * emits both properties. Reading creates an instance, then assigns each field whose name it finds
 * in the save and skips the rest.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "StartLine", "Contents" })]
    public class ES3UserType_Game_TextParser_FullScreenInfoOptionCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_FullScreenInfoOptionCommandLine() : base(typeof(Game.TextParser.FullScreenInfoOptionCommandLine))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.FullScreenInfoOptionCommandLine)obj;
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            // Contents is written with the converter that the type manager returns for
            // List<string>, looked up on every call.
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.FullScreenInfoOptionCommandLine)obj;
            // Iterates the property names in save order. Each branch reads or skips exactly one
            // value, so the next name lines up.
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
            // Properties the save lacks leave the constructor values in place.
            var instance = new Game.TextParser.FullScreenInfoOptionCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_FullScreenInfoOptionCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element converter's current Instance, so the order in which the two are
        /// constructed matters.
        /// </summary>
        public ES3UserType_Game_TextParser_FullScreenInfoOptionCommandLineArray() : base(typeof(Game.TextParser.FullScreenInfoOptionCommandLine[]), ES3UserType_Game_TextParser_FullScreenInfoOptionCommandLine.Instance)
        {
            Instance = this;
        }
    }
}
