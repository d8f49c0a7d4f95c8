/*
 * Lets ES3 save and load Game.TextParser.RoleSetTargetCommandConversion values and arrays of them
 * without storing any member data. Writing emits no properties, and reading builds the object with
 * its parameterless constructor and skips every stored property. A loaded object therefore holds
 * only its constructor defaults.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_RoleSetTargetCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_RoleSetTargetCommandConversion() : base(typeof(Game.TextParser.RoleSetTargetCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.RoleSetTargetCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.RoleSetTargetCommandConversion)obj;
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
			var instance = new Game.TextParser.RoleSetTargetCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Passes the element serializer's static Instance at construction time, so that serializer
	/// must already have been constructed; until then the field is null.
	/// </summary>
	public class ES3UserType_Game_TextParser_RoleSetTargetCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_RoleSetTargetCommandConversionArray() : base(typeof(Game.TextParser.RoleSetTargetCommandConversion[]), ES3UserType_Game_TextParser_RoleSetTargetCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
