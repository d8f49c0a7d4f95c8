/*
 * Lets Easy Save save and restore Game.TextParser.AddTeamCommandConversion and arrays of it,
 * storing no fields and rebuilding each object with its parameterless constructor.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_AddTeamCommandConversion : ES3ObjectType
	{
		// Shared static handle set by the constructor; the array serializer needs it to be
		// non-null at the moment the array serializer is constructed.
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_AddTeamCommandConversion() : base(typeof(Game.TextParser.AddTeamCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.AddTeamCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.AddTeamCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// Any key in the data reaches this branch, and its value is skipped.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.AddTeamCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_AddTeamCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_AddTeamCommandConversionArray() : base(typeof(Game.TextParser.AddTeamCommandConversion[]), ES3UserType_Game_TextParser_AddTeamCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
