/*
 * Gives ES3 a way to save Game.TextParser.ShowHelpPanelCommandConversion and arrays of it without
 * writing any members. On load a fresh object is built and its stored properties are skipped,
 * leaving constructor defaults.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_ShowHelpPanelCommandConversion : ES3ObjectType
	{
		/// <summary>
		/// Holds the last constructed serializer for this type; the array serializer reads it in
		/// its constructor, so this one must be built first.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowHelpPanelCommandConversion() : base(typeof(Game.TextParser.ShowHelpPanelCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ShowHelpPanelCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ShowHelpPanelCommandConversion)obj;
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
		/// Allocates a new object rather than loading into an existing one.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ShowHelpPanelCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ShowHelpPanelCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowHelpPanelCommandConversionArray() : base(typeof(Game.TextParser.ShowHelpPanelCommandConversion[]), ES3UserType_Game_TextParser_ShowHelpPanelCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
