/*
 * Serializes RoleHideCommandConversion for Easy Save with no stored properties, plus a matching
 * array serializer. Nothing goes out on write, and any property names met on read are skipped.
 * Load results are default-constructed instances.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleHideCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleHideCommandConversion() : base(typeof(Game.TextParser.RoleHideCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleHideCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleHideCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// Every stored name lands here and is consumed.
					default:
						reader.Skip();
						break;
				}
			}
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleHideCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleHideCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// This depends on the object type having been constructed first. Otherwise its Instance
		/// field is still null when it is passed here as the element serializer.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleHideCommandConversionArray() : base(typeof(Game.TextParser.RoleHideCommandConversion[]), ES3UserType_Game_TextParser_RoleHideCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
