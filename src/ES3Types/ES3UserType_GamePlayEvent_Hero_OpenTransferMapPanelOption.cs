/*
 * Easy Save 3 serializer for GamePlayEvent.Hero.OpenTransferMapPanelOption, covering a bool, a
 * list of BaseOption objects and the string key. The list is written with the serializer
 * ES3TypeMgr returns for List<BaseOption> and read back without an explicit serializer, leaving
 * the reader to resolve it. Reading assigns only the fields whose names appear in the data, in the
 * order the data gives them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "Active", "Opts", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_Hero_OpenTransferMapPanelOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Hero_OpenTransferMapPanelOption() : base(typeof(GamePlayEvent.Hero.OpenTransferMapPanelOption))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.Hero.OpenTransferMapPanelOption)obj;
			
			writer.WriteProperty("Active", instance.Active, ES3Type_bool.Instance);
			// The type manager lookup runs on each write, and its result is not cached in this
			// class.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.Hero.OpenTransferMapPanelOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Active":
						instance.Active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new object is created with the parameterless constructor, so any field not found
			// in the data keeps that constructor's value.
			var instance = new global::GamePlayEvent.Hero.OpenTransferMapPanelOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hero_OpenTransferMapPanelOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hero_OpenTransferMapPanelOptionArray() : base(typeof(global::GamePlayEvent.Hero.OpenTransferMapPanelOption[]), ES3UserType_GamePlayEvent_Hero_OpenTransferMapPanelOption.Instance)
		{
			Instance = this;
		}
	}
}
