/*
 * Serializes PlayFxCommandConversion for Easy Save with an empty property set. A saved object
 * carries no field data, and a loaded one is just a new instance in its default state. The array
 * type reuses the single-object type as its element serializer.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_PlayFxCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_PlayFxCommandConversion() : base(typeof(Game.TextParser.PlayFxCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.PlayFxCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.PlayFxCommandConversion)obj;
			// Every property name in the stream falls to the default branch and is skipped, so
			// extra fields in a saved object are consumed and ignored rather than applied.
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
            var instance = new Game.TextParser.PlayFxCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_PlayFxCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_PlayFxCommandConversionArray() : base(typeof(Game.TextParser.PlayFxCommandConversion[]), ES3UserType_Game_TextParser_PlayFxCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
