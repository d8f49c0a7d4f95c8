/*
 * Saves and loads MOD.ItemBaseOption as a single named string property, SourceKey.
 * MOD.ItemBaseOption is also the element type of the BaseOptions list in MOD.ItemConfigInfoData
 * and of the per-result option lists in MOD.ItemInfoData.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"SourceKey"})]
	public class ES3UserType_MOD_ItemBaseOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemBaseOption() : base(typeof(MOD.ItemBaseOption))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemBaseOption)obj;
			
			// SourceKey
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemBaseOption)obj;
			// Any stored name other than SourceKey is skipped, so data that carries more fields
			// still loads into this type.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
			var instance = new MOD.ItemBaseOption();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}


	public class ES3UserType_MOD_ItemBaseOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemBaseOptionArray() : base(typeof(MOD.ItemBaseOption[]), ES3UserType_MOD_ItemBaseOption.Instance)
		{
			Instance = this;
		}
	}
}
