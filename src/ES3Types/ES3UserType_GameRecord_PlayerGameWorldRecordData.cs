/*
 * Saves and loads GameRecord.PlayerGameWorldRecordData with Easy Save 3 as five record lists. Each
 * list's serializer is looked up from ES3TypeMgr by its closed generic type when writing. When
 * reading, the generic overload resolves the serializer from the type argument. Properties are
 * matched by name, and unknown names are skipped.
 */
using UnityEngine;
using System.Collections.Generic;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"DiceCheckRecords", "GetClueRecords", "TraitGetRecords", "ComBatRecords", "MagicRecords"})]
	public class ES3UserType_GameRecord_PlayerGameWorldRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_PlayerGameWorldRecordData() : base(typeof(GameRecord.PlayerGameWorldRecordData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.PlayerGameWorldRecordData)obj;
			
			// Every list is written in full, one property per record kind, in a fixed order.
			writer.WriteProperty("DiceCheckRecords", instance.DiceCheckRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<DiceCheckRecord>)));
			writer.WriteProperty("GetClueRecords", instance.GetClueRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GetClueRecord>)));
			writer.WriteProperty("TraitGetRecords", instance.TraitGetRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<TraitGetRecord>)));
			// ComBatRecords uses the same List<CombatRecord> type as HallRecord's property of the
			// same name.
			writer.WriteProperty("ComBatRecords", instance.ComBatRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<CombatRecord>)));
			writer.WriteProperty("MagicRecords", instance.MagicRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<GetMagicRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.PlayerGameWorldRecordData)obj;
			// Names may come in any order. For example, data holding only MagicRecords and
			// DiceCheckRecords replaces those two lists and leaves the other three unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "DiceCheckRecords":
						instance.DiceCheckRecords = reader.Read<List<DiceCheckRecord>>();
						break;
					case "GetClueRecords":
						instance.GetClueRecords = reader.Read<List<GetClueRecord>>();
						break;
					case "TraitGetRecords":
						instance.TraitGetRecords = reader.Read<List<TraitGetRecord>>();
						break;
					case "ComBatRecords":
						instance.ComBatRecords = reader.Read<List<CombatRecord>>();
						break;
					case "MagicRecords":
						instance.MagicRecords = reader.Read<List<GetMagicRecord>>();
						break;
					// Skipping consumes the value of an unrecognised property so the loop can
					// continue.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Starts from the parameterless constructor's state, so any list missing from the data
			// keeps whatever that constructor assigns.
			var instance = new GameRecord.PlayerGameWorldRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_PlayerGameWorldRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_PlayerGameWorldRecordDataArray() : base(typeof(GameRecord.PlayerGameWorldRecordData[]), ES3UserType_GameRecord_PlayerGameWorldRecordData.Instance)
		{
			Instance = this;
		}
	}
}
