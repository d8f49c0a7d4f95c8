/*
 * Saves MapRecordData for Easy Save 3 as one string-to-string dictionary named ParamDict and
 * restores it by name. The dictionary serializer is fetched from the type manager on write and
 * inferred from the generic type on read.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ParamDict"})]
	public class ES3UserType_MapRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapRecordData() : base(typeof(global::MapRecordData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapRecordData)obj;
			
			writer.WriteProperty("ParamDict", instance.ParamDict, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.String, System.String>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ParamDict":
						// The read dictionary replaces ParamDict as a whole; entries are not
						// merged with existing ones, and if ParamDict is absent from the data the
						// constructor's value is kept.
						instance.ParamDict = reader.Read<System.Collections.Generic.Dictionary<System.String, System.String>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::MapRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from the element serializer's static Instance, so ES3UserType_MapRecordData must
		/// be constructed before this.
		/// </summary>
		public ES3UserType_MapRecordDataArray() : base(typeof(global::MapRecordData[]), ES3UserType_MapRecordData.Instance)
		{
			Instance = this;
		}
	}
}
