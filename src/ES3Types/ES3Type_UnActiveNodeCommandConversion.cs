/*
 * Easy Save 3 converter for UnActiveNodeCommandConversion, which has no members marked for saving.
 * Writing emits nothing, and reading walks past every stored property with Skip. Loading therefore
 * yields a freshly constructed object whose state comes only from its constructor and field
 * initialisers.
 */
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_UnActiveNodeCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_UnActiveNodeCommandConversion() : base(typeof(Game.TextParser.UnActiveNodeCommandConversion))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.UnActiveNodeCommandConversion)obj;
			// No Fields or Properties are marked for serialization.
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.UnActiveNodeCommandConversion)obj;

			// Every name is skipped, so saved data with extra properties still loads without
			// touching the instance.
			foreach(string propertyName in reader.Properties)
			{
				// No Fields or Properties are marked for serialization.
				reader.Skip();
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.UnActiveNodeCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_UnActiveNodeCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built after the element converter, whose Instance it passes to the base.
		/// </summary>
		public ES3UserType_Game_TextParser_UnActiveNodeCommandConversionArray() : base(typeof(Game.TextParser.UnActiveNodeCommandConversion[]), ES3UserType_Game_TextParser_UnActiveNodeCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
