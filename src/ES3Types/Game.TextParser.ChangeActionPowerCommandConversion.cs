/*
 * Gives Easy Save an object serializer and an array serializer for
 * Game.TextParser.ChangeActionPowerCommandConversion. The object writes no members, so saving it
 * stores nothing of its state.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_ChangeActionPowerCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_ChangeActionPowerCommandConversion() : base(typeof(Game.TextParser.ChangeActionPowerCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// No WriteProperty calls follow, which matches the empty ES3Properties list above.
			var instance = (Game.TextParser.ChangeActionPowerCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ChangeActionPowerCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// Only a default branch exists, so each key's value is skipped and the reader
					// stays aligned for the next one.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ChangeActionPowerCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ChangeActionPowerCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's static Instance to the base array type; that value is
		/// null if the serializer was not yet built.
		/// </summary>
		public ES3UserType_Game_TextParser_ChangeActionPowerCommandConversionArray() : base(typeof(Game.TextParser.ChangeActionPowerCommandConversion[]), ES3UserType_Game_TextParser_ChangeActionPowerCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
