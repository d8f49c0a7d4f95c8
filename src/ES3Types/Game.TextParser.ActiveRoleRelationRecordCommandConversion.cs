/*
 * Gives Easy Save a way to save and load
 * Game.TextParser.ActiveRoleRelationRecordCommandConversion. The ES3Properties list is empty and
 * WriteObject writes nothing, so a round trip yields a default-built object.
 */
using UnityEngine;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class in player builds.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_ActiveRoleRelationRecordCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_ActiveRoleRelationRecordCommandConversion() : base(typeof(Game.TextParser.ActiveRoleRelationRecordCommandConversion)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ActiveRoleRelationRecordCommandConversion)obj;
			
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ActiveRoleRelationRecordCommandConversion)obj;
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

		// Used when a new value is needed: it requires an accessible parameterless constructor on
		// the target type, then fills the object through the two-argument ReadObject.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ActiveRoleRelationRecordCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ActiveRoleRelationRecordCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ActiveRoleRelationRecordCommandConversionArray() : base(typeof(Game.TextParser.ActiveRoleRelationRecordCommandConversion[]), ES3UserType_Game_TextParser_ActiveRoleRelationRecordCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
