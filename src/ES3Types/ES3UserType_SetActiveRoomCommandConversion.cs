/*
 * Serializes Game.TextParser.SetActiveRoomCommandConversion for ES3 with an empty property set,
 * and arrays of it through that same element serializer. Loading builds a new instance and skips
 * all stored properties, leaving constructor defaults in place.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetActiveRoomCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetActiveRoomCommandConversion() : base(typeof(Game.TextParser.SetActiveRoomCommandConversion))
		{ Instance = this; priority = 1;}
		
		/// <summary>
		/// Only the cast runs here, so saving records no field of the object.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetActiveRoomCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetActiveRoomCommandConversion)obj;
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

		/// <summary>
		/// Loading through this overload never reuses an existing object.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.SetActiveRoomCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Reads the element serializer's Instance when built, so the element serializer has to be
	/// built first.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetActiveRoomCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetActiveRoomCommandConversionArray() : base(typeof(Game.TextParser.SetActiveRoomCommandConversion[]), ES3UserType_Game_TextParser_SetActiveRoomCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
