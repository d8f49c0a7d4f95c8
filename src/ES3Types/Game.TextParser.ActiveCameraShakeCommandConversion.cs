/*
 * Lets Easy Save write and rebuild Game.TextParser.ActiveCameraShakeCommandConversion objects
 * while storing none of their state. The object serializer and the array serializer below are tied
 * together through the static Instance field.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_ActiveCameraShakeCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// The constructor publishes this object as Instance, which the array serializer's
		// constructor reads when it is built.
		public ES3UserType_Game_TextParser_ActiveCameraShakeCommandConversion() : base(typeof(Game.TextParser.ActiveCameraShakeCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ActiveCameraShakeCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ActiveCameraShakeCommandConversion)obj;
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

		// Builds the object with new, then hands it to the overload above; since that overload
		// applies nothing, the result keeps its constructor defaults.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ActiveCameraShakeCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ActiveCameraShakeCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ActiveCameraShakeCommandConversionArray() : base(typeof(Game.TextParser.ActiveCameraShakeCommandConversion[]), ES3UserType_Game_TextParser_ActiveCameraShakeCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
