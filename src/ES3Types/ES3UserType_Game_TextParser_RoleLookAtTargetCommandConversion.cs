/*
 * Gives Easy Save object and array serializers for RoleLookAtTargetCommandConversion that move no
 * data. Saving records an empty object. Loading constructs a new instance and reads past every
 * stored property, so nothing set on the original after construction survives a save and reload.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleLookAtTargetCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleLookAtTargetCommandConversion() : base(typeof(Game.TextParser.RoleLookAtTargetCommandConversion))
		{
			// This object becomes the shared serializer, and the array type below reads it from
			// this static field.
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleLookAtTargetCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // The cast makes a wrong-typed target throw before the loop starts.
            var instance = (Game.TextParser.RoleLookAtTargetCommandConversion)obj;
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
            // Creation happens before reading, so the two-argument overload always works on a
            // fresh object.
            var instance = new Game.TextParser.RoleLookAtTargetCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleLookAtTargetCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleLookAtTargetCommandConversionArray() : base(typeof(Game.TextParser.RoleLookAtTargetCommandConversion[]), ES3UserType_Game_TextParser_RoleLookAtTargetCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
