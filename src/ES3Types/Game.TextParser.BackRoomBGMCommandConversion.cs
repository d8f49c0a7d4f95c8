/*
 * Provides Easy Save serialization for Game.TextParser.BackRoomBGMCommandConversion with no saved
 * members: writing adds nothing, reading skips every key, and a new object comes from the
 * parameterless constructor.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_BackRoomBGMCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_BackRoomBGMCommandConversion() : base(typeof(Game.TextParser.BackRoomBGMCommandConversion)){Instance = this; priority = 1;}

		// The cast throws InvalidCastException if obj is of another type, even though nothing is
		// then written.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.BackRoomBGMCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.BackRoomBGMCommandConversion)obj;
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
			var instance = new Game.TextParser.BackRoomBGMCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_BackRoomBGMCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads the element serializer's Instance now, so that serializer's constructor must
		/// already have run.
		/// </summary>
		public ES3UserType_Game_TextParser_BackRoomBGMCommandConversionArray() : base(typeof(Game.TextParser.BackRoomBGMCommandConversion[]), ES3UserType_Game_TextParser_BackRoomBGMCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
