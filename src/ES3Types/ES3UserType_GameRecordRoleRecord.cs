/*
 * Converts GameRecord.RoleRecord to and from ES3 data as two named properties, RoleKey and the
 * RoleRecords list, and builds a fresh instance on load. The constructor stores itself in the
 * static Instance. The array type below reads that field when it is built, so this type must be
 * constructed first.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"RoleKey", "RoleRecords"})]
	public class ES3UserType_GameRecord_RoleRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GameRecord_RoleRecord() : base(typeof(GameRecord.RoleRecord))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.RoleRecord)obj;
			
			writer.WriteProperty("RoleKey", instance.RoleKey, ES3Type_string.Instance);
			// The list's ES3 type is looked up from its full generic type on each write. The read
			// side gets the same list type from the Read type argument instead.
			writer.WriteProperty("RoleRecords", instance.RoleRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GameRecord.PlayerGameWorldRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.RoleRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoleKey":
						instance.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoleRecords":
						instance.RoleRecords = reader.Read<System.Collections.Generic.List<GameRecord.PlayerGameWorldRecord>>();
						break;
					default:
						// Skip consumes the value of an unmatched property name, so the next pass
						// of the loop starts on the following property.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecord.RoleRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_RoleRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_RoleRecordArray() : base(typeof(GameRecord.RoleRecord[]), ES3UserType_GameRecord_RoleRecord.Instance)
		{
			Instance = this;
		}
	}
}
