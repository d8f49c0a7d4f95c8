/*
 * Handles Easy Save storage for RoleExpressionCommandConversion and arrays of it, keeping no
 * fields. Writing emits an empty object. Reading creates a new instance and then walks the stored
 * property names, skipping each one. The result holds only what the parameterless constructor
 * sets.
 */
using Game.TextParser;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{})]
	public class ES3UserType_Game_TextParser_RoleExpressionCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_RoleExpressionCommandConversion() : base(typeof(Game.TextParser.RoleExpressionCommandConversion))
		{
			Instance = this;
			priority = 1;
		}
        // A non-matching object makes the cast throw, and a matching one produces empty output.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (Game.TextParser.RoleExpressionCommandConversion)obj;
            
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (Game.TextParser.RoleExpressionCommandConversion)obj;
			foreach(string propertyName in reader.Properties)
			{
				// The switch has only a default branch, so no stored value is ever assigned to the
				// instance.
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
            var instance = new Game.TextParser.RoleExpressionCommandConversion();
            ReadObject<T>(reader, instance);
            return instance;
        }
	}

	public class ES3UserType_Game_TextParser_RoleExpressionCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The object serializer's Instance must be set before this constructor runs, or the
		/// element serializer passed in is null.
		/// </summary>
		public ES3UserType_Game_TextParser_RoleExpressionCommandConversionArray() : base(typeof(Game.TextParser.RoleExpressionCommandConversion[]), ES3UserType_Game_TextParser_RoleExpressionCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
