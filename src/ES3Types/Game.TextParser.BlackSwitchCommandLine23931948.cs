/*
 * Saves and loads Game.TextParser.BlackSwitchCommandLine through Easy Save by writing its
 * StartLine string and its Contents list of strings under their own names, then reading them back
 * by name. Keys can arrive in any order. A missing key leaves that member as the constructor set
 * it, and unknown keys are skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"StartLine", "Contents"})]
	public class ES3UserType_Game_TextParser_BlackSwitchCommandLine : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_BlackSwitchCommandLine() : base(typeof(Game.TextParser.BlackSwitchCommandLine)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.BlackSwitchCommandLine)obj;
			
			writer.WriteProperty("StartLine", instance.StartLine, ES3Type_string.Instance);
			// The List<string> serializer comes from ES3TypeMgr by type; the read side resolves it
			// through the generic type argument instead.
			writer.WriteProperty("Contents", instance.Contents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<string>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.BlackSwitchCommandLine)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "StartLine":
						instance.StartLine = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Contents":
						// Assigns the list read from the data to Contents, replacing the reference
						// rather than adding to an existing list.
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
			var instance = new Game.TextParser.BlackSwitchCommandLine();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_BlackSwitchCommandLineArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_BlackSwitchCommandLineArray() : base(typeof(Game.TextParser.BlackSwitchCommandLine[]), ES3UserType_Game_TextParser_BlackSwitchCommandLine.Instance)
		{
			Instance = this;
		}
	}
}
