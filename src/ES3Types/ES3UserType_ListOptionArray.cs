/*
 * Saves and loads ListOption objects through ES3, and adds an array type for arrays of them.
 * Writing stores ConfigOpts and ConfigBaseOpts as Lists of BaseOption, followed by _baseKey. The
 * list serializers are fetched from ES3's type manager. Reading accepts those three names and also
 * Opts and BaseOpts, which are Lists of IOptionFunction. Any name that appears in the stored data
 * is assigned, and any other name is skipped.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ConfigOpts", "ConfigBaseOpts", "_baseKey", "Opts", "BaseOpts"})]
	public class ES3UserType_GamePlayEvent_Helper_ListOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Helper_ListOption() : base(typeof(GamePlayEvent.Helper.ListOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Helper.ListOption)obj;
			
			// Both BaseOption lists resolve to the same List<BaseOption> serializer, which is
			// looked up from ES3TypeMgr on each call.
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("ConfigBaseOpts", instance.ConfigBaseOpts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Helper.ListOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigOpts":
						// The list serializer is not passed in, so the reader resolves it from the
						// generic List<BaseOption> argument.
						instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "ConfigBaseOpts":
						instance.ConfigBaseOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opts":
						// Opts and BaseOpts are assigned only when the stored data contains these
						// names. WriteObject does not emit either of them.
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					case "BaseOpts":
						instance.BaseOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A loaded ListOption starts from its parameterless constructor. Every list the data
			// lacks keeps the value that constructor gave it.
			var instance = new GamePlayEvent.Helper.ListOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Helper_ListOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Helper_ListOptionArray() : base(typeof(GamePlayEvent.Helper.ListOption[]), ES3UserType_GamePlayEvent_Helper_ListOption.Instance)
		{
			Instance = this;
		}
	}
}
