/*
 * Gives Easy Save a way to write and read RoleEnterRoomCommandConversion objects and arrays, with
 * no member data in either direction. The two ReadObject overloads split creation from population.
 * The populating one is given only the reader and the target, and assigns nothing.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleEnterRoomCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleEnterRoomCommandConversion() : base(typeof(Game.TextParser.RoleEnterRoomCommandConversion))
		{
			// Stores the constructed serializer in the static field so other serializers, like the
			// array type below, can reference it.
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleEnterRoomCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleEnterRoomCommandConversion)obj;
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
            var instance = new Game.TextParser.RoleEnterRoomCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleEnterRoomCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer is captured from the static Instance when this constructor runs.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleEnterRoomCommandConversionArray() : base(typeof(Game.TextParser.RoleEnterRoomCommandConversion[]), ES3UserType_Game_TextParser_RoleEnterRoomCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
