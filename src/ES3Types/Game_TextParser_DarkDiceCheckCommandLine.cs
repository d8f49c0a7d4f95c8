/*
 * Saves and loads DarkDiceCheckCommandLine, and arrays of it, through Easy Save, storing StartLine
 * as a string and Contents as a list of strings. WriteObject emits both by name. ReadObject
 * dispatches on each saved name, so order does not matter, and unknown names are skipped. A
 * property missing from the data keeps its constructor default. The array serializer takes the
 * element serializer from its static Instance.
 */
using Game.TextParser;
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"StartLine", "Contents"})]
    public class ES3UserType_Game_TextParser_DarkDiceCheckCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DarkDiceCheckCommandLine() : base(typeof(Game.TextParser.DarkDiceCheckCommandLine))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DarkDiceCheckCommandLine)obj;
            // StartLine goes through the fixed string serializer, while Contents uses the
            // serializer the type manager returns for List<string>.
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DarkDiceCheckCommandLine)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
                // Saved data with only StartLine sets that field and leaves Contents at the value
                // the constructor gave it.
                case "StartLine":
                instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
                    break;
                case "Contents":
                // The loaded list replaces the Contents reference instead of being merged into an
                // existing list.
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
            var instance = new Game.TextParser.DarkDiceCheckCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DarkDiceCheckCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DarkDiceCheckCommandLineArray() : base(typeof(Game.TextParser.DarkDiceCheckCommandLine[]), ES3UserType_Game_TextParser_DarkDiceCheckCommandLine.Instance){Instance = this;}

        
    }
}
