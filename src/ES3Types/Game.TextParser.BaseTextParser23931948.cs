/*
 * Sets up Game.TextParser.BaseTextParser in Easy Save: it writes no properties, rebuilds a default
 * instance on load, and has a paired array serializer.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_BaseTextParser : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Publishes this object as Instance when constructed; the array serializer below relies on
		// that.
		public ES3UserType_Game_TextParser_BaseTextParser() : base(typeof(Game.TextParser.BaseTextParser)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.BaseTextParser)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.BaseTextParser)obj;
			// Walks every saved property name and, lacking any case, skips each value in turn.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.BaseTextParser();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_BaseTextParserArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_BaseTextParserArray() : base(typeof(Game.TextParser.BaseTextParser[]), ES3UserType_Game_TextParser_BaseTextParser.Instance)
		{
			// Stores the array serializer in its own static Instance, mirroring the element type.
			Instance = this;
		}
	}
}
