/*
 * Stores MOD.Buff_CustomRandomOption for Easy Save 3 as a ConfigData list of MOD.BuffRandomData
 * entries and a SourceKey string, reading both back by name onto a new object. The list goes
 * through the handler ES3TypeMgr returns for List<MOD.BuffRandomData>, so that handler decides the
 * entries' format. An array handler reuses this one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ConfigData", "SourceKey")]
	public class ES3UserType_MOD_Buff_CustomRandomOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_CustomRandomOption() : base(typeof(MOD.Buff_CustomRandomOption))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_CustomRandomOption)obj;
			
			writer.WriteProperty("ConfigData", instance.ConfigData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BuffRandomData>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_CustomRandomOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ConfigData":
						// The saved list replaces ConfigData outright, and a save without
						// ConfigData leaves the constructor's value.
						instance.ConfigData = reader.Read<System.Collections.Generic.List<MOD.BuffRandomData>>();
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
			var instance = new MOD.Buff_CustomRandomOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_CustomRandomOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Must be constructed after the element handler, whose Instance it hands to ES3ArrayType.
		/// </summary>
		public ES3UserType_MOD_Buff_CustomRandomOptionArray() : base(typeof(MOD.Buff_CustomRandomOption[]), ES3UserType_MOD_Buff_CustomRandomOption.Instance)
		{
			Instance = this;
		}
	}
}
