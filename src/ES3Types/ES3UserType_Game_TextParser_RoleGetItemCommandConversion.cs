/*
 * Registers Easy Save object and array serializers for RoleGetItemCommandConversion with an empty
 * property list. Nothing is written on save, and all properties met on load are skipped. A loaded
 * object is therefore equivalent to one freshly made with its parameterless constructor.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleGetItemCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleGetItemCommandConversion() : base(typeof(Game.TextParser.RoleGetItemCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleGetItemCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleGetItemCommandConversion)obj;
			// Iterates over the names actually present in the stream, so zero properties just
			// means no loop passes.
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

        // This overload is the creation entry point, and it delegates filling to the two-argument
        // ReadObject above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleGetItemCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleGetItemCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleGetItemCommandConversionArray() : base(typeof(Game.TextParser.RoleGetItemCommandConversion[]), ES3UserType_Game_TextParser_RoleGetItemCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
