/*
 * Saves and loads MOD.Buff_TruthBuff for ES3 as two properties, the ClearBuffs list of ints and
 * the SourceKey string. Writing emits both, with the list serializer looked up from ES3TypeMgr.
 * Loading creates a new buff and assigns each recognised property, skipping any other name. An
 * array serializer is built on the element serializer's static Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ClearBuffs", "SourceKey"})]
	public class ES3UserType_MOD_Buff_TruthBuff : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_TruthBuff() : base(typeof(MOD.Buff_TruthBuff))
		{ 
            Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_TruthBuff)obj;
			
			// The List<int> serializer is resolved through ES3TypeMgr each time this runs.
			writer.WriteProperty("ClearBuffs", instance.ClearBuffs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_TruthBuff)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ClearBuffs":
						// The list is read without an explicit serializer, leaving the reader to
						// resolve the List<int> type.
						instance.ClearBuffs = reader.Read<System.Collections.Generic.List<System.Int32>>();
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
			var instance = new MOD.Buff_TruthBuff();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Buff_TruthBuffArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance must already be set when this constructor runs.
		/// </summary>
		public ES3UserType_MOD_Buff_TruthBuffArray() : base(typeof(MOD.Buff_TruthBuff[]), ES3UserType_MOD_Buff_TruthBuff.Instance)
		{
			Instance = this;
		}
	}
}
