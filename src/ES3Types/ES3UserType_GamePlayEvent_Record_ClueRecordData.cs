/*
 * Lets Easy Save store the clue entry nested in the set-clue-state option, which has a single
 * property, its ClueKey string. Writing emits that one named property. Loading creates an entry
 * through its parameterless constructor and fills ClueKey when the name appears. The array handler
 * reuses this handler's shared Instance, so the two must be built in that order.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"ClueKey"})]
	public class ES3UserType_GamePlayEvent_Record_ClueRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		// Each construction overwrites the static Instance, so the newest handler is the one
		// others pick up.
		public ES3UserType_GamePlayEvent_Record_ClueRecordData() : base(typeof(GamePlayEvent.Record.SetClueStateOption.ClueRecordData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.SetClueStateOption.ClueRecordData)obj;
			
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.SetClueStateOption.ClueRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any name other than ClueKey is skipped. Data holding only unknown names
					// yields an entry whose ClueKey keeps its constructor default.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Record.SetClueStateOption.ClueRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_ClueRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element handler is captured once, here.
		/// </summary>
		public ES3UserType_GamePlayEvent_Record_ClueRecordDataArray() : base(typeof(GamePlayEvent.Record.SetClueStateOption.ClueRecordData[]), ES3UserType_GamePlayEvent_Record_ClueRecordData.Instance)
		{
			Instance = this;
		}
	}
}
