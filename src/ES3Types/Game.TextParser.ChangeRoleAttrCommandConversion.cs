/*
 * Handles Easy Save for Game.TextParser.ChangeRoleAttrCommandConversion and arrays of it, saving
 * no fields and rebuilding a default object on load.
 */
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_ChangeRoleAttrCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// Stores itself in Instance on construction, which is the value the array serializer picks
		// up as its element type.
		public ES3UserType_Game_TextParser_ChangeRoleAttrCommandConversion() : base(typeof(Game.TextParser.ChangeRoleAttrCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ChangeRoleAttrCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ChangeRoleAttrCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// Every key falls here: its value is read past and dropped, so extra fields in
					// save data have no effect.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ChangeRoleAttrCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ChangeRoleAttrCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer having been constructed first.
		/// </summary>
		public ES3UserType_Game_TextParser_ChangeRoleAttrCommandConversionArray() : base(typeof(Game.TextParser.ChangeRoleAttrCommandConversion[]), ES3UserType_Game_TextParser_ChangeRoleAttrCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
