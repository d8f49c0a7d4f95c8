/*
 * Serializes Game.TextParser.SanCheckCommandConversion for ES3 as an object with no properties,
 * and arrays of it through the element serializer. On load the one-argument ReadObject creates the
 * instance and passes it to the other overload, which discards whatever properties the stored
 * entry holds.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SanCheckCommandConversion : ES3ObjectType
	{
		/// <summary>
		/// Overwritten by each construction of this class; the array serializer below reads it, so
		/// it must be set before that serializer is built.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SanCheckCommandConversion() : base(typeof(Game.TextParser.SanCheckCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SanCheckCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SanCheckCommandConversion)obj;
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
			var instance = new Game.TextParser.SanCheckCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_SanCheckCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SanCheckCommandConversionArray() : base(typeof(Game.TextParser.SanCheckCommandConversion[]), ES3UserType_Game_TextParser_SanCheckCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
