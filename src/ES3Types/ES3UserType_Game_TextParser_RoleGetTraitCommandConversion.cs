/*
 * Provides Easy Save serializers for RoleGetTraitCommandConversion and its array form, with no
 * persisted members. WriteObject confirms the type and writes nothing. ReadObject skips all stored
 * entries, and the creating overload constructs a default instance.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleGetTraitCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleGetTraitCommandConversion() : base(typeof(Game.TextParser.RoleGetTraitCommandConversion))
		{
			// Reassigning the static on each construction means the last created serializer is the
			// one others see.
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleGetTraitCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleGetTraitCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					default:
						// Skipping rather than failing lets data written with extra properties
						// still load.
						reader.Skip();
						break;
				}
			}
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RoleGetTraitCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleGetTraitCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// This is built from the object serializer's static Instance, so that serializer must be
		/// constructed earlier.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleGetTraitCommandConversionArray() : base(typeof(Game.TextParser.RoleGetTraitCommandConversion[]), ES3UserType_Game_TextParser_RoleGetTraitCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
