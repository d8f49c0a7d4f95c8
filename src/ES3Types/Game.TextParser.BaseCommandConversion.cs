/*
 * Serializes Game.TextParser.BaseCommandConversion for Easy Save as an object with no saved
 * properties. It comes with an array serializer built on the element serializer's static Instance.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_BaseCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_BaseCommandConversion() : base(typeof(Game.TextParser.BaseCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.BaseCommandConversion)obj;
			
		}

		// Applies nothing to obj: the loop only consumes values, so the object keeps whatever
		// state it had before the read.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.BaseCommandConversion)obj;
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
			// A load therefore returns a new object each time, never a shared one.
			var instance = new Game.TextParser.BaseCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_BaseCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_BaseCommandConversionArray() : base(typeof(Game.TextParser.BaseCommandConversion[]), ES3UserType_Game_TextParser_BaseCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
