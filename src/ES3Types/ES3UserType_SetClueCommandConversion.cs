/*
 * Defines how ES3 stores Game.TextParser.SetClueCommandConversion objects and arrays: an object is
 * written with no properties, and on load a new one is created and any stored properties are
 * skipped. The array serializer hands each element to the object serializer.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetClueCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetClueCommandConversion() : base(typeof(Game.TextParser.SetClueCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetClueCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetClueCommandConversion)obj;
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
		/// The new expression needs a parameterless constructor on the type, so removing it breaks
		/// this code.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.SetClueCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Captures the element serializer when constructed, so it needs that serializer built first.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetClueCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetClueCommandConversionArray() : base(typeof(Game.TextParser.SetClueCommandConversion[]), ES3UserType_Game_TextParser_SetClueCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
