/*
 * Saves and loads the nested TextParserConfig.RangeCommandBindData with Easy Save, along with an
 * array handler for it. Keys is a list of strings from a type-manager list handler. Target is a
 * Game.TextParser.RangeCommandLine written through its own generated handler. TargetLineTypeName
 * is a plain string. ReadObject matches stored names to these three fields, and the one-argument
 * overload constructs the object before filling it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Keys", "Target", "TargetLineTypeName"})]
	public class ES3UserType_RangeCommandBindData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RangeCommandBindData() : base(typeof(TextParserConfig.RangeCommandBindData))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (TextParserConfig.RangeCommandBindData)obj;
			// The string list handler is looked up by its closed List<string> type. On read, the
			// same list type is resolved from the generic argument.
			writer.WriteProperty("Keys", instance.Keys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			// ES3UserType_Game_TextParser_RangeCommandLine.Instance is read at write time, so that
			// handler must already be constructed.
			writer.WriteProperty("Target", instance.Target, ES3UserType_Game_TextParser_RangeCommandLine.Instance);
			writer.WriteProperty("TargetLineTypeName", instance.TargetLineTypeName, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (TextParserConfig.RangeCommandBindData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Keys":
						instance.Keys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Target":
						// Target is read back with the same RangeCommandLine handler used to write
						// it, so both sides share one format.
						instance.Target = reader.Read<Game.TextParser.RangeCommandLine>(ES3UserType_Game_TextParser_RangeCommandLine.Instance);
						break;
					case "TargetLineTypeName":
						instance.TargetLineTypeName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            // Fields absent from the data keep the values set by the RangeCommandBindData
            // constructor.
            var instance = new TextParserConfig.RangeCommandBindData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_RangeCommandBindDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler's Instance is taken when this constructor runs, so building this
		/// array handler first would pass null.
		/// </summary>
		public ES3UserType_RangeCommandBindDataArray() : base(typeof(TextParserConfig.RangeCommandBindData[]), ES3UserType_RangeCommandBindData.Instance)
		{
			Instance = this;
		}
	}
}
