/*
 * Serializes MOD.Buff_AddRuleModuleLogOption for Easy Save as four named properties: a
 * GlobalLocKey string, an Args list of strings, an IsTitle flag and a SourceKey string.
 * WriteObject writes all four every time. On load, the one-argument ReadObject creates a new
 * object, then the two-argument overload fills only the fields whose names appear in the stream
 * and skips any others.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "GlobalLocKey", "Args", "IsTitle", "SourceKey" })]
	public class ES3UserType_MOD_Buff_AddRuleModuleLogOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_AddRuleModuleLogOption() : base(typeof(MOD.Buff_AddRuleModuleLogOption)){ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (MOD.Buff_AddRuleModuleLogOption)obj;
			
			writer.WriteProperty("GlobalLocKey", instance.GlobalLocKey, ES3Type_string.Instance);
			// Args is written through a List<string> serializer fetched from ES3TypeMgr; on load,
			// the list read from the stream replaces whatever list the new object held.
			writer.WriteProperty("Args", instance.Args, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("IsTitle", instance.IsTitle, ES3Type_bool.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (MOD.Buff_AddRuleModuleLogOption)obj;
            foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "GlobalLocKey":
						instance.GlobalLocKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Args":
						instance.Args = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "IsTitle":
						instance.IsTitle = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			// Creating the object first and then delegating keeps a single copy of the
			// name-matching logic, whether data is loaded into a new object or an existing one.
			var instance = new MOD.Buff_AddRuleModuleLogOption();
            ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_AddRuleModuleLogOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Buff_AddRuleModuleLogOptionArray() : base(typeof(MOD.Buff_AddRuleModuleLogOption[]), ES3UserType_MOD_Buff_AddRuleModuleLogOption.Instance)
		{
			Instance = this;
		}
	}
}
