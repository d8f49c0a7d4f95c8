/*
 * Sets up Game.TextParser.AutoSaveCommandConversion in Easy Save as an object type that writes no
 * properties. A companion type covers arrays of it through the shared static Instance.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_AutoSaveCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Stores this serializer in Instance so the array serializer can take it as its element
		// type.
		public ES3UserType_Game_TextParser_AutoSaveCommandConversion() : base(typeof(Game.TextParser.AutoSaveCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.AutoSaveCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.AutoSaveCommandConversion)obj;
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

		// Constructs the object and reuses the in-place reader, which advances past each saved
		// property without assigning it.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.AutoSaveCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_AutoSaveCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_AutoSaveCommandConversionArray() : base(typeof(Game.TextParser.AutoSaveCommandConversion[]), ES3UserType_Game_TextParser_AutoSaveCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
