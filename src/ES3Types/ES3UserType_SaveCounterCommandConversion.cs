/*
 * Provides ES3 save and load support for Game.TextParser.SaveCounterCommandConversion and its
 * arrays while storing none of its state. Loading constructs a new object and ignores every stored
 * property, so the result matches a newly constructed instance.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SaveCounterCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SaveCounterCommandConversion() : base(typeof(Game.TextParser.SaveCounterCommandConversion))
		{ Instance = this; priority = 1;}
		
		/// <summary>
		/// The cast throws InvalidCastException for an object of another type; no member property
		/// is written after it.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SaveCounterCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SaveCounterCommandConversion)obj;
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

		/// <summary>
		/// Creates the object before reading so the two-argument overload can fill it in place;
		/// here that fill only skips stored values.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.SaveCounterCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_SaveCounterCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SaveCounterCommandConversionArray() : base(typeof(Game.TextParser.SaveCounterCommandConversion[]), ES3UserType_Game_TextParser_SaveCounterCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
