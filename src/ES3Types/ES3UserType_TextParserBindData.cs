/*
 * Serializes TextParserConfig.TextParserBindData for Easy Save 3. The data is a list of pattern
 * strings, a MatchType object handled by the BaseTextParser serializer, and a MatchTypeName
 * string. Reading fills fields by name and skips names it does not know. The array type at the end
 * passes this serializer's Instance as its element serializer.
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
	[ES3PropertiesAttribute(new string[] {"Patterns", "MatchType", "MatchTypeName"})]
	public class ES3UserType_TextParserBindData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextParserBindData() : base(typeof(global::TextParserConfig.TextParserBindData)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextParserConfig.TextParserBindData)obj;

			// Patterns uses the List<string> serializer from ES3TypeMgr; the reader picks the same
			// one from the generic argument on load.
			writer.WriteProperty("Patterns", instance.Patterns, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// MatchType is written through the BaseTextParser serializer, and MatchTypeName is
			// saved beside it as a separate string; nothing here checks that the two agree.
			writer.WriteProperty("MatchType", instance.MatchType, ES3UserType_Game_TextParser_BaseTextParser.Instance);
			writer.WriteProperty("MatchTypeName", instance.MatchTypeName, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextParserConfig.TextParserBindData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Patterns":
						instance.Patterns = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "MatchType":
						// The generic argument is the base class BaseTextParser; the object
						// produced is whatever that serializer's Instance builds.
						instance.MatchType = reader.Read<Game.TextParser.BaseTextParser>(ES3UserType_Game_TextParser_BaseTextParser.Instance);
						break;
					case "MatchTypeName":
						instance.MatchTypeName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// TextParserBindData is nested in TextParserConfig, which is why every reference here
			// uses the TextParserConfig-qualified name.
			var instance = new global::TextParserConfig.TextParserBindData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextParserBindDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_TextParserBindDataArray() : base(typeof(global::TextParserConfig.TextParserBindData[]), ES3UserType_TextParserBindData.Instance)
		{
			Instance = this;
		}
	}
}
