/*
 * Saves and loads TextParserConfig.CommandBindData with Easy Save 3 as three named properties: the
 * Patterns string list, MatchType and MatchTypeName. WriteObject writes them by name. ReadObject
 * goes through whatever names the stored data holds and assigns the matching fields. The
 * parameterless ReadObject first creates a fresh object and then fills it the same way. The array
 * type reads the element type's static Instance, so the element type has to be constructed before
 * the array type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Scripting;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"Patterns","MatchType","MatchTypeName"})]
	public class ES3UserType_CommandBindData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		// The constructor publishes itself through the static Instance, which the array type below
		// reads; each construction overwrites it, so the last one built wins.
		public ES3UserType_CommandBindData() : base(typeof(global::TextParserConfig.CommandBindData)){ Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextParserConfig.CommandBindData)obj;
			
			writer.WriteProperty("Patterns", instance.Patterns, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// MatchType is written with the BaseCommandConversion user type's Instance, so it
			// relies on that converter having been constructed before this write runs.
			writer.WriteProperty("MatchType", instance.MatchType, ES3UserType_Game_TextParser_BaseCommandConversion.Instance);
			writer.WriteProperty("MatchTypeName", instance.MatchTypeName, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextParserConfig.CommandBindData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Patterns":
						instance.Patterns = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "MatchType":
						instance.MatchType = reader.Read<Game.TextParser.BaseCommandConversion>(ES3UserType_Game_TextParser_BaseCommandConversion.Instance);
						break;
					case "MatchTypeName":
						instance.MatchTypeName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names, such as a property later removed from the type, are skipped
					// so reading moves on to the next property; fields absent from the data keep
					// their current values.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::TextParserConfig.CommandBindData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_CommandBindDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_CommandBindDataArray() : base(typeof(global::TextParserConfig.CommandBindData[]), ES3UserType_CommandBindData.Instance)
		{
			Instance = this;
		}
	}
}
