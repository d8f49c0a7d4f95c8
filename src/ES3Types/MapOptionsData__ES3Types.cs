/*
 * Saves MapOptionsData through Easy Save 3 as an EMapTrigger enum, a list of branch checks and a
 * list of BaseOption entries from GamePlayEvent. Writing passes an explicit serializer for each
 * property. Reading loops over the stored names, reads the enum with the generic enum serializer
 * and reads both lists with serializers inferred from their types.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"EType", "Checks", "Options"})]
	public class ES3UserType_MapOptionsData : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapOptionsData() : base(typeof(global::MapOptionsData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapOptionsData)obj;
			
			// EType goes through the shared enum serializer; on read, the generic argument
			// EMapTrigger tells it which enum to produce.
			writer.WriteProperty("EType", instance.EType, ES3Type_enum.Instance);
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BaseBranchCheck>)));
			// Options is a list of GamePlayEvent.BaseOption, and its serializer is looked up by
			// exact list type each time an object is written.
			writer.WriteProperty("Options", instance.Options, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapOptionsData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EType":
						instance.EType = reader.Read<global::EMapTrigger>(ES3Type_enum.Instance);
						break;
					case "Checks":
						instance.Checks = reader.Read<System.Collections.Generic.List<global::BaseBranchCheck>>();
						break;
					case "Options":
						// Assigning the read list replaces Options outright, so a present but
						// empty stored list leaves the instance with an empty list.
						instance.Options = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MapOptionsData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapOptionsDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MapOptionsDataArray() : base(typeof(global::MapOptionsData[]), ES3UserType_MapOptionsData.Instance)
		{
			Instance = this;
		}
	}
}
