/*
 * Serializes DialogSelectOptionCommandLine for Easy Save, together with arrays of it, storing
 * StartLine as a string and Contents as a list of strings. Both are written by name. On read each
 * saved name is matched in any order, unknown names are skipped, and missing names leave
 * constructor defaults. A new object is built first and then filled in place. The array serializer
 * uses the element serializer's static Instance.
 */
using Game.TextParser;
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"StartLine", "Contents"})]
    public class ES3UserType_Game_TextParser_DialogSelectOptionCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DialogSelectOptionCommandLine() : base(typeof(Game.TextParser.DialogSelectOptionCommandLine))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.DialogSelectOptionCommandLine)obj;
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
            // The List<string> serializer is fetched from the type manager by type at each write.
            writer.WriteProperty("Contents", instance.Contents, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.DialogSelectOptionCommandLine)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
                case "StartLine":
                instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
                    break;
                case "Contents":
                // If Contents appears twice in the data, the second list read replaces the first.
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
            var instance = new Game.TextParser.DialogSelectOptionCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_DialogSelectOptionCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_DialogSelectOptionCommandLineArray() : base(typeof(Game.TextParser.DialogSelectOptionCommandLine[]), ES3UserType_Game_TextParser_DialogSelectOptionCommandLine.Instance){Instance = this;}

        
    }
}
