/*
 * Handles MOD.Buff_ClearActionTargetOption in Easy Save 3 saves. Its Opts list of
 * MOD.BaseBuffOption and its SourceKey are written under their names and read back, in any order,
 * onto a newly constructed object. An array handler wraps the element handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Opts", "SourceKey")]
	public class ES3UserType_MOD_Buff_ClearActionTargetOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_ClearActionTargetOption() : base(typeof(MOD.Buff_ClearActionTargetOption))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_ClearActionTargetOption)obj;
			
			// The list handler comes from ES3TypeMgr by the exact List<MOD.BaseBuffOption> type,
			// and the read side asks for the same type.
			writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_ClearActionTargetOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Opts":
						// Opts is replaced by the list read from the save rather than appended to.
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
			var instance = new MOD.Buff_ClearActionTargetOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_ClearActionTargetOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on the element handler having been created first, so that its Instance is set.
		/// </summary>
		public ES3UserType_MOD_Buff_ClearActionTargetOptionArray() : base(typeof(MOD.Buff_ClearActionTargetOption[]), ES3UserType_MOD_Buff_ClearActionTargetOption.Instance)
		{
			Instance = this;
		}
	}
}
