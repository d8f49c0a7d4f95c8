/*
 * Maps RangeCommandLine to two named Easy Save properties, StartLine as a string and Contents as a
 * list of strings, and back. Writing emits both in that order. Reading walks whatever names the
 * stream holds, so their order in the file does not matter. Unknown names are skipped, and a
 * missing name leaves that member as the constructor set it.
 */
using Game.TextParser;
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"StartLine", "Contents"})]
	public class ES3UserType_Game_TextParser_RangeCommandLine : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RangeCommandLine() : base(typeof(Game.TextParser.RangeCommandLine))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RangeCommandLine)obj;
            writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
			// The list serializer is looked up from the type manager by runtime type rather than
			// taken from a fixed Instance field.
			writer.WriteProperty("Contents", instance.Contents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RangeCommandLine)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StartLine":
						instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Contents":
						// Here the serializer is inferred from the type argument instead of being
						// passed in explicitly.
						instance.Contents = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					default:
						// Names this switch does not know are read past and dropped, so the stream
						// stays aligned for the next property.
						reader.Skip();
						break;
				}
			}
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RangeCommandLine();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RangeCommandLineArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RangeCommandLineArray() : base(typeof(Game.TextParser.RangeCommandLine[]), ES3UserType_Game_TextParser_RangeCommandLine.Instance)
		{
			Instance = this;
		}
	}
}
