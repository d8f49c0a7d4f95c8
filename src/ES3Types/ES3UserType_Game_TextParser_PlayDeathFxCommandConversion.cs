/*
 * Lets Easy Save store and load PlayDeathFxCommandConversion objects and arrays of them, but no
 * field data goes through. The write side emits nothing, and the read side discards every stored
 * property. Loading builds a fresh instance with its parameterless constructor, so the result
 * keeps only constructor defaults.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_PlayDeathFxCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_PlayDeathFxCommandConversion() : base(typeof(Game.TextParser.PlayDeathFxCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        // The cast throws InvalidCastException for any other type, and nothing is written after
        // it.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.PlayDeathFxCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.PlayDeathFxCommandConversion)obj;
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
            var instance = new Game.TextParser.PlayDeathFxCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_PlayDeathFxCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element type's Instance must be set before this runs, or null is passed as the
		/// element serializer.
		/// </summary>
		public ES3UserType_Game_TextParser_PlayDeathFxCommandConversionArray() : base(typeof(Game.TextParser.PlayDeathFxCommandConversion[]), ES3UserType_Game_TextParser_PlayDeathFxCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
