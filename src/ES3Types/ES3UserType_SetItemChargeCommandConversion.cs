/*
 * Registers ES3 serializers for Game.TextParser.SetItemChargeCommandConversion and arrays of it
 * that keep no member data. Saving writes no properties, and loading yields a newly constructed
 * object after skipping whatever properties the data holds.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetItemChargeCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetItemChargeCommandConversion() : base(typeof(Game.TextParser.SetItemChargeCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetItemChargeCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetItemChargeCommandConversion)obj;
			// Unknown names cannot fail the load because every name reaches the default branch and
			// its value is skipped.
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
			var instance = new Game.TextParser.SetItemChargeCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Reads the SetItemChargeCommandConversion serializer's Instance at construction, so that
	/// serializer must exist first.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetItemChargeCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetItemChargeCommandConversionArray() : base(typeof(Game.TextParser.SetItemChargeCommandConversion[]), ES3UserType_Game_TextParser_SetItemChargeCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
