/*
 * Lets Easy Save write and read RoleRemoveItemCommandConversion objects and arrays without any
 * member data. Write produces an empty object. Read discards each stored property. The creating
 * overload returns a freshly constructed instance, so saved state beyond construction is not
 * restored.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleRemoveItemCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleRemoveItemCommandConversion() : base(typeof(Game.TextParser.RoleRemoveItemCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // Any object of another type throws here, and a matching one produces no output.
            var instance = (Game.TextParser.RoleRemoveItemCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleRemoveItemCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						// Consumes the unrecognized value so the next name in the loop lines up
						// with its data.
						reader.Skip();
						break;
				}
			}
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleRemoveItemCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleRemoveItemCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// This needs the object serializer's Instance already set, since it is read as the element
		/// serializer here.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleRemoveItemCommandConversionArray() : base(typeof(Game.TextParser.RoleRemoveItemCommandConversion[]), ES3UserType_Game_TextParser_RoleRemoveItemCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
