/*
 * Saves and loads MOD.Buff_ConvertToGameOption with Easy Save 3 as three named properties: a
 * ModuleKey string, an Opts list of GamePlayEvent.BaseOption and a SourceKey string. The two
 * strings use the fixed string handler, and the list uses one looked up by its generic type.
 * Loading assigns by name and skips the rest, and an array handler reuses the element handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ModuleKey", "Opts", "SourceKey")]
	public class ES3UserType_MOD_Buff_ConvertToGameOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ConvertToGameOption() : base(typeof(MOD.Buff_ConvertToGameOption))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ConvertToGameOption)obj;
			
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			// The list's element type comes from GamePlayEvent, not from MOD like the option lists
			// in the other buff handlers, and ReadObject asks for the same type.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ConvertToGameOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_ConvertToGameOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ConvertToGameOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Construction order matters: the element handler must already exist so that its Instance
		/// is non-null here.
		/// </summary>
		public ES3UserType_MOD_Buff_ConvertToGameOptionArray() : base(typeof(MOD.Buff_ConvertToGameOption[]), ES3UserType_MOD_Buff_ConvertToGameOption.Instance)
		{
			Instance = this;
		}
	}
}
