/*
 * Lets Easy Save save and load Game.TextParser.BaseCheckCommandConversion objects and arrays
 * without storing any of their fields.
 */
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this class from being stripped by Unity, and the empty ES3Properties list
	/// states that no members are serialized.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_BaseCheckCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_BaseCheckCommandConversion() : base(typeof(Game.TextParser.BaseCheckCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.BaseCheckCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.BaseCheckCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						// Skips the value for each key, so the read position moves on to the next
						// property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Needs a parameterless constructor on the target type.
			var instance = new Game.TextParser.BaseCheckCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_BaseCheckCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_BaseCheckCommandConversionArray() : base(typeof(Game.TextParser.BaseCheckCommandConversion[]), ES3UserType_Game_TextParser_BaseCheckCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
