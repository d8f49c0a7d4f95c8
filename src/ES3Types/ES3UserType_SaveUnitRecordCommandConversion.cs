/*
 * Saves and loads Game.TextParser.SaveUnitRecordCommandConversion through ES3 without recording
 * any of its members, and handles arrays by reusing the element serializer. A load therefore
 * produces an object built by the parameterless constructor, whatever the stored data contains.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SaveUnitRecordCommandConversion : ES3ObjectType
	{
		/// <summary>
		/// Holds the most recently constructed serializer for this type, which the array serializer
		/// captures in its own constructor.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SaveUnitRecordCommandConversion() : base(typeof(Game.TextParser.SaveUnitRecordCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SaveUnitRecordCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SaveUnitRecordCommandConversion)obj;
			// No case names a property, so each name read is skipped.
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
			var instance = new Game.TextParser.SaveUnitRecordCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_SaveUnitRecordCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SaveUnitRecordCommandConversionArray() : base(typeof(Game.TextParser.SaveUnitRecordCommandConversion[]), ES3UserType_Game_TextParser_SaveUnitRecordCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
