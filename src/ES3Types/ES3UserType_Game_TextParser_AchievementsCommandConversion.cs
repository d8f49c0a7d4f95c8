/*
 * Registers Game.TextParser.AchievementsCommandConversion with ES3 as an object with no saved
 * properties. Writing emits no fields, and loading creates a new instance with the parameterless
 * constructor. The empty property list in the attribute matches this.
 */
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_AchievementsCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_AchievementsCommandConversion() : base(typeof(Game.TextParser.AchievementsCommandConversion))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast is the only work here. It throws InvalidCastException if obj is not this
			// type, and nothing is written afterwards.
			var instance = (Game.TextParser.AchievementsCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.AchievementsCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// With no cases, every property found in the data is skipped, and the new
					// instance is returned as constructed.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.AchievementsCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_AchievementsCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_AchievementsCommandConversionArray() : base(typeof(Game.TextParser.AchievementsCommandConversion[]), ES3UserType_Game_TextParser_AchievementsCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
