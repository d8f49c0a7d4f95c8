/*
 * Serializes Game.TextParser.AttackCommandConversion for Easy Save with an empty property list, so
 * saved entries hold no member values and loading returns a default object.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_AttackCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_AttackCommandConversion() : base(typeof(Game.TextParser.AttackCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.AttackCommandConversion)obj;
			
		}

		// Reading into an existing object leaves it untouched, because every key goes to Skip.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.AttackCommandConversion)obj;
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
			var instance = new Game.TextParser.AttackCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_AttackCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Pairs the array type with the element serializer's Instance, so it must run after that
		/// serializer's constructor.
		/// </summary>
		public ES3UserType_Game_TextParser_AttackCommandConversionArray() : base(typeof(Game.TextParser.AttackCommandConversion[]), ES3UserType_Game_TextParser_AttackCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
