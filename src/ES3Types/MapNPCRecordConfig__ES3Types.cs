/*
 * Saves MapNPCRecordConfig for Easy Save 3 as a name string and a list of event record strings,
 * and loads them back by property name into a fresh instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Name", "EventRecords"})]
	public class ES3UserType_MapNPCRecordConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapNPCRecordConfig() : base(typeof(global::MapNPCRecordConfig))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapNPCRecordConfig)obj;
			
			writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
			// The list serializer comes from the type manager for List<string>. WriteProperty is
			// called unconditionally, so the property is written even when the list is empty.
			writer.WriteProperty("EventRecords", instance.EventRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapNPCRecordConfig)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Name":
						instance.Name = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "EventRecords":
						// The read list replaces the instance's existing list instead of adding to
						// it, so entries set by the constructor are dropped when the property is
						// present.
						instance.EventRecords = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MapNPCRecordConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapNPCRecordConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on ES3UserType_MapNPCRecordConfig.Instance already being set; otherwise the
		/// element serializer given to the base is null.
		/// </summary>
		public ES3UserType_MapNPCRecordConfigArray() : base(typeof(global::MapNPCRecordConfig[]), ES3UserType_MapNPCRecordConfig.Instance)
		{
			Instance = this;
		}
	}
}
