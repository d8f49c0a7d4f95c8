/*
 * Handles RoleMoveCommandConversion in Easy Save as an object with no saved fields, along with an
 * array version that uses it per element. WriteObject emits nothing, and ReadObject skips
 * everything it finds.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleMoveCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleMoveCommandConversion() : base(typeof(Game.TextParser.RoleMoveCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        // No WriteProperty calls follow the cast, so the saved object is empty.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleMoveCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleMoveCommandConversion)obj;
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

        // The returned instance holds only constructor defaults, because population assigns no
        // members.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleMoveCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleMoveCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer is taken from the static Instance at this moment, so order of
		/// construction matters.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleMoveCommandConversionArray() : base(typeof(Game.TextParser.RoleMoveCommandConversion[]), ES3UserType_Game_TextParser_RoleMoveCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
