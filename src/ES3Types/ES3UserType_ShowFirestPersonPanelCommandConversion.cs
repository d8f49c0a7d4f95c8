/*
 * Registers ES3 serializers for Game.TextParser.ShowFirestPersonPanelCommandConversion and arrays
 * of it, with no member data stored. Loading constructs a new object and skips every stored
 * property, so the object keeps only what its parameterless constructor sets.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_ShowFirestPersonPanelCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowFirestPersonPanelCommandConversion() : base(typeof(Game.TextParser.ShowFirestPersonPanelCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ShowFirestPersonPanelCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ShowFirestPersonPanelCommandConversion)obj;
			// With no case labels, each name is skipped; the loop still has to run so the reader
			// consumes the stored values.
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
			var instance = new Game.TextParser.ShowFirestPersonPanelCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Construct this after the element serializer so the Instance it passes on is already set.
	/// </summary>
	public class ES3UserType_Game_TextParser_ShowFirestPersonPanelCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowFirestPersonPanelCommandConversionArray() : base(typeof(Game.TextParser.ShowFirestPersonPanelCommandConversion[]), ES3UserType_Game_TextParser_ShowFirestPersonPanelCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
