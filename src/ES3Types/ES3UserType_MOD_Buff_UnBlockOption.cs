/*
 * Serializes MOD.Buff_UnBlockOption for ES3 as a list of MOD.BaseBuffOption entries plus the
 * SourceKey string. The list's serializer is looked up from ES3TypeMgr when writing and left to
 * the reader when loading. Reading builds a new object and fills it by property name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Opts", "SourceKey"})]
	public class ES3UserType_MOD_Buff_UnBlockOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_UnBlockOption() : base(typeof(MOD.Buff_UnBlockOption))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_UnBlockOption)obj;
			
			// The whole Opts list is written as one property, so its items are saved and restored
			// together with this option.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.BaseBuffOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_UnBlockOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Opts":
						// The loaded list is assigned to Opts as a whole.
						instance.Opts = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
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
			var instance = new MOD.Buff_UnBlockOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_UnBlockOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from its static Instance, which is set only when the
		/// element type is constructed.
		/// </summary>
		public ES3UserType_MOD_Buff_UnBlockOptionArray() : base(typeof(MOD.Buff_UnBlockOption[]), ES3UserType_MOD_Buff_UnBlockOption.Instance)
		{
			Instance = this;
		}
	}
}
