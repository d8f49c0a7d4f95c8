/*
 * Saves Game.TextParser.ShowContentOptionCommandLine through ES3 as two named properties,
 * StartLine as a string and Contents as a list of strings. Loading creates the object with its
 * parameterless constructor, assigns each recognized property and skips the rest, so a missing
 * property keeps its constructor value. A second serializer handles arrays element by element.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("StartLine", "Contents")]
	public class ES3UserType_Game_TextParser_ShowContentOptionCommandLine : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowContentOptionCommandLine() : base(typeof(Game.TextParser.ShowContentOptionCommandLine))
		{ Instance = this; priority = 1;}
		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ShowContentOptionCommandLine)obj;
			writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
			// The list serializer is fetched from ES3TypeMgr by type on each write.
			writer.WriteProperty("Contents", instance.Contents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<string>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ShowContentOptionCommandLine)obj;
			foreach(string propertyName in reader.Properties)
			{
				// Matching by name makes property order irrelevant: data holding Contents and then
				// StartLine "a" sets both, and an extra unknown name is skipped.
				switch(propertyName)
				{
					
					case "StartLine":
						instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Contents":
						instance.Contents = reader.Read<System.Collections.Generic.List<string>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ShowContentOptionCommandLine();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ShowContentOptionCommandLineArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ShowContentOptionCommandLineArray() : base(typeof(Game.TextParser.ShowContentOptionCommandLine[]), ES3UserType_Game_TextParser_ShowContentOptionCommandLine.Instance)
		{
			Instance = this;
		}
	}
}
