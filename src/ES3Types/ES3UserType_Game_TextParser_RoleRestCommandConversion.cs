/*
 * Serializes RoleRestCommandConversion for Easy Save as an object with no persisted members, plus
 * an array serializer built on it. Writes are empty, reads skip every stored name, and loading
 * returns a default-constructed instance.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleRestCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleRestCommandConversion() : base(typeof(Game.TextParser.RoleRestCommandConversion))
		{
			// Publishes this serializer through the static field that the array type reads at its
			// own construction.
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleRestCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleRestCommandConversion)obj;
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

        // This relies on a public parameterless constructor, because the instance is created
        // before any reading.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleRestCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleRestCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleRestCommandConversionArray() : base(typeof(Game.TextParser.RoleRestCommandConversion[]), ES3UserType_Game_TextParser_RoleRestCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
