/*
 * Adds ES3 support for Game.TextParser.SetAlphaRunCommandConversion and arrays of it, writing no
 * member values. Reading returns a fresh object from the parameterless constructor after skipping
 * every stored property.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetAlphaRunCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetAlphaRunCommandConversion() : base(typeof(Game.TextParser.SetAlphaRunCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetAlphaRunCommandConversion)obj;
		}

		/// <summary>
		/// Each stored property is passed over with Skip, so none changes obj and the reader ends
		/// past the last value.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetAlphaRunCommandConversion)obj;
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
			var instance = new Game.TextParser.SetAlphaRunCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Depends on the element serializer's Instance being set before this constructor runs;
	/// otherwise it receives null.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetAlphaRunCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetAlphaRunCommandConversionArray() : base(typeof(Game.TextParser.SetAlphaRunCommandConversion[]), ES3UserType_Game_TextParser_SetAlphaRunCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
