/*
 * Saves and loads Game.TextParser.ActionCommandLine through Easy Save by writing its Command
 * string under the key "Command" and reading it back by that name. The array serializer at the
 * bottom reuses this serializer's static Instance as its element type.
 */
using UnityEngine;
using System;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Command"})]
	public class ES3UserType_Game_TextParser_ActionCommandLine : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_TextParser_ActionCommandLine() : base(typeof(Game.TextParser.ActionCommandLine)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Game.TextParser.ActionCommandLine)obj;
			
			// This key must match the case label in ReadObject, or a saved Command is skipped on
			// load and left at its default.
			writer.WriteProperty("Command", instance.Command, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.TextParser.ActionCommandLine)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Command":
						instance.Command = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Unknown keys are skipped, so the reader moves past their values to the
						// next property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Game.TextParser.ActionCommandLine();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_Game_TextParser_ActionCommandLineArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_TextParser_ActionCommandLineArray() : base(typeof(Game.TextParser.ActionCommandLine[]), ES3UserType_Game_TextParser_ActionCommandLine.Instance)
		{
			Instance = this;
		}
	}
}
