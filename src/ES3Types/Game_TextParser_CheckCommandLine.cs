/*
 * Saves and loads CheckCommandLine, and arrays of it, through Easy Save with a single string
 * property, CommonContent. Writing emits that property under its name using the string serializer.
 * Reading matches each saved name: CommonContent is assigned and any other name is skipped, so a
 * missing entry leaves the constructor's value in place. Loading a new object first constructs it,
 * then fills it through the in-place overload.
 */
using Game.TextParser;
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"CommonContent"})]
    public class ES3UserType_Game_TextParser_CheckCommandLine : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckCommandLine() : base(typeof(Game.TextParser.CheckCommandLine))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.CheckCommandLine)obj;
            writer.WriteProperty("CommonContent", instance.CommonContent, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.CheckCommandLine)obj;
            foreach(var propertyName in reader.Properties)
            {
            switch(propertyName){
                // If the saved data contains CommonContent twice, each occurrence is assigned in
                // turn and the last one wins.
                case "CommonContent":
                instance.CommonContent = reader.Read<System.String>(ES3Type_string.Instance);
                    break;
            default:
                reader.Skip();
                break;
            }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.CheckCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_Game_TextParser_CheckCommandLineArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_Game_TextParser_CheckCommandLineArray() : base(typeof(Game.TextParser.CheckCommandLine[]), ES3UserType_Game_TextParser_CheckCommandLine.Instance){Instance = this;}

        
    }
}
