/*
 * Registers an ES3 serializer for Game.TextParser.RoleUsePerformanceCommandConversion, plus one
 * for arrays that hands each element to it. No fields are written, and loading yields a freshly
 * constructed object whose state comes only from its parameterless constructor.
 */
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute()]
	public class ES3UserType_Game_TextParser_RoleUsePerformanceCommandConversion : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_RoleUsePerformanceCommandConversion() : base(typeof(Game.TextParser.RoleUsePerformanceCommandConversion))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.RoleUsePerformanceCommandConversion)obj;
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.RoleUsePerformanceCommandConversion)obj;
			// Every property name in the stored data falls to the default branch, so data with
			// extra members still loads; Skip moves past each value so the next name can be read.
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
			var instance = new Game.TextParser.RoleUsePerformanceCommandConversion();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_RoleUsePerformanceCommandConversionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_RoleUsePerformanceCommandConversionArray() : base(typeof(Game.TextParser.RoleUsePerformanceCommandConversion[]), ES3UserType_Game_TextParser_RoleUsePerformanceCommandConversion.Instance)
		{
			Instance = this;
		}
	}
}
