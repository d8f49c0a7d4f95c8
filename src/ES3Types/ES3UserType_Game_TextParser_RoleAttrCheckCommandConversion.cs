/*
 * Lets Easy Save handle RoleAttrCheckCommandConversion and arrays of it while persisting no
 * fields. WriteObject only checks the type, ReadObject skips all stored properties, and the
 * creating overload returns a default-constructed instance. The array serializer is built from the
 * object serializer's Instance.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleAttrCheckCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleAttrCheckCommandConversion() : base(typeof(Game.TextParser.RoleAttrCheckCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        // This writes no properties, so a round trip cannot carry any member values of the
        // instance.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleAttrCheckCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleAttrCheckCommandConversion)obj;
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
            var instance = new Game.TextParser.RoleAttrCheckCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleAttrCheckCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// If the object type has not been constructed yet, its Instance is still null when it is
		/// passed here.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleAttrCheckCommandConversionArray() : base(typeof(Game.TextParser.RoleAttrCheckCommandConversion[]), ES3UserType_Game_TextParser_RoleAttrCheckCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
