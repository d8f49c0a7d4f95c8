/*
 * Gives Easy Save a serializer for CheckOptionCommandLine, and for arrays of it, that stores two
 * properties: StartLine, a string, and Contents, a list of strings. Both are written by name. On
 * read they are assigned in whatever order they appear, and unknown names are skipped. A property
 * absent from the data keeps the value the parameterless constructor gave it. The array serializer
 * reuses the element serializer's static Instance, which must be created before it.
 */
using Game.TextParser;
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"StartLine", "Contents"})]
    public class ES3UserType_Game_TextParser_CheckOptionCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckOptionCommandLine() : base(typeof(Game.TextParser.CheckOptionCommandLine))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CheckOptionCommandLine)obj;
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            // The List<string> serializer is looked up from the type manager by type on each
            // write, while StartLine uses the fixed string serializer.
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CheckOptionCommandLine)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
                case "StartLine":
                instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
                    break;
                case "Contents":
                // The generic argument tells the reader which serializer to use, and the loaded
                // list replaces the Contents reference outright.
                instance.Contents = reader.Read<System.Collections.Generic.List<System.String>>();
                    break;
            default:
                reader.Skip();
                break;
            }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.CheckOptionCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CheckOptionCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckOptionCommandLineArray() : base(typeof(Game.TextParser.CheckOptionCommandLine[]), ES3UserType_Game_TextParser_CheckOptionCommandLine.Instance){Instance = this;}

        
    }
}
