/*
 * Easy Save 3 converter for UnionCheckConversion that saves only SplitSymbol. On load the
 * parameterless constructor runs first, so SplitSymbol starts at its initialiser value and is
 * overwritten only when the saved data contains that name. The static s_UnionName list is not part
 * of the saved state.
 */
using GamePlayEvent;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("SplitSymbol")]
	public class ES3UserType_Game_TextParser_UnionCheckConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_UnionCheckConversion() : base(typeof(Game.TextParser.UnionCheckConversion))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.UnionCheckConversion)obj;
			// Written even when it still equals the default.
			writer.WriteProperty("SplitSymbol", instance.SplitSymbol, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.UnionCheckConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SplitSymbol":
						instance.SplitSymbol = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.UnionCheckConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_UnionCheckConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element converter's Instance at construction.
		/// </summary>
		public ES3UserType_Game_TextParser_UnionCheckConversionArray() : base(typeof(Game.TextParser.UnionCheckConversion[]), ES3UserType_Game_TextParser_UnionCheckConversion.Instance)
		{
			Instance = this;
		}
	}
}
