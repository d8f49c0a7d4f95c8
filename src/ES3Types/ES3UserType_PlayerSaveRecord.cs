/*
 * Saves and loads PlayerSaveRecord with Easy Save. The record holds two single SaveData entries,
 * InvisibleData and AutoData, and a list of SaveData called Saves. The single entries go through
 * ES3UserType_SaveData.Instance. The list handler is fetched from the type manager when writing
 * and resolved from the generic type when reading, so it also serializes each SaveData element. An
 * array handler reuses this handler for each element.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"InvisibleData", "AutoData", "Saves"})]
	public class ES3UserType_PlayerSaveRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_PlayerSaveRecord() : base(typeof(PlayerSaveRecord))
		{ 
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
            var instance = (PlayerSaveRecord)obj;
			// ES3UserType_SaveData.Instance is read each time this runs, so the SaveData handler
			// must exist by the time a record is saved.
			writer.WriteProperty("InvisibleData", instance.InvisibleData, ES3UserType_SaveData.Instance);
			writer.WriteProperty("AutoData", instance.AutoData, ES3UserType_SaveData.Instance);
			writer.WriteProperty("Saves", instance.Saves, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<SaveData>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
            var instance = (PlayerSaveRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "InvisibleData":
						// InvisibleData and AutoData are read with the same handler that wrote
						// them, so both round-trip through the SaveData format.
						instance.InvisibleData = reader.Read<SaveData>(ES3UserType_SaveData.Instance);
						break;
					case "AutoData":
						instance.AutoData = reader.Read<SaveData>(ES3UserType_SaveData.Instance);
						break;
					case "Saves":
						// The Saves list is replaced as a whole by the loaded list rather than
						// merged into an existing one.
						instance.Saves = reader.Read<System.Collections.Generic.List<SaveData>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
            var instance = new PlayerSaveRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_PlayerSaveRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The PlayerSaveRecord handler's Instance is passed at construction, so it must be built
		/// before this array handler.
		/// </summary>
		public ES3UserType_PlayerSaveRecordArray() : base(typeof(PlayerSaveRecord[]), ES3UserType_PlayerSaveRecord.Instance)
		{
			Instance = this;
		}
	}
}
