/*
 * Serializes Game.TextParser.ActiveNodeCommandConversion for Easy Save as an object with no
 * properties, and adds a matching serializer for arrays of it.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_ActiveNodeCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_ActiveNodeCommandConversion() : base(typeof(Game.TextParser.ActiveNodeCommandConversion)){Instance = this; priority = 1;}

		// The cast throws if obj is of another type, but no field is written, so the saved entry
		// carries no data of its own.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ActiveNodeCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ActiveNodeCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						// Skip consumes the value of each stored key, keeping the reader in step
						// even when the data holds keys this type does not list.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ActiveNodeCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ActiveNodeCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ActiveNodeCommandConversionArray() : base(typeof(Game.TextParser.ActiveNodeCommandConversion[]), ES3UserType_Game_TextParser_ActiveNodeCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
