/*
 * Saves and loads GameRecord.GameRecordData with Easy Save 3. It has one property, HallRecordData,
 * which is delegated to the HallRecord serializer through that type's static Instance. Reading
 * assigns the property by name and skips anything else.
 */
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"HallRecordData"})]
	public class ES3UserType_GameRecord_GameRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_GameRecordData() : base(typeof(GameRecord.GameRecordData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.GameRecordData)obj;
			
			// HallRecordData is written with ES3UserType_GameRecord_HallRecord.Instance, so that
			// type must be constructed before saving.
			writer.WriteProperty("HallRecordData", instance.HallRecordData, ES3UserType_GameRecord_HallRecord.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.GameRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "HallRecordData":
						// Reads with the same HallRecord serializer used for writing. If the name
						// is missing, the field keeps its current value.
						instance.HallRecordData = reader.Read<GameRecord.HallRecord>(ES3UserType_GameRecord_HallRecord.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecord.GameRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_GameRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Captures the element serializer when constructed, so the element type must exist first.
		/// </summary>
		public ES3UserType_GameRecord_GameRecordDataArray() : base(typeof(GameRecord.GameRecordData[]), ES3UserType_GameRecord_GameRecordData.Instance)
		{
			Instance = this;
		}
	}
}
