/*
 * Serializes ItemRecordData for Easy Save 3 as one key, Records, which is a List<MapRecordValue>.
 * Writing fetches the list serializer from ES3TypeMgr by the list's type. Reading lets the reader
 * resolve that type and assigns the resulting list to Records. The array type handles
 * ItemRecordData[] and reuses this type's Instance for each element.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Records")]
	public class ES3UserType_ItemRecordData : ES3ObjectType
	{
        public static ES3Type Instance = null;

		public ES3UserType_ItemRecordData() : base(typeof(ItemRecordData))
		{
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (ItemRecordData)obj;
			
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapRecordValue>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (ItemRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Records":
						// A save without a Records key leaves the field as the constructor set it.
						// When the key is present, the loaded list replaces the field and is not
						// merged with existing entries.
						instance.Records = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new ItemRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_ItemRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_ItemRecordDataArray() : base(typeof(ItemRecordData[]), ES3UserType_ItemRecordData.Instance)
		{
			Instance = this;
		}
	}
}
