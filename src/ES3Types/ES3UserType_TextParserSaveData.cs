/*
 * Persists TextParserSaveData through Easy Save 3 as six lists of bind data types nested in
 * TextParserConfig. Each list is written with a serializer that ES3TypeMgr finds for its exact
 * List<T> type. On load the reader chooses the serializer from the same generic type. Each list
 * found in the save is assigned, and a list absent from the save keeps the value it already had.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using ES3Types;
using Game.TextParser;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"TextParsers", "Commands", "RangeCommands", "CheckCommands", "ParamCommands", "KeywordCommands"})]
	public class ES3UserType_TextParserSaveData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextParserSaveData() : base(typeof(global::TextParserSaveData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextParserSaveData)obj;

			// The name strings here and the case labels in ReadObject are the only link between
			// saved data and fields; changing one side alone makes old saves skip that list.
			writer.WriteProperty("TextParsers", instance.TextParsers, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TextParserConfig.TextParserBindData>)));
			writer.WriteProperty("Commands", instance.Commands, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TextParserConfig.CommandBindData>)));
			writer.WriteProperty("RangeCommands", instance.RangeCommands, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TextParserConfig.RangeCommandBindData>)));
			writer.WriteProperty("CheckCommands", instance.CheckCommands, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TextParserConfig.CheckCommandBindData>)));
			writer.WriteProperty("ParamCommands", instance.ParamCommands, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TextParserConfig.ParamCommandBindData>)));
			writer.WriteProperty("KeywordCommands", instance.KeywordCommands, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<TextParserConfig.KeywordCommandBindData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextParserSaveData)obj;
			// A save that lacks, for example, RangeCommands restores the other five lists and
			// leaves RangeCommands as it was on obj.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "TextParsers":
						instance.TextParsers = reader.Read<System.Collections.Generic.List<TextParserConfig.TextParserBindData>>();
						break;
					case "Commands":
						instance.Commands = reader.Read<System.Collections.Generic.List<TextParserConfig.CommandBindData>>();
						break;
					case "RangeCommands":
						instance.RangeCommands = reader.Read<System.Collections.Generic.List<TextParserConfig.RangeCommandBindData>>();
						break;
					case "CheckCommands":
						instance.CheckCommands = reader.Read<System.Collections.Generic.List<TextParserConfig.CheckCommandBindData>>();
						break;
					case "ParamCommands":
						instance.ParamCommands = reader.Read<System.Collections.Generic.List<TextParserConfig.ParamCommandBindData>>();
						break;
					case "KeywordCommands":
						instance.KeywordCommands = reader.Read<System.Collections.Generic.List<TextParserConfig.KeywordCommandBindData>>();
						break;
					// Skip consumes the unknown property's value so the loop can move on to the
					// next stored name.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// For a freshly built instance, lists missing from the save keep the values
			// TextParserSaveData's constructor gives them.
			var instance = new global::TextParserSaveData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextParserSaveDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The TextParserSaveData serializer must be constructed before this, since its Instance is
		/// read here.
		/// </summary>
		public ES3UserType_TextParserSaveDataArray() : base(typeof(global::TextParserSaveData[]), ES3UserType_TextParserSaveData.Instance)
		{
			Instance = this;
		}
	}
}
