/*
 * Provides Easy Save serializers for RoleMoveRoomCommandConversion and arrays of it, with an empty
 * property list. Writing stores no members. Reading builds a new instance via its parameterless
 * constructor and skips each stored name.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleMoveRoomCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleMoveRoomCommandConversion() : base(typeof(Game.TextParser.RoleMoveRoomCommandConversion))
		{
			Instance = this;
			// Sets the base type's priority field on every construction.
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleMoveRoomCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleMoveRoomCommandConversion)obj;
			// The loop only advances the reader, calling Skip for each name, so the target is left
			// untouched.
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
            var instance = new Game.TextParser.RoleMoveRoomCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleMoveRoomCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// A null element serializer results if the object type's constructor has not yet run.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleMoveRoomCommandConversionArray() : base(typeof(Game.TextParser.RoleMoveRoomCommandConversion[]), ES3UserType_Game_TextParser_RoleMoveRoomCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
