/*
 * Provides the Easy Save object and array serializers for
 * Game.TextParser.ActiveTagRunCommandConversion, which save no fields and restore a newly
 * constructed object.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_ActiveTagRunCommandConversion : ES3ObjectType
	{
		// Null until the constructor below runs; the array serializer reads it once, in its own
		// constructor.
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_ActiveTagRunCommandConversion() : base(typeof(Game.TextParser.ActiveTagRunCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ActiveTagRunCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ActiveTagRunCommandConversion)obj;
			// The switch has only a default branch, so each stored property, whatever its name, is
			// skipped.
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
			var instance = new Game.TextParser.ActiveTagRunCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ActiveTagRunCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ActiveTagRunCommandConversionArray() : base(typeof(Game.TextParser.ActiveTagRunCommandConversion[]), ES3UserType_Game_TextParser_ActiveTagRunCommandConversion.Instance)
		{
			// Exposes the array serializer in the same way the element serializer exposes itself.
			Instance = this;
		}
	}
}
