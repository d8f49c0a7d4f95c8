/*
 * Saves Game.TextParser.SetMapMaxPowerCommandConversion with ES3 as an empty object, and arrays of
 * it element by element through the object serializer. Loading creates a fresh instance, skips
 * every stored property and returns it in its constructor state.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetMapMaxPowerCommandConversion : ES3ObjectType
	{
		/// <summary>
		/// Set by each constructor call and read by the array serializer's constructor.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetMapMaxPowerCommandConversion() : base(typeof(Game.TextParser.SetMapMaxPowerCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetMapMaxPowerCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetMapMaxPowerCommandConversion)obj;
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
		/// The new instance goes through the two-argument ReadObject, which here changes nothing on
		/// it.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.SetMapMaxPowerCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_SetMapMaxPowerCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetMapMaxPowerCommandConversionArray() : base(typeof(Game.TextParser.SetMapMaxPowerCommandConversion[]), ES3UserType_Game_TextParser_SetMapMaxPowerCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
