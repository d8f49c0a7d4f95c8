/*
 * Handles ES3 serialization of Game.TextParser.SetTargetLayerCommandConversion and arrays of it
 * with no properties stored. Loading creates a new object through the parameterless constructor
 * and skips all stored properties.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetTargetLayerCommandConversion : ES3ObjectType
	{
		/// <summary>
		/// Replaced on each construction; the array serializer captures the value it finds when it
		/// is built.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetTargetLayerCommandConversion() : base(typeof(Game.TextParser.SetTargetLayerCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetTargetLayerCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetTargetLayerCommandConversion)obj;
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
		/// Returns a new object on each call, filled by the overload above, which only skips
		/// values.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.SetTargetLayerCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Build this after the element serializer so the Instance passed here is not null.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetTargetLayerCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetTargetLayerCommandConversionArray() : base(typeof(Game.TextParser.SetTargetLayerCommandConversion[]), ES3UserType_Game_TextParser_SetTargetLayerCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
