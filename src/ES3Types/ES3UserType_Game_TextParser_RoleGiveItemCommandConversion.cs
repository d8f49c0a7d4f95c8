/*
 * Lets Easy Save persist RoleGiveItemCommandConversion objects and arrays while carrying no field
 * values. Write output is empty, and every property read back is discarded with Skip. Loading
 * yields a new default-constructed instance, and arrays serialize each element through the
 * single-object type.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleGiveItemCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleGiveItemCommandConversion() : base(typeof(Game.TextParser.RoleGiveItemCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // Casting only checks the type here, because no member is written afterward.
            var instance = (Game.TextParser.RoleGiveItemCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleGiveItemCommandConversion)obj;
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

        // This constructs the object first, so the populating overload always receives a non-null
        // target.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleGiveItemCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleGiveItemCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleGiveItemCommandConversionArray() : base(typeof(Game.TextParser.RoleGiveItemCommandConversion[]), ES3UserType_Game_TextParser_RoleGiveItemCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
