/*
 * Provides ES3 serializers for Game.TextParser.SetRoleDirCommandConversion and its arrays, storing
 * none of the object's members. A loaded object is one built by the parameterless constructor,
 * with all stored properties skipped.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_SetRoleDirCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetRoleDirCommandConversion() : base(typeof(Game.TextParser.SetRoleDirCommandConversion))
		{ Instance = this; priority = 1;}
		
		/// <summary>
		/// No WriteProperty call follows the cast, so nothing of the object is saved.
		/// </summary>
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.SetRoleDirCommandConversion)obj;
		}

		/// <summary>
		/// Leaves obj as it was, since each property is skipped; loading into an existing object
		/// changes nothing.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.SetRoleDirCommandConversion)obj;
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
			var instance = new Game.TextParser.SetRoleDirCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	/// <summary>
	/// Needs the element serializer built first, because its Instance is read here.
	/// </summary>
	public class ES3UserType_Game_TextParser_SetRoleDirCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_SetRoleDirCommandConversionArray() : base(typeof(Game.TextParser.SetRoleDirCommandConversion[]), ES3UserType_Game_TextParser_SetRoleDirCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
