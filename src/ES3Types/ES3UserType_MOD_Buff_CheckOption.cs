/*
 * Stores MOD.Buff_CheckOption for Easy Save 3 as a list of checks, a SatisfyAny flag, success and
 * fail lists of options, and a SourceKey. The three lists go through handlers found by their
 * generic list type, while the flag and the key use the fixed bool and string handlers. Loading
 * fills a new instance by property name and ignores unknown names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckList", "SatisfyAny", "SuccessList", "FailList", "SourceKey")]
	public class ES3UserType_MOD_Buff_CheckOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_CheckOption() : base(typeof(MOD.Buff_CheckOption))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_CheckOption)obj;
			
			writer.WriteProperty("CheckList", instance.CheckList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffCheck>)));
			writer.WriteProperty("SatisfyAny", instance.SatisfyAny, ES3Type_bool.Instance);
			// SuccessList and FailList share one element type, so both resolve the same
			// List<MOD.BaseBuffOption> handler.
			writer.WriteProperty("SuccessList", instance.SuccessList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
			writer.WriteProperty("FailList", instance.FailList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.BaseBuffOption>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_CheckOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "CheckList":
						// Each list is replaced outright by the one read from the save, not merged
						// into a list the constructor may have made.
						instance.CheckList = reader.Read<System.Collections.Generic.List<MOD.BaseBuffCheck>>();
						break;
					case "SatisfyAny":
						instance.SatisfyAny = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SuccessList":
						instance.SuccessList = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
						break;
					case "FailList":
						instance.FailList = reader.Read<System.Collections.Generic.List<MOD.BaseBuffOption>>();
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
			var instance = new MOD.Buff_CheckOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_MOD_Buff_CheckOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passing the element handler's Instance means this constructor must run after
		/// ES3UserType_MOD_Buff_CheckOption's; otherwise the array handler gets null.
		/// </summary>
		public ES3UserType_MOD_Buff_CheckOptionArray() : base(typeof(MOD.Buff_CheckOption[]), ES3UserType_MOD_Buff_CheckOption.Instance)
		{
			Instance = this;
		}
	}
}
