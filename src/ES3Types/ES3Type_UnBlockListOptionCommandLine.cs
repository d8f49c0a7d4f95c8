/*
 * Easy Save 3 converter for UnBlockListOptionCommandLine that stores the start line as a string
 * and the contents as a List<string>. Writing and reading use the same two property names; reading
 * assigns the matches and skips the rest. The list converter is fetched from ES3TypeMgr on write
 * and inferred from the generic argument on read.
 */
using System;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("StartLine", "Contents")]
	public class ES3UserType_Game_TextParser_UnBlockListOptionCommandLine : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_UnBlockListOptionCommandLine() : base(typeof(Game.TextParser.UnBlockListOptionCommandLine))
		{ Instance = this; priority = 1; }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.UnBlockListOptionCommandLine)obj;
			writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
			writer.WriteProperty("Contents", instance.Contents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.UnBlockListOptionCommandLine)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StartLine":
						instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Contents":
						// The stored list replaces any Contents the instance had; nothing is
						// merged.
						instance.Contents = reader.Read<List<System.String>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Uses the parameterless constructor, so members this converter does not write keep their
		/// constructed values.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.UnBlockListOptionCommandLine();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_UnBlockListOptionCommandLineArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs the element converter built first.
		/// </summary>
		public ES3UserType_Game_TextParser_UnBlockListOptionCommandLineArray() : base(typeof(Game.TextParser.UnBlockListOptionCommandLine[]), ES3UserType_Game_TextParser_UnBlockListOptionCommandLine.Instance)
		{
			Instance = this;
		}
	}
}
