/*
 * Gives Easy Save an object serializer and an array serializer for PlayRoleAnimCommandConversion
 * that write no members and read none back. A load only constructs the object.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_PlayRoleAnimCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_PlayRoleAnimCommandConversion() : base(typeof(Game.TextParser.PlayRoleAnimCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.PlayRoleAnimCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.PlayRoleAnimCommandConversion)obj;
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

        // Creates the object, then fills it through the two-argument ReadObject. That overload
        // assigns nothing, so the result equals a newly constructed instance.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.PlayRoleAnimCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_PlayRoleAnimCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element type's static Instance is read at construction time, so if that type has not
		/// been built yet this array type gets null.
		/// </summary>
		public ES3UserType_Game_TextParser_PlayRoleAnimCommandConversionArray() : base(typeof(Game.TextParser.PlayRoleAnimCommandConversion[]), ES3UserType_Game_TextParser_PlayRoleAnimCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
