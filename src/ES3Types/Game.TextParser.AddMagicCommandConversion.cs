/*
 * Saves Game.TextParser.AddMagicCommandConversion through Easy Save as a field-less object and
 * loads it back as a new default instance. The array serializer is built from the element
 * serializer.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_AddMagicCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_AddMagicCommandConversion() : base(typeof(Game.TextParser.AddMagicCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.AddMagicCommandConversion)obj;
			
		}

		// Fills an existing object; with no cases, the loop reads past every property and changes
		// nothing on it.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.AddMagicCommandConversion)obj;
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
			var instance = new Game.TextParser.AddMagicCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_AddMagicCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// If the element serializer has not been constructed yet, the base array type receives
		/// null as its element type.
		/// </summary>
		public ES3UserType_Game_TextParser_AddMagicCommandConversionArray() : base(typeof(Game.TextParser.AddMagicCommandConversion[]), ES3UserType_Game_TextParser_AddMagicCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
