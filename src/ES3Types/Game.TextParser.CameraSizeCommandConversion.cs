/*
 * Serializes Game.TextParser.CameraSizeCommandConversion for Easy Save with no stored properties;
 * loading yields a newly constructed object, and any saved keys are discarded.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_CameraSizeCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// The array serializer reads the Instance set here, so this constructor must run before
		// that one.
		public ES3UserType_Game_TextParser_CameraSizeCommandConversion() : base(typeof(Game.TextParser.CameraSizeCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.CameraSizeCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.CameraSizeCommandConversion)obj;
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
			// Creates the target object, then lets the two-argument ReadObject consume the
			// properties, which leaves it unchanged.
			var instance = new Game.TextParser.CameraSizeCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_CameraSizeCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_CameraSizeCommandConversionArray() : base(typeof(Game.TextParser.CameraSizeCommandConversion[]), ES3UserType_Game_TextParser_CameraSizeCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
