/*
 * Saves Game.TextParser.BaseLine through Easy Save as a field-less object and restores it as a
 * fresh default instance; arrays of it use the companion array serializer.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_BaseLine : ES3ObjectType
	{
		// Holds the constructed serializer for the array type to use; it stays null until then.
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_BaseLine() : base(typeof(Game.TextParser.BaseLine)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.BaseLine)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.BaseLine)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						// Every stored key is skipped, so save data cannot set any BaseLine field
						// through this type.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.BaseLine();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_BaseLineArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_BaseLineArray() : base(typeof(Game.TextParser.BaseLine[]), ES3UserType_Game_TextParser_BaseLine.Instance)
		{
			Instance = this;
		}
	}
}
