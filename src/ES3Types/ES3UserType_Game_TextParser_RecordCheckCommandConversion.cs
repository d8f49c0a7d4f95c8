/*
 * Provides Easy Save object and array serializers for RecordCheckCommandConversion with no stored
 * members. Saving writes an empty property set. Loading creates a new instance and skips whatever
 * properties the stream contains, so state set after construction is not kept across a save and
 * load.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RecordCheckCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RecordCheckCommandConversion() : base(typeof(Game.TextParser.RecordCheckCommandConversion))
		{
			// Publishes this object as the shared serializer that the array type reads, and any
			// later construction overwrites it.
			Instance = this;
			priority = 1;
		}
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RecordCheckCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RecordCheckCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					// With no cases, every name reaches this branch.
					default:
						reader.Skip();
						break;
				}
			}
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new Game.TextParser.RecordCheckCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RecordCheckCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RecordCheckCommandConversionArray() : base(typeof(Game.TextParser.RecordCheckCommandConversion[]), ES3UserType_Game_TextParser_RecordCheckCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
