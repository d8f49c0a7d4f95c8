/*
 * Lets ES3 write and read Game.TextParser.SetVolumeEffectCommandConversion and arrays of it,
 * keeping no member values. Writing emits no properties; reading creates the object with its
 * parameterless constructor and skips each stored property.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetVolumeEffectCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetVolumeEffectCommandConversion() : base(typeof(Game.TextParser.SetVolumeEffectCommandConversion))
		{ Instance = this; priority = 1;}
		
		/// <summary>
		/// obj must be a SetVolumeEffectCommandConversion or the cast throws InvalidCastException;
		/// nothing else is written.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetVolumeEffectCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetVolumeEffectCommandConversion)obj;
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
			var instance = new Game.TextParser.SetVolumeEffectCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Element reads and writes go to the element serializer captured here, which must be
	/// constructed first.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetVolumeEffectCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetVolumeEffectCommandConversionArray() : base(typeof(Game.TextParser.SetVolumeEffectCommandConversion[]), ES3UserType_Game_TextParser_SetVolumeEffectCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
