/*
 * Gives ES3 a serializer for Game.TextParser.SaveRecordCommandConversion and another for arrays of
 * it. Neither writes member data: an object is saved with no properties and is loaded as a fresh
 * instance whose stored properties are all skipped.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SaveRecordCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SaveRecordCommandConversion() : base(typeof(Game.TextParser.SaveRecordCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SaveRecordCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SaveRecordCommandConversion)obj;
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
		/// Returns a new object rather than filling an existing one.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.SaveRecordCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Its element serializer is whatever the static Instance field holds when this constructor
	/// runs, so construction order between the two classes matters.
	/// </summary>
	public class ES3UserType_Game_TextParser_SaveRecordCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SaveRecordCommandConversionArray() : base(typeof(Game.TextParser.SaveRecordCommandConversion[]), ES3UserType_Game_TextParser_SaveRecordCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
