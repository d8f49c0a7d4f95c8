/*
 * Makes Game.TextParser.SetRoleLifeStateCommandConversion and arrays of it saveable by ES3 while
 * writing no member data. On load a new object is constructed and every stored property is
 * skipped, so only constructor defaults survive a round trip.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetRoleLifeStateCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetRoleLifeStateCommandConversion() : base(typeof(Game.TextParser.SetRoleLifeStateCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetRoleLifeStateCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetRoleLifeStateCommandConversion)obj;
			// Skip has to be called for each unmatched name so the reader advances past that value
			// before reading the next name.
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
			var instance = new Game.TextParser.SetRoleLifeStateCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Uses the element serializer's Instance as it stands when this constructor runs, which is
	/// null if that serializer is not yet built.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetRoleLifeStateCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetRoleLifeStateCommandConversionArray() : base(typeof(Game.TextParser.SetRoleLifeStateCommandConversion[]), ES3UserType_Game_TextParser_SetRoleLifeStateCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
