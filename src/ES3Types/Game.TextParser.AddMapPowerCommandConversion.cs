/*
 * Handles Easy Save for Game.TextParser.AddMapPowerCommandConversion objects and arrays; no
 * members are stored, so nothing of an instance's state survives a save and load.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_AddMapPowerCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_AddMapPowerCommandConversion() : base(typeof(Game.TextParser.AddMapPowerCommandConversion)){Instance = this; priority = 1;}

		// Writes no properties. Saving a field needs a WriteProperty call here and a matching case
		// in ReadObject under the same key.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.AddMapPowerCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.AddMapPowerCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// This branch takes every key, since no case names one.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.AddMapPowerCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_AddMapPowerCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_AddMapPowerCommandConversionArray() : base(typeof(Game.TextParser.AddMapPowerCommandConversion[]), ES3UserType_Game_TextParser_AddMapPowerCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
