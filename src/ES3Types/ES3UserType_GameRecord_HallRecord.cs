/*
 * Saves and loads GameRecord.HallRecord with Easy Save 3 as one property, ComBatRecords, a list of
 * CombatRecord. Reading matches that name and skips others. The same list type also appears in
 * PlayerGameWorldRecordData.
 */
using UnityEngine;
using System.Collections.Generic;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ComBatRecords"})]
	public class ES3UserType_GameRecord_HallRecord : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_HallRecord() : base(typeof(GameRecord.HallRecord)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.HallRecord)obj;
			
			// The serializer for List<CombatRecord> is resolved from ES3TypeMgr at write time.
			writer.WriteProperty("ComBatRecords", instance.ComBatRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<CombatRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.HallRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ComBatRecords":
						// Read with the generic overload, which resolves the list serializer from
						// the type argument. When the property is absent, the existing list stays
						// in place.
						instance.ComBatRecords = reader.Read<List<CombatRecord>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecord.HallRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_HallRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on ES3UserType_GameRecord_HallRecord.Instance already being set.
		/// </summary>
		public ES3UserType_GameRecord_HallRecordArray() : base(typeof(GameRecord.HallRecord[]), ES3UserType_GameRecord_HallRecord.Instance)
		{
			Instance = this;
		}
	}
}
