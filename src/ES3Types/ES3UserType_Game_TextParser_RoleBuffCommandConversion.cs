/*
 * Serializes RoleBuffCommandConversion for Easy Save as an empty object: nothing is written, and
 * every property found on load is skipped. The array type wraps this object type as its element
 * serializer, so it inherits the same behavior per element.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleBuffCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleBuffCommandConversion() : base(typeof(Game.TextParser.RoleBuffCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleBuffCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleBuffCommandConversion)obj;
			// A save that does hold property entries is still accepted, because each one is
			// consumed by Skip.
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

        // Loading needs a public parameterless constructor, since the instance is created here
        // before any data is read.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleBuffCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleBuffCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleBuffCommandConversionArray() : base(typeof(Game.TextParser.RoleBuffCommandConversion[]), ES3UserType_Game_TextParser_RoleBuffCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
