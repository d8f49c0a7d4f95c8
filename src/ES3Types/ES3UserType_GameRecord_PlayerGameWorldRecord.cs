/*
 * Saves and loads GameRecord.PlayerGameWorldRecord with Easy Save 3. It holds a string Key, a
 * DateTime SaveTime and a nested Data object. The nested object is handed to the
 * PlayerGameWorldRecordData serializer through its static Instance, so that type must be
 * constructed before any save or load. Unknown stored names are skipped.
 */
using System;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Key", "SaveTime", "Data"})]
	public class ES3UserType_GameRecord_PlayerGameWorldRecord : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_PlayerGameWorldRecord() : base(typeof(GameRecord.PlayerGameWorldRecord)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.PlayerGameWorldRecord)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			// SaveTime goes through the built-in DateTime serializer and is read back with the
			// same one.
			writer.WriteProperty("SaveTime", instance.SaveTime, ES3Type_DateTime.Instance);
			// Data is passed to ES3UserType_GameRecord_PlayerGameWorldRecordData.Instance, which
			// writes that object's five record lists.
			writer.WriteProperty("Data", instance.Data, ES3UserType_GameRecord_PlayerGameWorldRecordData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.PlayerGameWorldRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SaveTime":
						instance.SaveTime = reader.Read<System.DateTime>(ES3Type_DateTime.Instance);
						break;
					case "Data":
						// A missing Data property leaves the field as the constructor or caller
						// set it.
						instance.Data = reader.Read<GameRecord.PlayerGameWorldRecordData>(ES3UserType_GameRecord_PlayerGameWorldRecordData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecord.PlayerGameWorldRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_PlayerGameWorldRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read here, so the element type has to be constructed first.
		/// </summary>
		public ES3UserType_GameRecord_PlayerGameWorldRecordArray() : base(typeof(GameRecord.PlayerGameWorldRecord[]), ES3UserType_GameRecord_PlayerGameWorldRecord.Instance)
		{
			Instance = this;
		}
	}
}
