/*
 * Serializes ImmuneBuffsData through its Records list alone. WriteObject stores Records,
 * ReadObject assigns it back by key, and ReadObject<T>(reader) constructs a new ImmuneBuffsData
 * before filling it. _buffs is named in the attribute but is neither written nor read, so after a
 * load it holds whatever the constructor gave it.
 */
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("_buffs", "Records")]
	public class ES3UserType_ImmuneBuffsData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_ImmuneBuffsData() : base(typeof(ImmuneBuffsData))
		{ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ImmuneBuffsData)obj;
			
			// The type manager resolves the serializer for List<ImmuneBuffsData.Record> on every
			// write.
			writer.WriteProperty("Records", instance.Records, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ImmuneBuffsData.Record>)));
		}

		
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ImmuneBuffsData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Records":
						instance.Records = reader.Read<System.Collections.Generic.List<ImmuneBuffsData.Record>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ImmuneBuffsData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_ImmuneBuffsDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// The element serializer's Instance must already be set, or this array type captures null.
		/// </summary>
		public ES3UserType_ImmuneBuffsDataArray() : base(typeof(ImmuneBuffsData[]), ES3UserType_ImmuneBuffsData.Instance)
		{
			Instance = this;
		}
	}
}
