/*
 * Lets Easy Save handle Game.TextParser.ActionCommandParser without storing any fields: saving
 * writes no properties, and loading returns a fresh instance from its parameterless constructor.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_ActionCommandParser : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_ActionCommandParser() : base(typeof(Game.TextParser.ActionCommandParser)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ActionCommandParser)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ActionCommandParser)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						// Every incoming key lands here, so any property found in save data is
						// read past and dropped.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ActionCommandParser();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ActionCommandParserArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer's static Instance at construction, so that serializer must
		/// be built first or this array type gets null.
		/// </summary>
		public ES3UserType_Game_TextParser_ActionCommandParserArray() : base(typeof(Game.TextParser.ActionCommandParser[]), ES3UserType_Game_TextParser_ActionCommandParser.Instance)
		{
			Instance = this;
		}
	}
}
