/*
 * Maps Game.TextParser.AddItemChargeCommandConversion to Easy Save with an empty property set:
 * writing emits nothing, and reading discards whatever keys are present.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_AddItemChargeCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Setting Instance here is what lets the array serializer find this element serializer.
		public ES3UserType_Game_TextParser_AddItemChargeCommandConversion() : base(typeof(Game.TextParser.AddItemChargeCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.AddItemChargeCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.AddItemChargeCommandConversion)obj;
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
			var instance = new Game.TextParser.AddItemChargeCommandConversion();
			// Passes the new object to the in-place reader, which only skips values, so the return
			// is the object exactly as constructed.
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_AddItemChargeCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_AddItemChargeCommandConversionArray() : base(typeof(Game.TextParser.AddItemChargeCommandConversion[]), ES3UserType_Game_TextParser_AddItemChargeCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
