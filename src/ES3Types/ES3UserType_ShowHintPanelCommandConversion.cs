/*
 * Adds ES3 serializers for Game.TextParser.ShowHintPanelCommandConversion and arrays of it that
 * store no member values. Reading creates an instance with the parameterless constructor and skips
 * each stored property before returning it.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_ShowHintPanelCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowHintPanelCommandConversion() : base(typeof(Game.TextParser.ShowHintPanelCommandConversion))
		{ Instance = this; priority = 1;}
		
		/// <summary>
		/// Nothing but the cast runs, so a saved entry carries none of the object's fields.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ShowHintPanelCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ShowHintPanelCommandConversion)obj;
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
			var instance = new Game.TextParser.ShowHintPanelCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Reads the ShowHintPanelCommandConversion serializer's Instance while constructing; it is
	/// null unless that serializer was built first.
	/// </summary>
	public class ES3UserType_Game_TextParser_ShowHintPanelCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowHintPanelCommandConversionArray() : base(typeof(Game.TextParser.ShowHintPanelCommandConversion[]), ES3UserType_Game_TextParser_ShowHintPanelCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
