/*
 * Handles PlaySoundCommandConversion for Easy Save as an object with no saved members, plus an
 * array form that serializes each element through that same object type. Writes are empty, and
 * reads skip every stored name.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_PlaySoundCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_PlaySoundCommandConversion() : base(typeof(Game.TextParser.PlaySoundCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        // After the type check nothing is emitted, so the saved entry for this object holds no
        // properties of its own.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.PlaySoundCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.PlaySoundCommandConversion)obj;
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

        // The reading path depends on a public parameterless constructor, and the object comes
        // back exactly as that constructor leaves it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.PlaySoundCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_PlaySoundCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_PlaySoundCommandConversionArray() : base(typeof(Game.TextParser.PlaySoundCommandConversion[]), ES3UserType_Game_TextParser_PlaySoundCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
