/*
 * Saves and restores RangeTextParser through Easy Save using a single string property,
 * EndCommonRex. Reading loops over the names in the stream, assigns EndCommonRex when present and
 * skips anything else. A save without that name leaves the value from the parameterless
 * constructor. The array type delegates each element to this object type.
 */
using Game.TextParser;
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"EndCommonRex"})]
	public class ES3UserType_Game_TextParser_RangeTextParser : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RangeTextParser() : base(typeof(Game.TextParser.RangeTextParser))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RangeTextParser)obj;
            writer.WriteProperty("EndCommonRex", instance.EndCommonRex, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RangeTextParser)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// This must match the name written in WriteObject exactly, since any other
					// spelling would fall to default and be skipped.
					case "EndCommonRex":
						instance.EndCommonRex = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RangeTextParser();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RangeTextParserArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RangeTextParserArray() : base(typeof(Game.TextParser.RangeTextParser[]), ES3UserType_Game_TextParser_RangeTextParser.Instance)
		{
			Instance = this;
		}
	}
}
