/*
 * Converts RoomRecordData to and from Easy Save 3 data: the active branch id, an active flag, an
 * ActiveMapTransferRecord enum, a list of MapRecordValue and a list of the nested
 * RoomRecordData.CacheNpcData. Each field is written under a fixed name and read back by matching
 * that name, and unrecognised names are skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ActiveBranchId", "IsActive", "ActiveMapTransferRecord", "Records", "CacheNpcs"})]
	public class ES3UserType_RoomRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoomRecordData() : base(typeof(RoomRecordData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoomRecordData)obj;
			
			writer.WriteProperty("ActiveBranchId", instance.ActiveBranchId, ES3Type_int.Instance);
			writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
			// ActiveMapTransferRecord goes through the shared enum serializer. Its concrete type,
			// MOD.ERecord, is supplied only by the generic argument on read.
			writer.WriteProperty("ActiveMapTransferRecord", instance.ActiveMapTransferRecord, ES3Type_enum.Instance);
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapRecordValue>)));
			// The serializer for this list, nested CacheNpcData element type included, comes from
			// ES3TypeMgr by the closed list type, not from a serializer this class names.
			writer.WriteProperty("CacheNpcs", instance.CacheNpcs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<RoomRecordData.CacheNpcData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoomRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ActiveBranchId":
						instance.ActiveBranchId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsActive":
						instance.IsActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ActiveMapTransferRecord":
						instance.ActiveMapTransferRecord = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
						break;
					case "Records":
						instance.Records = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					case "CacheNpcs":
						instance.CacheNpcs = reader.Read<System.Collections.Generic.List<RoomRecordData.CacheNpcData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a RoomRecordData and fills it. With data that holds only IsActive, the fields
		// ActiveBranchId, ActiveMapTransferRecord, Records and CacheNpcs keep their constructor
		// values.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoomRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoomRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_RoomRecordDataArray() : base(typeof(RoomRecordData[]), ES3UserType_RoomRecordData.Instance)
		{
			Instance = this;
		}
	}
}
