/*
 * Lets Easy Save persist CheckSelectOptionCommandLine and arrays of it, storing ComparePatterns
 * and Contents as string lists and StartLine as a string. WriteObject emits the three properties
 * in the order ComparePatterns, StartLine, Contents. ReadObject does not depend on that order,
 * because it dispatches on each saved name. ReadObject<T>(reader) builds a new object and
 * delegates the filling to the in-place overload.
 */
using Game.TextParser;
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"ComparePatterns", "StartLine", "Contents"})]
    public class ES3UserType_Game_TextParser_CheckSelectOptionCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckSelectOptionCommandLine() : base(typeof(Game.TextParser.CheckSelectOptionCommandLine))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CheckSelectOptionCommandLine)obj;
            // Both list properties use the same serializer looked up for List<string>, so they are
            // stored in the same form.
            writer.WriteProperty("ComparePatterns", instance.ComparePatterns, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CheckSelectOptionCommandLine)obj;
            foreach(var propertyName in reader.Properties)
            {
            // For saved data holding StartLine, Contents and an unknown name X, this switch
            // assigns the first two, skips X and leaves ComparePatterns as constructed.
            switch(propertyName){
                case "ComparePatterns":
                instance.ComparePatterns = reader.Read<System.Collections.Generic.List<System.String>>();
                    break;
                case "StartLine":
                instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
                    break;
                case "Contents":
                instance.Contents = reader.Read<System.Collections.Generic.List<System.String>>();
                    break;
            default:
                reader.Skip();
                break;
            }
            }
        }

        // A property missing from the data is not an error here. It keeps its constructor default.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.CheckSelectOptionCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CheckSelectOptionCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckSelectOptionCommandLineArray() : base(typeof(Game.TextParser.CheckSelectOptionCommandLine[]), ES3UserType_Game_TextParser_CheckSelectOptionCommandLine.Instance){Instance = this;}

        
    }
}
